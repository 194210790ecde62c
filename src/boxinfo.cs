using UnityEngine;

/// <summary>
/// Money markers spawn SceneManager.box[0], xiangzi markers box[1].
/// </summary>
public enum Boxstye
{
	Money,
	xiangzi
}

#region 箱子信息
/// <summary>
/// Sits on box1..boxN markers, and myStye picks which prefab SceneManager spawns.
/// </summary>
public class boxinfo : MonoBehaviour {
	
	public Boxstye myStye;
    public float howMuchMoney;
}
#endregion
