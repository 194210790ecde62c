/*
 * Holds the per-level upgrade tables and the short shake played on an upgrade icon when it is
 * bought. Level tables are indexed by a saved level number; SceneManager.Start, for example, reads
 * lifeStarsLevel at the "lifestars" PlayerPrefs value to set the player's health. Each buy method
 * arms one of eight independent effects by setting its flag and a half-second timer. Update then
 * jitters that icon every frame until its timer runs out, and snaps it back to its local origin.
 * Other scripts reach the tables through the static self.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
    // 升级各项图.
    public UISprite lifeStars_Sprite;
    public UISprite maxBullet_Sprite;
    public UISprite scoreTimes_Sprite;
    public UISprite shieldTime_Sprite;
    public UISprite reloadTime_Sprite;
    public UISprite doubleScoreTime_Sprite;
    public UISprite headshotScoreTimes_Sprite;
    public UISprite powerupTime_Sprite;
    public UILabel lifeStars_Label;
    public UILabel maxBullet_Label;
    public UILabel scoreTimes_Label;
    public UILabel shieldTime_Label;
    public UILabel reloadTime_Label;
    public UILabel doubleScoreTime_Label;
    public UILabel headshotScoreTimes_Label;
    public UILabel powerupTime_Label;
    // 购买时的图片特效
    public UISprite lifestars;
    public UISprite maxbullet;
    public UISprite scoretimes;
    public UISprite shieldtime;
    public UISprite reloadtime;
    public UISprite doublescore;
    public UISprite headshotscore;
    public UISprite powerup;
    
	/// <summary>
	/// Level tables are indexed from 0, so a saved level must stay below the table length: 0 to 3
	/// for the four-entry tables (lives, bullets, shield) and 0 to 5 for the six-entry ones.
	/// </summary>
	public int[] lifeStarsLevel = {3,4,5,6}; // 1级生命值是3, 2级生命值是4，以此类推。。。。。
	public int[] maxBulletLevel = {6,8,10,12}; // 满弹量为1级时，最大子弹数量是6，依次递增
	public float[] scoreTimesLevel = {1f,1.4f,1.8f,2.2f,2.6f,4f}; // 分数倍数为1级时，基础分是1，依次递增
	public float[] shieldTimeLevel = {10f,12f,14f,16f}; // 无敌时间为1级时，最大无敌时间是10秒，依次递增
	public float[] reloadTimeLevel = {1f,0.9f,0.8f,0.7f,0.6f,0.5f}; // 换弹加速时间为1级时，枪械晃动时间是1秒，依次递减
	public float[] doubleScoreTimeLevel = {10f,12f,14f,16f,18f,20f}; //双倍得分时间为1级时，持续时间是10秒，依次递增
	public float[] headshotScoreTimesLevel = {1f,1.2f,1.4f,1.6f,1.8f,2f}; //爆头得分倍速为1级时， 一次得分是100，依次递增
	public float[] powerupTimeLevel = {10f,12f,14f,16f,18f,20f}; //子弹增大时间为1级时，持续时间是10秒，依次递增
    /// <summary>
    /// Each cost table has one entry fewer than its matching level table (3 against 4, 5 against
    /// 6), which matches the number of steps between adjacent levels.
    /// </summary>
    public int[] lifeStarsUpgrade = {1000,3000,5000}; // 1级升2级生命值是1000*level金币, 2级升3级生命值是3000金币，以此类推
    public int[] maxBulletUpgrade = {1000,3000,5000}; // 1级升2级满弹量是1000*level金币，2级升3级满弹量是3000金币
    public int[] scoreTimesUpgrade = {150,250,350,450,550}; // 1级升2级分数倍数是150*level金币，2级升3级分数倍数是250*level金币
    public int[] shieldTimeUpgrade = {500,1000,2000}; // 1级升2级无敌时间是500*level金币，2级升3级无敌时间是1000金币
    public int[] reloadTimeUpgrade = {150,250,350,450,550}; //1级升2级换弹上弹加速是150*level金币，2级升3级换弹上弹是250*level金币
    public int[] doubleScoreTimesUpgrade = {150,250,350,450,550}; // 1级升2级双倍得分时间是150*level金币，2级升3级双倍得分时间是250*level金币
    public int[] headshotScoreTimesUpgrade = {150,250,350,450,550};//1级升2级爆头得分倍数是150*level金币，2级升3级爆头得分倍数是250*level金币
    public int[] powerupTimeUpgrade = {150,250,350,450,550}; //1级升2级子弹暴增时间是150*level金币，2级升3级子弹暴增时间是250*level金币

	/// <summary>
	/// Assigned only in Start, so it stays null until this component's Start has run; readers such
	/// as SceneManager.Start rely on that order.
	/// </summary>
	public static LevelManager self;

    #region 升级图特效设置代码.

    /*过多的特效让我无法掌控啊，限于能力，就只取某些升级项作为特效*/
    private float buyLifeStarsEffect; // 生命值特效时间
    private float buyMaxBulletEffect; // 满弹量特效时间
    private float buyScoreTimesEffect; // 得分倍数特效时间
    private float buyShieldTimeEffect; // 无敌时间特效
    private float buyReloadTimeEffect; // 换弹上弹加速特效
    private float buyDoubleScoreTimeEffect; // 暂时倍数得分时间特效
    private float buyHeadShotScoreTimesEffect; // 爆头得分倍数
    private float buyPowerUpTimeEffect; // 子弹暴增时间

    /// <summary>
    /// Each flag marks its icon's shake as running; Update clears it when the paired timer above
    /// drops to zero or below.
    /// </summary>
    private bool ls; // buyls
    private bool mb; // buymaxbullet
    private bool st; // buyscoretimes
    private bool sht; // buyshieldtime
    private bool rt; // buyreloadtime
    private bool ds; // buydoublescoretimes
    private bool hs; // buyheadshotscoretimes
    private bool pt; // buypowerupTime
    /// <summary>
    /// Every buy method has this shape: set the flag and restart a 0.5-second timer, so buying
    /// again during a shake restarts the full half second instead of adding to it.
    /// </summary>
    public void buyLS ()
    {
        ls = true;
        buyLifeStarsEffect = 0.5f;
    }
    public void buyMB ()
    {
        mb = true;
        buyMaxBulletEffect = 0.5f;
    }
    public void buyST ()
    {
        st = true;
        buyScoreTimesEffect = 0.5f;
    }
    public void buySHT ()
    {
        sht = true;
        buyShieldTimeEffect = 0.5f;
    }
    public void buyRT ()
    {
        rt = true;
        buyReloadTimeEffect = 0.5f;
    }
    public void buyDS ()
    {
        ds = true;
        buyDoubleScoreTimeEffect = 0.5f;
    }
    public void buyHS ()
    {
        hs = true;
        buyHeadShotScoreTimesEffect = 0.5f;
    }
    public void buyPT ()
    {
        pt = true;
        buyPowerUpTimeEffect = 0.5f;
    }

    /// <summary>
    /// The eight blocks differ only in their fields, so several shakes can run at once without
    /// touching each other.
    /// </summary>
    void Update ()
    {
        if (ls)
        {
            // Integer Random.Range(0, 17) yields 0 to 16, so each axis offset is a 0.5-unit step
            // from -4 to 4; a roll of 3 gives 3 * 0.5 - 4 = -2.5.
            lifestars.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            // This counts down in real time, so a shake bought from the pause panel ends too.
            buyLifeStarsEffect -= Time.unscaledDeltaTime;
            // When the timer ends, the icon is put back at local (0, 0, 0), so any other resting
            // position set in the editor is lost after a shake.
            if (buyLifeStarsEffect <= 0f)
            {
                ls = false;
                lifestars.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (mb)
        {
            maxbullet.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyMaxBulletEffect -= Time.unscaledDeltaTime;
            if (buyMaxBulletEffect <= 0f)
            {
                mb = false;
                maxbullet.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (st)
        {
            scoretimes.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyScoreTimesEffect -= Time.unscaledDeltaTime;
            if (buyScoreTimesEffect <= 0f)
            {
                st = false;
                scoretimes.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (sht)
        {
            shieldtime.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyShieldTimeEffect -= Time.unscaledDeltaTime;
            if (buyShieldTimeEffect <= 0f)
            {
                sht = false;
                shieldtime.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (rt)
        {
            reloadtime.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyReloadTimeEffect -= Time.unscaledDeltaTime;
            if (buyReloadTimeEffect <= 0f)
            {
                rt = false;
                reloadtime.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (ds)
        {
            doublescore.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyDoubleScoreTimeEffect -= Time.unscaledDeltaTime;
            if (buyDoubleScoreTimeEffect <= 0f)
            {
                ds = false;
                doublescore.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (hs)
        {
            headshotscore.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyHeadShotScoreTimesEffect -= Time.unscaledDeltaTime;
            if (buyHeadShotScoreTimesEffect <= 0f)
            {
                hs = false;
                headshotscore.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
        if (pt)
        {
            powerup.transform.localPosition = new Vector3(Random.Range(0, 17) * 0.5f - 4f, Random.Range(0, 17) * 0.5f - 4f, 0);
            buyPowerUpTimeEffect -= Time.unscaledDeltaTime;
            if (buyPowerUpTimeEffect <= 0f)
            {
                pt = false;
                powerup.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
    }
    #endregion
	/// <summary>
	/// Only registers the singleton; the tables keep their inspector values.
	/// </summary>
	void Start () {
		self = this;		
	}

}
