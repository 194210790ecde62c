/*
 * Holds the round's counters, score and coins as statics shared with other scripts, and drives the
 * score and coin HUD. Each hit method raises a counter and calls adFenshu. adFenshu scales the
 * base points by a multiplier chosen through PlayerPrefs, doubles them under doubleScore, clamps
 * the score, spawns a floating label at the gun's spark position and calls getScores. getScores
 * splits the score into nine target digits. Every frame, showFenshuUpdate flickers each
 * mismatching digit label with random other digits until showFenshu, invoked 0.5 s later, writes
 * the real ones. Update also mirrors the coin total into four labels and sizes the health bar.
 */
using UnityEngine;

/// <summary>
/// Only Walk moves the player; SceneManager switches between them at each mission.
/// </summary>
public enum PlayerState
{
    Walk,
    Stop
}

/// <summary>
/// What a scoring hit was; adFenshu picks the floating label's colour from it.
/// </summary>
public enum HitTypes
{
    box,
    chicken,
    enemyhead,
    enemy,
    hostage,
    hostagehead,
    knife,
    mouse,
    savehostage
}

public class playerstate : MonoBehaviour
{
    /// <summary>
    /// Lives; Update sets the health bar width to health * 56, so 3 lives give 168.
    /// </summary>
    public static int health = 3;
    public static int ammoleft = 30;
    public static int ammo = 30;
    public static int reliveMoney = 100;

    public UIPanel panelGun;
    public UISprite healthbar;

    public UILabel jinqianshu;

    public UILabel upgradeJinqianshu;
    public UILabel shopJinqianshu;
    public UILabel beforeplayJinqianshu;

    public UISprite fenshuScore;
    public UILabel[] missionScore = new UILabel[9];
    /// <summary>
    /// Target digits for the nine score labels, with index 0 as the units digit; getScores fills
    /// them and the HUD labels move toward them.
    /// </summary>
    private int[] everyScore = new int[9];

    /// <summary>
    /// Power-up timers; while doubleScore is positive, adFenshu and adJinqian double both points
    /// and coins.
    /// </summary>
    public static float withoutHurtedShield;
    public static float doubleScore;
    public static float canAlwaysFire;

    /// <summary>
    /// Coins, loaded from and saved to the PlayerPrefs key jinqian; adJinqian keeps the total
    /// within 0 to 999999.
    /// </summary>
    public static int jinqian;
    public static int missionjinqian;
    /// <summary>
    /// Round score, kept within 0 to 999999999 by adFenshu so it always fits the nine digit labels.
    /// </summary>
    public static int missionfenshu;

    /// <summary>
    /// GameManager.Update raises these toward its maximums while isplaying is true.
    /// </summary>
    public static float zombieThrowProbability;
    public static float zombieCreateProbability;
    public static float specialCreateProbability;
    public static float zombieKnifeSpeed;

    /// <summary>
    /// Set in Start; GameManager measures the round's elapsed time and the special-spawn delay from
    /// it.
    /// </summary>
    public static float sceneStartTime;

    public static int headshot;
    public static int killedTotal;
    public static int killedEnemyCount;
    public static int saveHostageCount;
    public static int killedHostageCount;
    public static int destroyBoxCount;
    public static int destroyKnifeCount;
    public static int attackChickenCount;
    public static int killedMouseCount;
    private bool mousetouch = false;
    public static PlayerState mPlayerState;
    public static playerstate self;
    public GameObject addGreenScore;
    public GameObject addYellowScore;
    public GameObject addRedScore;
    public GameObject gun;

