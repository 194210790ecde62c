using UnityEngine;

/// <summary>
/// 最终处理完的图像写回backbuffer并输出到摄像机上
/// </summary>
public class FinalBlit : MonoBehaviour {
	/// <summary>
	/// xmbloomEffect脚本挂载的摄像机，这里说明helperEffect脚本必须挂载到xmbloomEffect脚本挂载的摄像机上
	/// </summary>
	public GlowEffect glowEffect;
	
	
	/// <summary>
	/// 初始化，无用
	/// </summary>
	public void Start()
	{
		
	}

	/// <summary>
	/// 当摄像机开始渲染之前进行处理，这说明xmbloomEffect脚本挂载到此脚本挂载的摄像机之后,xmbloomEffect脚本挂载到的摄像机先开始渲染
	/// </summary>
	public void OnPreRender () { 
		//把xmbloomEffect脚本挂载到的摄像机渲染出来的图像存储在RenderTexture格式的postEffectsRenderTexture变量上
		//把RenderTexture格式的postEffectsRenderTexture变量数据写回渲染出图像的摄像机后输出到摄像机上
		//从而刷新backbuffer
		Graphics.Blit(glowEffect.postEffectsRenderTexture, null);
	}
}
