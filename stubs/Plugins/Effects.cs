// Stand-in for render effects (an effects pack's UV scroller and a glow image effect): only the fields the scripts use.
using UnityEngine;

public class NcUvAnimation : MonoBehaviour { public float m_fScrollSpeedX; }
public class GlowEffect : MonoBehaviour { public RenderTexture postEffectsRenderTexture; }