    void Awake()
    {
        reliveMoney = 100;
        self = this;
        mPlayerState = PlayerState.Stop;

        // Replaces the inspector array with the children LabelScore1 to LabelScore9, so
        // missionScore[0] is LabelScore1 and shows the units digit.
        for (int i = 0; i < 9; i++)
        {
            missionScore[i] = fenshuScore.transform.FindChild("LabelScore" + (i + 1)).GetComponent<UILabel>();
        }
    }
    void Start()
    {
        // Zeroes the per-round counters and reloads coins from PlayerPrefs, with 0 as the default.
        sceneStartTime = Time.time;
        saveHostageCount = 0;
        attackChickenCount = 0;
        destroyBoxCount = 0;
        destroyKnifeCount = 0;
        headshot = 0;
        killedEnemyCount = 0;
        killedHostageCount = 0;
        killedMouseCount = 0;
        missionfenshu = 0;
        jinqian = PlayerPrefs.GetInt("jinqian", 0);
        // mousetouch is true on every platform other than Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            mousetouch = true;
        }
    }

    void Update()
    {
        // Runs the digit flicker first; every 50th frame a full garbage collection is then forced
        // before the labels are refreshed.
        showFenshuUpdate();

        //  断帧处理
        if (Time.frameCount % 50 == 0)
            System.GC.Collect();

        // Copies the coin total into four labels every frame, so they follow any change without
        // extra calls.
        jinqianshu.text = "" + jinqian;
        upgradeJinqianshu.text = "" + jinqian;
        shopJinqianshu.text = "" + jinqian;
        beforeplayJinqianshu.text = "" + jinqian;

        healthbar.width = health * 56;
    }

    public void AddEnemy(bool isHeadDead)
    {
        killedEnemyCount += 1;
        if (isHeadDead)
        {
            // A headshot scales the base by the multiplier at the saved headshotscoretimes level
            // and doubles it; with a multiplier of 1.5, 150 becomes (int)225 * 2 = 450, which
            // adFenshu then scales again.
            adFenshu(2 * (int)(150 * LevelManager.self.headshotScoreTimesLevel[PlayerPrefs.GetInt("headshotscoretimes", 0)]), HitTypes.enemyhead);
        }
        else
        {
            adFenshu(150, HitTypes.enemy);
        }
    }

    public void AddSaveHostage()
    {
        saveHostageCount += 1;
        adFenshu(1000, HitTypes.savehostage);
    }
    public void AddHostage(bool isHeadDead)
    {
        killedHostageCount += 1;
        if (isHeadDead)
        {
            // Here the cast comes after the doubling: -250 * 1.5 * 2 gives -750.
            adFenshu((int)(-250 * LevelManager.self.headshotScoreTimesLevel[PlayerPrefs.GetInt("headshotscoretimes", 0)] * 2), HitTypes.hostagehead);
        }
        else
        {
            adFenshu(-250, HitTypes.hostage);
        }
    }

    public void AddBox()
    {
        destroyBoxCount += 1;
        adFenshu(50, HitTypes.box);
    }
    public void AddKnife()
    {
        destroyKnifeCount += 1;
        adFenshu(100, HitTypes.knife);
    }
    public void AddChicken()
    {
        attackChickenCount += 1;
        adFenshu(100, HitTypes.chicken);
    }
    public void AddMouse()
    {
        killedMouseCount += 1;
        adFenshu(200, HitTypes.mouse);
    }

    private void addScoreLabel(GameObject addtype, Vector3 addposition, int addHowmanyScore)
    {
        // The prefab is spawned, parented to the gun panel and only then given addposition as its
        // local position, so that point is read in the panel's space.
        GameObject go = (GameObject)Instantiate(addtype, addposition, Quaternion.identity);
        go.transform.parent = panelGun.transform;
        go.transform.localPosition = addposition;
        go.transform.localScale = new Vector3(1, 1, 1);
        // Negative values carry their own minus sign; zero and positive values get a plus, so 0
        // shows as +0.
        if (addHowmanyScore < 0)
        {
            go.transform.FindChild("LabelAddScores").GetComponent<UILabel>().text = "" + addHowmanyScore;
        }
        else
        {
            go.transform.FindChild("LabelAddScores").GetComponent<UILabel>().text = "+" + addHowmanyScore;
        }
    }

    private void adFenshu(int fenshuzhi, HitTypes myhittype)
    {

        // The base points are scaled by the multiplier at the saved scoretimes level and truncated
        // toward zero: 150 at 1.2 gives 180, or 360 under doubleScore.
        fenshuzhi = (int)(LevelManager.self.scoreTimesLevel[PlayerPrefs.GetInt("scoretimes", 0)] * fenshuzhi);

        if (doubleScore > 0)
        {
            fenshuzhi = fenshuzhi * 2;
            // The clamp keeps hostage penalties from taking the score below 0 and caps it at nine
            // digits.
            missionfenshu = Mathf.Clamp(missionfenshu + fenshuzhi, 0, 999999999);
        }
        else
        {
            missionfenshu = Mathf.Clamp(missionfenshu + fenshuzhi, 0, 999999999);
        }

        // The spark parent's local position is reused as the label's position under the gun panel.
        Vector3 addPosition = gun.GetComponent<gunfire>().spark.transform.parent.localPosition;
        // Hostage hits and enemy headshots use the red label, a saved hostage uses the green one,
        // and every other type uses the yellow one.
        switch (myhittype)
        {
            case HitTypes.box:
                addScoreLabel(addYellowScore, addPosition, fenshuzhi);
                break;
            case HitTypes.chicken:
                addScoreLabel(addYellowScore, addPosition, fenshuzhi);
                break;
            case HitTypes.enemyhead:
                addScoreLabel(addRedScore, addPosition, fenshuzhi);
                break;
            case HitTypes.enemy:
                addScoreLabel(addYellowScore, addPosition, fenshuzhi);
                break;
            case HitTypes.hostage:
                addScoreLabel(addRedScore, addPosition, fenshuzhi);
                break;
            case HitTypes.hostagehead:
                addScoreLabel(addRedScore, addPosition, fenshuzhi);
                break;
            case HitTypes.knife:
                addScoreLabel(addYellowScore, addPosition, fenshuzhi);
                break;
            case HitTypes.mouse:
                addScoreLabel(addYellowScore, addPosition, fenshuzhi);
                break;
            case HitTypes.savehostage:
                addScoreLabel(addGreenScore, addPosition, fenshuzhi);
                break;
            default:
                break;
        }
        getScores();
    }

    public void adJinqian(int jinqianshu)
    {
        if (doubleScore > 0)
        {
            jinqianshu = jinqianshu * 2;
            // Coins skip the score multiplier; they are only doubled, clamped and saved to
            // PlayerPrefs at once.
            jinqian = Mathf.Clamp(jinqian + jinqianshu, 0, 999999);
        }
        else
        {
            jinqian = Mathf.Clamp(jinqian + jinqianshu, 0, 999999);
        }

        PlayerPrefs.SetInt("jinqian", jinqian);
        GameObject go = (GameObject)Instantiate(addYellowScore, Vector3.zero, Quaternion.identity);
        go.transform.parent = panelGun.transform;
        go.transform.localPosition = gun.GetComponent<gunfire>().spark.transform.parent.localPosition;
        // The coin label uses the yellow prefab at 1.5 times size and a dollar prefix instead of a
        // sign.
        go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        go.transform.FindChild("LabelAddScores").GetComponent<UILabel>().text = "$ " + jinqianshu;

    }

    private void showFenshuUpdate()
    {

        for (int i = 0; i < 9; i++)
        {
            // Each label must hold integer text, because int.Parse throws otherwise; labels
            // already showing their target digit are left alone.
            if (int.Parse(missionScore[i].text) != everyScore[i])
            {
                // Random.Range with ints excludes its upper bound, so each branch shows a digit
                // other than the target: 1 to 9 for a target of 0, and 0 to 8 for a target of 9.
                if (everyScore[i] == 0)
                {
                    missionScore[i].text = "" + Random.Range(1, 10);
                }
                else if (everyScore[i] == 9)
                {
                    missionScore[i].text = "" + Random.Range(0, 9);
                }
                else
                {
                    missionScore[i].text = "" + Random.Range(0, 9);
                    // For targets 1 to 8, a draw equal to the target is raised by one; a target of
                    // 5 that draws 5 shows 6.
                    if (int.Parse(missionScore[i].text) == everyScore[i])
                    {
                        missionScore[i].text = "" + (int.Parse(missionScore[i].text) + 1);
                    }
                }
            }
        }
    }

    private void showFenshu()//仅在score改变的时候调用
    {
        for (int i = 0; i < 9; i++)
        {
            if (int.Parse(missionScore[i].text) != everyScore[i])
            {
                // Replaces only the mismatching labels with their target digit, which ends the
                // flicker for those labels.
                missionScore[i].text = "" + everyScore[i];
            }
        }
    }
    public void getScores()
    {

        // Each call schedules its own showFenshu on scaled time, so several hits within 0.5 s
        // leave several pending calls, and each one writes the latest digits.
        Invoke("showFenshu", 0.5f);

        // The branches test disjoint ranges, so their order does not matter, and with the score
        // clamped to 0..999999999 exactly one matches. Digit k is (n % 10^(k+1) - n % 10^k) /
        // 10^k, and the top digit drops the first modulo: 12345 gives 5, 4, 3, 2, 1 with zeros
        // above.
        if (missionfenshu < 100000 && missionfenshu >= 10000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu % 10000 - missionfenshu % 1000) / 1000;
            everyScore[4] = (missionfenshu - missionfenshu % 10000) / 10000;
            everyScore[5] = 0;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 10000 && missionfenshu >= 1000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu - missionfenshu % 1000) / 1000;
            everyScore[4] = 0;
            everyScore[5] = 0;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 1000000 && missionfenshu >= 100000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu % 10000 - missionfenshu % 1000) / 1000;
            everyScore[4] = (missionfenshu % 100000 - missionfenshu % 10000) / 10000;
            everyScore[5] = (missionfenshu - missionfenshu % 100000) / 100000;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 1000 && missionfenshu >= 100)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu - missionfenshu % 100) / 100;
            everyScore[3] = 0;
            everyScore[4] = 0;
            everyScore[5] = 0;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 100 && missionfenshu >= 10)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu - missionfenshu % 10) / 10;
            everyScore[2] = 0;
            everyScore[3] = 0;
            everyScore[4] = 0;
            everyScore[5] = 0;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 10000000 && missionfenshu >= 1000000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu % 10000 - missionfenshu % 1000) / 1000;
            everyScore[4] = (missionfenshu % 100000 - missionfenshu % 10000) / 10000;
            everyScore[5] = (missionfenshu % 1000000 - missionfenshu % 100000) / 100000;
            everyScore[6] = (missionfenshu - missionfenshu % 1000000) / 1000000;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 100000000 && missionfenshu >= 10000000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu % 10000 - missionfenshu % 1000) / 1000;
            everyScore[4] = (missionfenshu % 100000 - missionfenshu % 10000) / 10000;
            everyScore[5] = (missionfenshu % 1000000 - missionfenshu % 100000) / 100000;
            everyScore[6] = (missionfenshu - missionfenshu % 1000000) / 1000000 % 10;
            everyScore[7] = (missionfenshu - missionfenshu % 10000000) / 10000000;
            everyScore[8] = 0;
        }
        else if (missionfenshu < 1000000000 && missionfenshu >= 100000000)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = (missionfenshu % 100 - missionfenshu % 10) / 10;
            everyScore[2] = (missionfenshu % 1000 - missionfenshu % 100) / 100;
            everyScore[3] = (missionfenshu % 10000 - missionfenshu % 1000) / 1000;
            everyScore[4] = (missionfenshu % 100000 - missionfenshu % 10000) / 10000;
            everyScore[5] = (missionfenshu % 1000000 - missionfenshu % 100000) / 100000;
            everyScore[6] = (missionfenshu % 10000000 - missionfenshu % 1000000) / 1000000;
            everyScore[7] = (missionfenshu % 100000000 - missionfenshu % 10000000) / 10000000;
            everyScore[8] = (missionfenshu - missionfenshu % 100000000) / 100000000;
        }
        else if (missionfenshu < 10 && missionfenshu > 0)
        {
            everyScore[0] = missionfenshu % 10;
            everyScore[1] = 0;
            everyScore[2] = 0;
            everyScore[3] = 0;
            everyScore[4] = 0;
            everyScore[5] = 0;
            everyScore[6] = 0;
            everyScore[7] = 0;
            everyScore[8] = 0;
        }
        else if (missionfenshu == 0)
        {
            // A score of 0 clears every digit.
            for (int i = 0; i < 9; i++)
            {
                everyScore[i] = 0;
            }
        }
    }
}
