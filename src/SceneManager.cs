/*
 * Plays the stage cutscenes. Start either skips them or picks the opening or a closing cutscene.
 * The chosen method fills cameraActions from registedCamera, fires an Animator trigger and parents
 * the main camera to slot 0. CallNextScene then moves the camera along the slots, and
 * SceneEndProcess or SceneSkip hands control back to normal play.
 */
using UnityEngine;




public class SceneManager : MonoBehaviour {
	public static SceneManager instance;
	public GameObject scene_Stage01;
	public GameObject[] cameraActions;
	public bool forcedWatchLastScene = false;
	public bool noSceneStart = false;

	private int sceneNum;
	
	private GameObject mainCameraObject;
	public GameObject[] registedCamera;
	
	
	
	void Awake () {
		if(instance == null){
			instance = this;
		}

		// Scene01FirstStart writes this flag, so once the opening cutscene has started, later
		// launches go straight to GameStart, closing cutscenes included.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("HaveSeenStartScene", false)) noSceneStart = true;
	}
	
	void Start () {
		mainCameraObject = GameObject.FindWithTag("MainCamera");

		// Boss mode skips cutscenes just as the saved flag does. Otherwise forcedWatchLastScene
		// picks a closing cutscene: stage 1 gets Stage01's and any other stage gets Stage02's.
		if(noSceneStart || GamePlayManager.instance.IsBossMode()){
			GamePlayManager.instance.GameStart();
		}else{
			if(forcedWatchLastScene){
				if(GamePlayManager.instance.stageIndex == 1){
					Scene01LastStart();
				}else{
					Scene02LastStart();
				}
			}else{
				Scene01FirstStart();
			}	
		}
	}
	


	public void Scene01LastStart(){
		sceneNum = 0;
		
		scene_Stage01.SetActive(true);
		scene_Stage01.GetComponent<Animator>().SetTrigger("Scene_Stage01_Last");
		
		// Slot order is the shot order CallNextScene walks through. Slot 3 returns to anchor 0,
		// and registedCamera needs at least six entries here.
		cameraActions[0] = registedCamera[0];
		cameraActions[1] = registedCamera[1];
		cameraActions[2] = registedCamera[2];
		cameraActions[3] = registedCamera[0];
		cameraActions[4] = registedCamera[4];
		cameraActions[5] = registedCamera[5];


		GameObject.FindWithTag("Dragon").SetActive(false);
		GameObject.FindWithTag("Boss").SetActive(false);

		
		Camera.main.fieldOfView = 35;

		// CameraMove stays off while the camera rides an anchor. Zeroed local position and
		// rotation put the camera exactly on the anchor's pose.
		mainCameraObject.GetComponent<CameraMove>().enabled = false;
		mainCameraObject.transform.SetParent(cameraActions[0].transform);
		mainCameraObject.transform.localPosition = Vector3.zero;
		mainCameraObject.transform.localEulerAngles = Vector3.zero;
		
		DragonControl.instance.State = DragonControl.DragonState.Scene;
		GamePlayManager.instance.state = CommonValue.GameState.Scene;


	}

	public void Scene01FirstStart(){
		sceneNum = 0;
		
		scene_Stage01.SetActive(true);
		scene_Stage01.GetComponent<Animator>().SetTrigger("Scene_Stage01_Start");

		// This is saved as soon as the cutscene begins, so quitting midway still counts as seen
		// when Awake reads it next launch.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("HaveSeenStartScene", true);

		// Eight slots are filled here, so cameraActions needs at least eight entries and
		// registedCamera at least seven.
		cameraActions[0] = registedCamera[0];
		cameraActions[1] = registedCamera[1];
		cameraActions[2] = registedCamera[6];
		cameraActions[3] = registedCamera[0];
		cameraActions[4] = registedCamera[6];
		cameraActions[5] = registedCamera[0];
		cameraActions[6] = registedCamera[1];
		cameraActions[7] = registedCamera[0];
		
		
		Camera.main.fieldOfView = 35;
		
		mainCameraObject.GetComponent<CameraMove>().enabled = false;
		mainCameraObject.transform.SetParent(cameraActions[0].transform);
		mainCameraObject.transform.localPosition = Vector3.zero;
		mainCameraObject.transform.localEulerAngles = Vector3.zero;
		
		DragonControl.instance.State = DragonControl.DragonState.Scene;
		GamePlayManager.instance.state = CommonValue.GameState.Scene;
		
		
	}


	public void Scene02LastStart(){
		sceneNum = 0;
		
		scene_Stage01.SetActive(true);
		scene_Stage01.GetComponent<Animator>().SetTrigger("Scene_Stage02_Last");
		
		cameraActions[0] = registedCamera[2];
		cameraActions[1] = registedCamera[0];
		cameraActions[2] = registedCamera[1];
		cameraActions[3] = registedCamera[0];
		cameraActions[4] = registedCamera[0];
		cameraActions[5] = registedCamera[3];

		
		GameObject.FindWithTag("Dragon").SetActive(false);
		GameObject.FindWithTag("Boss").SetActive(false);
		
		
		Camera.main.fieldOfView = 35;
		
		mainCameraObject.GetComponent<CameraMove>().enabled = false;
		mainCameraObject.transform.SetParent(cameraActions[0].transform);
		mainCameraObject.transform.localPosition = Vector3.zero;
		mainCameraObject.transform.localEulerAngles = Vector3.zero;
		
		DragonControl.instance.State = DragonControl.DragonState.Scene;
		GamePlayManager.instance.state = CommonValue.GameState.Scene;
		
		
	}


	public void SceneEndProcess(){
		// Undoes the start methods: the field of view goes from 35 back to 60, CameraMove is
		// re-enabled and the camera is detached from its anchor.
		Camera.main.fieldOfView = 60;
		
		mainCameraObject.GetComponent<CameraMove>().enabled = true;
		mainCameraObject.transform.SetParent(null);
		
		scene_Stage01.SetActive(false);

		DragonControl.instance.State = DragonControl.DragonState.Normal;
		
	}
	
	public void CallNextScene(){
		// The index is incremented before use, so the first call after a start method moves from
		// slot 0 to slot 1. With the opening cutscene's eight slots, seven calls reach slot 7.
		sceneNum ++;
		
		mainCameraObject.transform.SetParent(cameraActions[sceneNum].transform);
		mainCameraObject.transform.localPosition = Vector3.zero;
		mainCameraObject.transform.localEulerAngles = Vector3.zero;
	}
	
	
	
	public void SceneSkip(){
		SoundManager.instance.StopSound();

		// The trigger is set while scene_Stage01 is still active, because SceneEndProcess
		// deactivates it right after.
		scene_Stage01.GetComponent<Animator>().SetTrigger("Scene_Skip");
		SceneEndProcess();
	}
	
	
	
	
	
	
}
