/*
 * Wraps a Java ad class, reached through Unity's Android bridge, behind a single lazily created
 * instance. InitAdunionInsCs must run first: it makes the class handle and hands it the current
 * Unity activity. The other methods forward their arguments to static Java methods on that handle,
 * so calling them before init finds mAdUnionCls null.
 */
using UnityEngine;
public class AdunionIns
{
	
	AndroidJavaClass mAdUnionCls;
	public AdunionIns()
	{
	}
	private static AdunionIns mInstrance=null;
	public static AdunionIns Instance
	{
		get
		{
			if(mInstrance==null)
			{
				mInstrance = new AdunionIns();
			}
			return mInstrance;
		}
	}
	
	//-------------------------------------------------------
	//Android接口
	public void InitAdunionInsCs()
	{
		mAdUnionCls = new AndroidJavaClass("com.freeworld.unions.JoyAd4Unity");
		// The using blocks release the player class and activity references once the init call
		// returns; only mAdUnionCls is kept.
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mAdUnionCls.CallStatic("InitAdunionUnity", activity);
			}
		}
	}
	//显示插屏广告
	//参数：
	//adpoint：广告点(字符类型)，接收的值有：loading,pause,running,reborn,over,levelup,bosscoming
	public void ShowFullScreenAdCs(string adpoint)
	{
		mAdUnionCls.CallStatic("ShowAd", adpoint);
	}
	//显示banner
	//参数：
	//position：显示的位置(整型)，接收的值有：0，1，2
		//0 底部 固定宽高
		//1 顶部 固定宽高 不建议使用
		//2 底部 适配全屏
	public void ShowBannerAdCs(int position)
	{
		mAdUnionCls.CallStatic("ShowBannerAd", position);
	}
	//关闭banner广告
	public void CloseBannerAdCs()
	{
		mAdUnionCls.CallStatic("CloseBannerAd");
	}
	//销毁广告
	public void DestroyAdsCs()
	{
		mAdUnionCls.CallStatic("DestroyAds");
	}
	//显示得奖广告
	//参数：
	//position：显示的位置(整型)，接收的值有：0，1
		//0代表底部对齐
		//1代表顶部顶部对齐
	//dragable：是否可拖动(整型)，接收的值有：0，1
		//0不可拖动
		//1可拖动
	public void ShowPrizeCs(int position,int dragable)
	{
		mAdUnionCls.CallStatic("ShowPrize", position,dragable);
	}
	//关闭得奖广告
	public void ClosePrizeCs()
	{
		mAdUnionCls.CallStatic("ClosePrize");
	}
}
