/*
 * Runs the touch menus of the title scene and the stage-select scenes. Start is a coroutine: it
 * disconnects the network session, activates the Android plugin, hides locked stages outside the
 * title, and sets up audio. It then polls every 0.05 s, raycasting the touch against layer 8 and
 * acting on the name of the object hit. Level buttons switch select scenes, and any other hit name
 * is read as a stage number. Update sends the Android back key to the title scene.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class SelectStage : MonoBehaviour
{
	/// <summary>
	/// Becomes true on the first frame of a touch and is cleared once no fingers remain, so a held
	/// touch aims only one ray at the touched point.
	/// </summary>
	bool  oneTopFlg;
	Ray  ray ;
	RaycastHit  hit ;
	Vector3  touchPos;
	public AudioSource  se_select;
	public AudioSource  se_sa;
	GameObject[]  stage;
	public AndroidJavaClass  plugin;
	public AndroidJavaClass  unityPlayer;
	public AndroidJavaObject  activity;
	
	public IEnumerator Start()
	{
		GameObject title = null;
		PhotonNetwork.Disconnect();
		init_gameFeat();
		if(Application.loadedLevelName  !=  "title" )
			invisibleStage();
		touchPos  =  Vector3.zero;
		settingAudio();
		if(Application.loadedLevelName  !=  "title" )
		{
			yield return new WaitForSeconds (0.1f);
			playSe(se_sa.clip);
			yield return new WaitForSeconds (1);
		}
		else
		{
			title  =  GameObject.Find("Title");
		}
		while(true)
		{
			if(Input.touchCount  ==  0)oneTopFlg  =  false;
			if(Input.touchCount  >=  1  &&  oneTopFlg  ==  false ){
				ray  =  Camera.main.ScreenPointToRay (Input.mousePosition);
				oneTopFlg  =  true;
			}
	
			else	ray  =  Camera.main.ScreenPointToRay (touchPos);
			// 1 << 8 is 256, so only colliders on layer 8 are hit.
			int  layerMask  =  1  <<  8;
			if (Physics.Raycast (ray, out hit, 100,layerMask))
		    if(Application.loadedLevelName  ==  "title" )
			{
				if(hit.transform.gameObject.name  ==  "Start")
				{
					title.active  =  false;
					Instantiate(Resources.Load("logo",typeof(GameObject)));
					playSe(se_select.clip);
					// Stores 0 for Start and 1 for Online for later scenes to read.
					PlayerPrefs.SetInt("onlineStage",0);
					yield return new WaitForSeconds (2);
					Application.LoadLevel("selectLv");
				}
				else if(hit.transform.gameObject.name  ==  "Other"	)loadGF();		
				else if(hit.transform.gameObject.name  ==  "Online"	)
				{
					title.active  =  false;
					Instantiate(Resources.Load("logo",typeof(GameObject)));
					playSe(se_select.clip);
					PlayerPrefs.SetInt("onlineStage",1);
					yield return new WaitForSeconds (2);
					Application.LoadLevel("1");
				}
				else if(hit.transform.gameObject.name == "Exit"  )Application.Quit();					
			}
			else
			{
		 	if(hit.transform.gameObject.name  ==  "GUI_lv2"   )Application.LoadLevel("selectLv2" );
			else if(hit.transform.gameObject.name  ==  "GUI_lv1"   )Application.LoadLevel("selectLv" );
			else
			 {
				playSe(se_select.clip);
				yield return new WaitForSeconds (1);
				// Hit names other than the level buttons must be integer strings, or int.Parse in
				// changeScene throws.
				changeScene(hit.transform.gameObject.name);
			}
			}
			yield return new WaitForSeconds (0.05f);
		}
	}
	public virtual void  Update (){
			if(Application.platform == RuntimePlatform.Android )
			{
				if(Input.GetKey( KeyCode.Escape))Application.LoadLevel("title" );
			}
	}
	
	
	public virtual void  changeScene ( string  m_name){
		PlayerPrefs.SetInt("nowStage",int.Parse(m_name	));
		
		Application.LoadLevel("1"  );
	}
	public virtual void  invisibleStage (){
		int tagStage;
		// With clearStage 3, tagStage is 4, so stages named 5 and up are deactivated. GUI_lv2
		// stays hidden until tagStage reaches 25.
		tagStage  =  PlayerPrefs.GetInt("clearStage",0  ) + 1;
		stage  =  GameObject.FindGameObjectsWithTag ("Bile"  );
        for (int j=0;  j < stage.Length; j++ )
        {
            if (tagStage < int.Parse(stage[j].gameObject.name))
                stage[j].SetActiveRecursively(false);
        }
		if(tagStage < 25)
			GameObject.Find ("GUI_lv2").active  =  false;	
	}
	public virtual void  settingAudio (){
		if (GetComponent(typeof(AudioSource))  ==  null ){
			gameObject.AddComponent(typeof(AudioSource));
		}
		audio.maxDistance  =  200.0f;
		audio.playOnAwake  =  false;
	}
	public virtual void  playSe ( AudioClip  m_clp){
		// A new clip is dropped while the source is still playing.
		if (!audio.isPlaying){
				audio.clip  =  m_clp;
				audio.PlayOneShot (audio.clip );
		}
	}
	public virtual void  init_gameFeat (){
		unityPlayer  =  new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity  =  unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		plugin  =  new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin"  );
		plugin.CallStatic("activateGF",new object[]{activity,true,true,true}  );
	}
	public virtual void  loadGF (){
		AndroidJavaObject  javaObj  =  new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController"	);
		AndroidJavaClass  unityPlayer  =  new AndroidJavaClass("com.unity3d.player.UnityPlayer" );
		AndroidJavaObject  activity  =  unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		javaObj.Call("show",new object[]{activity}	);
		// Releases the Java references created just for this call.
		javaObj.Dispose();	activity.Dispose();	unityPlayer.Dispose();
	}
}
