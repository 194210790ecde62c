/*
 * Lays scene pieces end to end, walks the player between mission points, spawns boxes and zombies,
 * and swaps map sets through a left/right chooser. Two slots, aaScene and bbScene, take turns:
 * aaorbb names the one the player is in, and UpGradeScenes refills the other slot with
 * testScene[currentScene - 1], placed at an end marker of the current piece. Update calls
 * NextMission once the player is within 0.3 units of playpositin, ignoring height. NextMission
 * either runs the next missionlist entry through MissionStart or, past the end, switches slots
 * through Nextscene. Zombie markers chain themselves through Invoke.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
    /// <summary>
    /// The "scene" child of the slot the player is in; missions, the start point and the chooser
    /// markers are all looked up under it.
    /// </summary>
    private GameObject scene;
    public GameObject scenes;
    public static SceneManager self = null;
	/// <summary>
	/// Index into madScene; Start picks 0 to 2, the chooser can set 0 to 8, and judgeForSkybox maps
	/// it to music and skybox.
	/// </summary>
	public int currentMadScene; //所在地图块
	/// <summary>
	/// Index into missionlist, not a mission number; Nextscene sets it to -1 so the next
	/// NextMission lands on 0.
	/// </summary>
	public int curMisNum; //当前任务数量
    /// <summary>
    /// The next piece loaded is testScene[currentScene - 1]; once this exceeds the map set's child
    /// count, MissionStart offers the chooser.
    /// </summary>
    public int currentScene = 1; //当前场景节点数量
    public GameObject[] madScene = new GameObject[4]; //0是普通地图，1是妖怪地图，2是炼狱地图, 3是开始地图
    public GameObject[] zombies;

	//左右选择相关
	public GameObject chooseLR;
	/// <summary>
	/// Each rolled 0 to 8, used first as a chooseLRTexture index and, once a side is picked, as
	/// currentMadScene.
	/// </summary>
	public int leftNum;
	public int rightNum;
	public Texture[] chooseLRTexture = new Texture[9];
	public GameObject gameChooseLR;
    // 是否执行摄相机抖动代码
    private bool camerask;
    /// <summary>
    /// nTime and nextzombie hold a single pending chain step; scheduling another one overwrites
    /// them.
    /// </summary>
    private float nTime;
    private Transform nextzombie;

    #region 开始相关
    public static bool playermove; // 运动状态监控
    public GameObject player; // player对象
    /// <summary>
    /// Target the player walks toward; Update compares against it using horizontal distance only.
    /// </summary>
    public static Vector3 playpositin;//人物目标位置
    public static Quaternion playrotation;//人物目标方向
	public GameObject endAchievement;
    #endregion

    #region 地图生成相关代码	
	//地图块
	public GameObject aaScene; // 场景快A
	public GameObject bbScene; // 场景快B
	/// <summary>
	/// Rebuilt from the children named testscene1 to testsceneN of the active madScene entry, so
	/// its length follows that object, not this initializer.
	/// </summary>
	public GameObject[] testScene = new GameObject[13]; // A获B的静态场景，第六个机关区为底图
	private bool aaorbb; // aa===true,以a生成场景，等于bb===false,以b生成场景
	//天空盒
	public Material[] skyBoxMaterial = new Material[2];	
	//场景快加速
	private bool isSpeedUp;
    #endregion

    #region 任务相关
    public int[] missionlist; // 场景任务数组
    public GameObject curUI;
    public int UINum;
    private float UITime;
	#endregion

    #region 场景过度黑幕
    public GameObject blackUI;
    private GameObject sceneClone;
    #endregion

    #region 地图刷怪相关.

    public GameObject[] box; // 箱子
    public GameObject aaParentBox; //地图box保存A对象
    public GameObject bbParentBox; // 地图box保存对象B对象
    private GameObject parentBox; // 保存下面的对象，在生成场景时，生成的box保存到该变量对象里
    public GameObject boxscene; // 保存下面的对象，在生成场景时，生成box，使用该场景对象的信息
    public Transform zombiesParent;//父对象

    #endregion
    /// <summary>
    /// 任务开始相关
    /// </summary>

    // 获得当前任务
    private Transform curMission;

    private GameObject boxclone;

    /// <summary>
    /// Seconds MissionStart waits before playertrans lets the player walk again.
    /// </summary>
    private float playerWaitTime;
    
    void Awake ()
    {
        self = this;
    }
	public void Start () {
        // Cleared here; letInitAZombie spawns only while it is true, and MissionStart's mission-3
        // branch rewinds the piece order only while it is false.
        GameManager.isplaying = false;

        // 首先把原来遗留场景清除.
        Rigidbody[] zb = zombiesParent.GetComponentsInChildren<Rigidbody>();
        // Destroys the object of every Rigidbody under zombiesParent, then every destroyBox under
        // both box parents, clearing anything left from a previous run.
        foreach (Rigidbody z in zb)
        {
            Destroy(z.gameObject);
        }
        destroyBox[] boxa = aaParentBox.GetComponentsInChildren<destroyBox>();
        foreach(destroyBox b in boxa) 
        {
            Destroy(b.gameObject);
        }
        destroyBox[] boxb = bbParentBox.GetComponentsInChildren<destroyBox>();
        foreach(destroyBox c in boxb)
        {
            Destroy(c.gameObject);
        }

        // Integer Random.Range excludes the upper bound, so the first map set is 0, 1 or 2.
        currentMadScene = Random.Range(0, 3);
		testScene = new GameObject[madScene[currentMadScene].transform.childCount];
		for (int i=0;i<madScene[currentMadScene].transform.childCount;i++) {
			// Children must be named testscene1 to testsceneN with no gaps, or FindChild returns
			// null and the .gameObject access throws.
			testScene[i] = madScene[currentMadScene].transform.FindChild("testscene" + (i+1)).gameObject;
		}
		
        // First pair: slot A gets the second-to-last piece and slot B the first, placed at A's
        // "end" marker; aaorbb false means the player starts in B.
        aaScene = testScene[testScene.Length-2];
        bbScene = testScene[0];
        bbScene.transform.position = aaScene.transform.FindChild("end").position;
        bbScene.transform.rotation = aaScene.transform.FindChild("end").rotation;
        aaScene.SetActive(true);
        bbScene.SetActive(true);
        aaorbb = false;
        // Health comes from the saved upgrade level; a saved "lifestars" of 2 gives
        // lifeStarsLevel[2] = 5.
        playerstate.health = LevelManager.self.lifeStarsLevel[PlayerPrefs.GetInt("lifestars",0)];
        // Set to 2 so the next piece loaded is testScene[1], the one after B's testScene[0].
        currentScene = 2;
        judgeForSkybox();
        allSceneStart();
        player.GetComponentInChildren<gunfire>().changegun();
	}

    /// <summary>
    /// Unlike SceneStart, this places the player directly at B's Startposition instead of walking
    /// there, then spawns B's boxes and starts mission index 0.
    /// </summary>
    private void allSceneStart()
    {
        scene = bbScene.transform.FindChild("scene").gameObject;
        missionlist = scene.GetComponent<sceneinfo>().missionList;
        player.transform.position = new Vector3(scene.transform.FindChild("Startposition").transform.position.x, scene.transform.FindChild("Startposition").transform.position.y, scene.transform.FindChild("Startposition").transform.position.z);
        player.transform.rotation = scene.transform.FindChild("Startposition").transform.rotation;
		
        boxscene = scene;
        parentBox = bbParentBox;
        generateScene();

        curMisNum = 0;
        curMission = scene.transform.FindChild("mission" + missionlist[curMisNum]);
        // A zero-delay Invoke defers MissionStart instead of calling it inside Start.
        Invoke("MissionStart", 0); 
    }

    // 忽略Y轴计算两点间的距离
    private float distanceEcpY(Vector3 point1, Vector3 point2)
    {
        // Example: (0, 5, 0) and (0.2, 0, 0.2) give sqrt(0.08) ≈ 0.28, under Update's 0.3
        // threshold despite the 5-unit height gap.
        float distance = Mathf.Sqrt((point1.x - point2.x) * (point1.x - point2.x) + (point1.z - point2.z) * (point1.z - point2.z));
        return distance;
    }

    /// <summary>
    /// Called from Nextscene after aaorbb flips: loads the new slot's mission list and aims the
    /// player at its Startposition, so the next NextMission there starts mission 0.
    /// </summary>
    public void SceneStart()
    {
		if (aaorbb) {
			scene = aaScene.transform.FindChild("scene").gameObject;
		} else {
			scene = bbScene.transform.FindChild("scene").gameObject;
		}
		missionlist = scene.GetComponent<sceneinfo>().missionList;
        playpositin = new Vector3(scene.transform.FindChild("Startposition").transform.position.x, scene.transform.FindChild("Startposition").transform.position.y, scene.transform.FindChild("Startposition").transform.position.z);
        playrotation = scene.transform.FindChild("Startposition").transform.rotation;
        if (isSpeedUp)  {
			// 加速不能马上过图啊
		} else {
            // 这个背景旋转速度，负数颠倒，这个速度设置的不好，冒烟了都，先暂时clamp一下。不能太快
            player.GetComponent<PlayerControl>().rotateSpeed = Mathf.Clamp( curMission.GetComponent<missioninfo>().rotateSpeed, 0.1f, 20);
		}
    }
    #region 生成箱子
    /// <summary>
    /// Callers set boxscene and parentBox first. Spawns one box per marker box1 to boxN under
    /// boxscene's "boxs" child, using box[0] for Money and box[1] for xiangzi, and parents each to
    /// parentBox, where destroyBoxs and Start look for them.
    /// </summary>
    private void generateScene()
    {
        GameObject boxs = boxscene.transform.FindChild("boxs").gameObject;
        int boxnums = boxscene.transform.GetComponent<sceneinfo>().boxNums;
        for (int i=1;i<=boxnums;i++)
        {
            Transform ti = boxs.transform.FindChild("box"+i);
            Boxstye st = ti.GetComponent<boxinfo>().myStye;
            if(st == Boxstye.Money)
            {
                boxclone = Instantiate(box[0], ti.position,ti.rotation) as GameObject;
            }
            else if(st == Boxstye.xiangzi)
            {
                boxclone = Instantiate(box[1], ti.position, ti.rotation) as GameObject;
            }
            boxclone.SetActive(true);
            boxclone.transform.parent = parentBox.transform;
        }
    }
    #endregion
    #region 场景大过渡
    /// <summary>
    /// Order matters: destroyBoxs runs before aaorbb flips, so it clears the boxes of the piece
    /// being left, not the one being entered.
    /// </summary>
    public void Nextscene()
    {
        destroyBoxs();
        currentScene++;
        if (aaorbb)
        {
            aaorbb = false;
        }
        else
        {
            aaorbb = true;            
        }
        // NextMission increments before use, so -1 becomes index 0 when the player reaches the new
        // Startposition.
        curMisNum = -1;
        SceneStart();
    }
    #endregion
    #region 销毁场景中的箱子
    private void destroyBoxs()
    {
        destroyBox[] boxs;
        if (aaorbb)
        {
            boxs = aaParentBox.GetComponentsInChildren<destroyBox>();
        }
        else
        {
            boxs = bbParentBox.GetComponentsInChildren<destroyBox>();
        }
        foreach (destroyBox box in boxs)
        {
            Destroy(box.gameObject);
        }
    }
    #endregion
    #region 场景主任务系统
    /// <summary>
    /// Walk and wait settings are read from curMission before it is advanced below, so they come
    /// from the mission just finished; on the first call from allSceneStart, curMission is already
    /// mission index 0.
    /// </summary>
    private void MissionStart()
    {
        // 开始传送前把加速功能取消掉

        if (isSpeedUp)
        {
            player.GetComponent<PlayerControl>().WalkStep = 1;
            isSpeedUp = false;
        }
        else
        {
            player.GetComponent<PlayerControl>().WalkStep = curMission.GetComponent<missioninfo>().playerSpeed;
            player.GetComponent<PlayerControl>().rotateSpeed = Mathf.Clamp( curMission.GetComponent<missioninfo>().rotateSpeed, 0.1f, 20);
            playrotation = curMission.FindChild("endposition").transform.rotation;
        }
        playerWaitTime = curMission.GetComponent<missioninfo>().waittime;

        curMission = scene.transform.FindChild("mission" + missionlist[curMisNum]);
            // Past the set's last piece, the chooser spans two missions. With missionList {1, 2,
            // 3, 4}: at curMisNum 2 the value 3 equals Length - 1, so the board is spawned; at
            // curMisNum 3 the value 4 equals Length, so isLeft picks a side and the method
            // returns.
            if(currentScene > madScene[currentMadScene].transform.childCount) {
                
				//下场景有选择
				if (missionlist[curMisNum] == missionlist.Length-1) {
					// Upper bound excluded: 0 to 8, matching chooseLRTexture's nine slots; both
					// sides may roll the same number.
					leftNum = Random.Range(0,9);
					rightNum = Random.Range(0,9);
					gameChooseLR = Instantiate(chooseLR,scene.transform.FindChild("chooseLR").position,scene.transform.FindChild("chooseLR").rotation) as GameObject; 
					gameChooseLR.transform.parent = scene.transform.FindChild("chooseLR");
					gameChooseLR.SetActive(true);
					gameChooseLR.transform.FindChild("muban").GetComponent<MeshRenderer>().materials[0].mainTexture = chooseLRTexture[leftNum];
					gameChooseLR.transform.FindChild("muban").GetComponent<MeshRenderer>().materials[1].mainTexture = chooseLRTexture[rightNum];
				}
				if (missionlist[curMisNum] == missionlist.Length) {
					if (gameChooseLR.GetComponent<chooseLRrotate>().isLeft) {
						chooseLeft();
					} else {
						chooseRight();
					}
					// Returning skips the wait and walk setup below; chooseLeft or chooseRight has
					// already set the target and speeds.
					return;
				}
            } else if (missionlist[curMisNum] == 3){
                if (!GameManager.isplaying)
                {

                    // 万一跑快了咋办      
                    currentScene = 1;              
                
                    // 保存A，把B覆盖A, 修改
                    
            
                    GameObject bbscene = testScene[0];
                    // Moves the first piece to index Length - 2 and shifts the rest down, leaving
                    // the last entry alone: [a, b, c, d, e] becomes [b, c, d, a, e]. With
                    // currentScene 1, UpGradeScenes then loads b.
                    for (int i=1;i<testScene.Length-1;i++)
                    {
                        testScene[i-1] = testScene[i];
                    }
                    testScene[testScene.Length-2] = bbscene;
                }
						
				//生成下一个场景
				UpGradeScenes("end");
            }  

        // The target becomes this mission's endposition. The player is stopped now and released
        // after playerWaitTime by playertrans, and the mission's first zombie is handled at once.
        playpositin = new Vector3(curMission.FindChild("endposition").transform.position.x, curMission.FindChild("endposition").transform.position.y, curMission.FindChild("endposition").transform.position.z);
        playertransStop();
        Invoke("playertrans", playerWaitTime);
        FirstZombie();
       
    }
	/// <summary>
	/// Switches to the map set rolled for the left side: walk and turn at 4, rebuild testScene from
	/// that set, restart the piece count at 1, aim at the current scene's "Left" marker and lay the
	/// new set's first piece at "leftend".
	/// </summary>
	public void chooseLeft() {
		isSpeedUp = true;
		player.GetComponent<PlayerControl>().WalkStep = 4f;
        player.GetComponent<PlayerControl>().rotateSpeed = 4f;
		// With missionList {1, 2, 3, 4} this moves curMisNum from 3 to 4; on reaching "Left",
		// NextMission makes it 5, past the end, so Nextscene enters the new piece.
		curMisNum++;
		Destroy(gameChooseLR);		
		//左地图块
		currentMadScene = leftNum;
		judgeForSkybox();
		
		testScene = new GameObject[madScene[currentMadScene].transform.childCount];
		for (int i=0;i<madScene[currentMadScene].transform.childCount;i++) {
			testScene[i] = madScene[currentMadScene].transform.FindChild("testscene" + (i+1)).gameObject;
		}
		currentScene = 1;
        playpositin = scene.transform.FindChild("Left").transform.position;
		UpGradeScenes("leftend");
	}
	/// <summary>
	/// Same steps as chooseLeft, using rightNum, the "Right" marker and "rightend".
	/// </summary>
	public void chooseRight() {
		isSpeedUp = true;
		player.GetComponent<PlayerControl>().WalkStep = 4f;
        player.GetComponent<PlayerControl>().rotateSpeed = 4f;
		curMisNum++;
		Destroy(gameChooseLR);		
		//右地图块
		currentMadScene = rightNum;
		judgeForSkybox();
		
		testScene = new GameObject[madScene[currentMadScene].transform.childCount];
		for (int i=0;i<madScene[currentMadScene].transform.childCount;i++) {
			testScene[i] = madScene[currentMadScene].transform.FindChild("testscene" + (i+1)).gameObject;
		}
		currentScene = 1;
        playpositin = scene.transform.FindChild("Right").transform.position;
		UpGradeScenes("rightend");
    }
	
	/// <summary>
	/// Values 0 to 2 play track 1 with skybox 0, 3 to 5 play track 2 with skybox 0, and anything
	/// higher plays track 3 with skybox 1; only the Skybox component under the player is changed.
	/// </summary>
	private void judgeForSkybox() {		
		if (currentMadScene <= 2) {
            GameManager.self.PlayBackMusic1();
			player.GetComponentInChildren<Skybox>().material = skyBoxMaterial[0];
		} else if (currentMadScene <= 5) {
            GameManager.self.PlayBackMusic2();
			player.GetComponentInChildren<Skybox>().material = skyBoxMaterial[0];
		} else {
            GameManager.self.PlayBackMusic3();
			player.GetComponentInChildren<Skybox>().material = skyBoxMaterial[1];
		}
	}
    /// <summary>
    /// Replaces the slot the player is not in: the old piece there is deactivated,
    /// testScene[currentScene - 1] takes its place aligned to EndPointName on the current piece,
    /// and its boxes are spawned. In the first scene (B current, currentScene 2), slot A becomes
    /// testScene[1] at B's "end".
    /// </summary>
    public void UpGradeScenes(string EndPointName)
    {
        if (aaorbb)
        {
            bbScene.SetActive(false);
            bbScene = testScene[currentScene - 1];           
            bbScene.transform.position = aaScene.transform.FindChild(EndPointName).position;
            bbScene.transform.rotation = aaScene.transform.FindChild(EndPointName).rotation;
            bbScene.SetActive(true);
            boxscene = bbScene.transform.FindChild("scene").gameObject;
            parentBox = bbParentBox;
            generateScene();
        }
        else
        {
            aaScene.SetActive(false);
            aaScene = testScene[currentScene - 1];
            aaScene.transform.position = bbScene.transform.FindChild(EndPointName).position;
            aaScene.transform.rotation = bbScene.transform.FindChild(EndPointName).rotation;
            aaScene.SetActive(true);
            boxscene = aaScene.transform.FindChild("scene").gameObject;
            parentBox = aaParentBox;
            generateScene();
        }
    }
    #endregion
    #region 场景小任务系统
    private void NextMission()
    {       
        // Incrementing first means curMisNum == missionlist.Length once every mission of this
        // piece is done.
        curMisNum = curMisNum + 1;
        if (curMisNum >= missionlist.Length)
        {
            Nextscene();	
        }
        else
        {
            MissionStart();
        }
    }
    #endregion
    #region 地图怪物刷响系统
    private void FirstZombie()
    {
        // More than one child means at least one marker besides endposition; spawning starts at
        // "zombie1", and later markers follow through each zombieinfo.nextzombie.
        if (curMission.childCount > 1)
        {
            letInitAZombie(curMission.transform.FindChild("zombie1"));
        }
    }
    void GenerateZombie()
    {
        // Cancels every other pending GenerateZombie call, so only the chain step stored in
        // nextzombie continues.
        CancelInvoke("GenerateZombie");
        letInitAZombie(nextzombie);
    }
    private void letInitAZombie(Transform initZombieTrans)
    {
        if (GameManager.isplaying)
        {
            // Types 8 and 14 wait until specialgrowthCreateTime seconds have passed since
            // playerstate.sceneStartTime, and use their own probability.
            if (initZombieTrans.GetComponent<zombieinfo>().zombietype == 8 || initZombieTrans.GetComponent<zombieinfo>().zombietype == 14)
            {
                // Random.Range(0, 1000) < p * 10 treats p as a percentage: p = 30 passes for rolls
                // 0 to 299, so 30% of the time.
                if ((Time.time - playerstate.sceneStartTime > GameManager.self.specialgrowthCreateTime) && Random.Range(0, 1000) < playerstate.specialCreateProbability * 10)
                {
                    //赋值并以当前transform的值为参照实例化僵尸
                    int zombietype = initZombieTrans.gameObject.GetComponent<zombieinfo>().zombietype;
                    GameObject zb = (GameObject)Instantiate(zombies[zombietype], initZombieTrans.position, initZombieTrans.rotation);
                    // 设置返回位置
                    zb.GetComponent<ZombieDamageReceiver>().beforeTrans = initZombieTrans;
                    zb.SetActive(true);
                    GetOneZombie(initZombieTrans, zb);
                }
            }
            else
            {
                if (Random.Range(0, 1000) < playerstate.zombieCreateProbability * 10)
                {
					int zombietype = initZombieTrans.gameObject.GetComponent<zombieinfo>().zombietype;
                    GameObject zb = (GameObject)Instantiate(zombies[zombietype], initZombieTrans.position, initZombieTrans.rotation);
                    zb.GetComponent<ZombieDamageReceiver>().beforeTrans = initZombieTrans;
                    zb.SetActive(true);
                    GetOneZombie(initZombieTrans, zb);
                }
            }
        }
        // The chain continues even when nothing spawned or the game is not playing, so later
        // markers keep their timing.
        if (initZombieTrans.gameObject.GetComponent<zombieinfo>().nextzombie != null)
        {
            nextzombie = initZombieTrans.gameObject.GetComponent<zombieinfo>().nextzombie;
            nTime = initZombieTrans.gameObject.GetComponent<zombieinfo>().nexttime;
            Invoke("GenerateZombie", nTime);
        }
    }

    /// <summary>
    /// 以trans为参照值，生成一个怪物
    /// </summary>
    private void GetOneZombie(Transform trans, GameObject clo)
    {
        // Fanqi markers spawn at the marker tilted 90 degrees back on X and rotate upright over
        // zombieMoveTime. Other zombies start at a child named like the marker itself (zombie1
        // under zombie1) and move to the marker.
        if (trans.GetComponent<zombieinfo>().isFanqi)
        {            
            // 因为播放移动位置会闪一下
            Vector3 rotateTo = trans.rotation.eulerAngles;
            clo.transform.position = new Vector3(trans.position.x, trans.position.y, trans.position.z);
            clo.transform.rotation = Quaternion.Euler(trans.rotation.eulerAngles.x - 90, trans.rotation.eulerAngles.y, trans.rotation.eulerAngles.z);
            clo.GetComponent<ZombieDamageReceiver>().zombieRotateTo(rotateTo, trans.GetComponent<zombieinfo>().zombieMoveTime);
        }
        else
        {
            Vector3 point1 = new Vector3(trans.position.x, trans.position.y, trans.position.z);
            Vector3 point2 = trans.FindChild(trans.name).position;
            clo.transform.position = new Vector3(point2.x, point2.y, point2.z);
            clo.GetComponent<ZombieDamageReceiver>().zombieMoveTo(point1, trans.GetComponent<zombieinfo>().zombieMoveTime);
        }

        if (trans.gameObject.GetComponent<zombieinfo>().isjingxiang)
        {
            // Negating the X scale mirrors the zombie.
            clo.transform.localScale = new Vector3(-clo.transform.localScale.x, clo.transform.localScale.y, clo.transform.localScale.z);
        }
        // Parented under zombiesParent, where Start finds leftovers to destroy.
        clo.transform.parent = zombiesParent;
    }
	#endregion
	
	#region 人物行动相关
    private void playertrans()
    {        
        // playermove is set even for a dead player, but only a living one is switched to Walk.
        playermove = true;
        if (playerstate.health > 0)
        {
            playerstate.mPlayerState = PlayerState.Walk;            
        }
    }
    private void playertransStop()
    {
        playerstate.mPlayerState = PlayerState.Stop;
    }
	
	#endregion

	void Update () {
        // Nothing advances unless the game state is Run and the player is alive.
        if (GameManager.State != GameState.Run) return;
        if (GameManager.playerdead)
        {
            return;
        }
        // 按过场景逻辑算偏移量
        if (distanceEcpY(player.transform.position, playpositin) < 0.3f)
        {
            NextMission();
        }
	}
}
