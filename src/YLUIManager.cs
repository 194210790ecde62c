/*
 * Drives a loading screen. Start begins loading scene index 1 in a coroutine and collects five
 * children. Each frame rotates the sun, shows the next child every 0.05 s in a cycle, and sizes
 * the bar and moves the marker by the load progress.
 */
using UnityEngine;
using System.Collections;

public class YLUIManager : MonoBehaviour {
	
	//is loading
	private bool isLoading=false;
	public GameObject sun;
	public GameObject aGuyOnAHourse;
	private Vector3 sunRotate=new Vector3(0,0,1);
	private GameObject[] hourse=new GameObject[5];
	private int hourseNum=0;
	
	private bool loadingSetActive=true;
	private float addTime=0;
	
	//loading time
	public UISprite loadingBullet;
	public UISprite bullet;
	private AsyncOperation async;
	
	
	void Start () {
		//start to load youxi
		StartCoroutine("CGOk");
		//get hourse
		for( int i=0;i<hourse.Length;i++){
			// The object needs children named hourse1 to hourse5, or this throws.
			hourse[i]=aGuyOnAHourse.transform.FindChild("hourse"+(i+1)).gameObject;
		}
		hourseNum=0;
		loadingSetActive=true;
		addTime=0;
	}
	
	// Update is called once per frame
	void Update () {
		sun.transform.Rotate(sunRotate);
		
		//hourse shanshuo
		addTime+=Time.deltaTime;
		if(addTime>0.05f){
			addTime=0;
			// Only one child is visible at a time: 0, 1, 2, 3, 4, then back to 0.
			hourse[hourseNum].SetActive(false);
			hourseNum++;
			if(hourseNum>=hourse.Length){
				hourseNum=0;
			}
			hourse[hourseNum].SetActive(true);
		}
		
		//loading progress
		if (isLoading){
			// Progress 0 gives width 10 and marker x -360; progress 1 gives width 750 and x 440.
			loadingBullet.width=((int) (10f + async.progress * 740));
			bullet.transform.localPosition = new Vector3(-360f + async.progress * 800f,bullet.transform.localPosition.y,bullet.transform.localPosition.z);	
		}
	}
	
	//load game
	IEnumerator CGOk(){
		//load youxi
		isLoading = true;
		async = Application.LoadLevelAsync (1);
		
		
		yield return async;
	}
}
