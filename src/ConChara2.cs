/*
 * Drives a touch-controlled player object in Unity, either offline or inside a Photon room. For
 * the locally owned instance, the Start coroutine runs an input loop. Each touch is raycast
 * against on-screen control objects, which drag the pads, fire the wire, jump, chain attacks and
 * choose animations on the "Chara" child. The loop runs until checkGameEnd clears loopFlg, then
 * plays a win or loss sequence, fades a curtain and calls sceneChange. Instances owned by others
 * only mirror attack hitboxes from their animation and call listDown once "down" plays. Stage
 * progress, points and levels are read from and written to PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ConChara2 : MonoBehaviour
{
	public bool oneTopFlg;

	public Ray ray;

	public RaycastHit hit;

	/// <summary>
	/// Screen point used for the raycast whenever oneTopFlg is set; init places it at 9999 on every
	/// axis.
	/// </summary>
	public Vector3 touchPos;

	public GameObject GUI_CharaCon;

	public Vector3 GUI_CharaConPos;

	public GameObject GUI_CameraCon;

	public Vector3 GUI_CameraConPos;

	public RittaiKidou rittaiKidouChash;

	public bool btJump;

	public bool btWire;

	private CameraRelativeControl CRCchash;

	public GameObject chara;

	public bool btAttack;

	public GameObject AEright;

	public GameObject AEleft;

	public bool holdMeflg;

	public int dassyutu;

	public Transform cameraPivot;

	/// <summary>
	/// Double-tap window for the jump control: set to 0.05 on a jump tap and drained by doubleTap
	/// until it reaches 0.02.
	/// </summary>
	private float tapTime;

	private bool dobleTapFlg;

	private bool oneTapFlg;

	/// <summary>
	/// Seconds the input loop pauses after an attack is chosen, so a held attack control cannot
	/// restart the combo every iteration.
	/// </summary>
	private float attackLag;

	private bool attackLagFlg;

	public bool loopFlg;

	public int life;

	/// <summary>
	/// Count of remaining opponents; the game ends when it reaches zero, and listDown and player
	/// disconnects decrement it.
	/// </summary>
	public int titanList;

	private GameObject curten;

	private TextMesh tmLife;

	public int point;

	private int atlLv;

	private GameObject bgm;

	public byte titanZanki;

	public bool thisMine;

	private bool isOnlineFlg;

	private SyncChara syncCharaChash;

	private GoogleMobileAds.Api.InterstitialAd interstitial;

	public string adUnitId;

	/// <summary>
	/// These defaults apply before Start; statusFix later replaces life and atlLv from saved
	/// levels.
	/// </summary>
	public ConChara2()
	{
		attackLag = 0.01f;
		loopFlg = true;
		life = 20;
		atlLv = 1;
		thisMine = true;
	}

	public virtual IEnumerator Start()
	{
		init();
		animeCon();
		if (isOnlineFlg)
		{
			GameObject tmpCamera = GameObject.Find("Camera");
			tmpCamera.camera.enabled = false;
			// Waits until at least one other tagged player object exists before settling the
			// player count.
			while (countPlayer() <= 1)
			{
				yield return new WaitForSeconds(1f);
			}
			byte tmpCountOn = countPlayer();
			// Waits for the player count to stay unchanged: with no changes the loop runs for N =
			// 3, 2, 1 and 0, about four seconds, and every change adds two more seconds.
			sbyte tmpLoopN = 3;
			while (tmpLoopN >= 0)
			{
				if (tmpCountOn != countPlayer())
				{
					tmpCountOn = countPlayer();
					tmpLoopN += 2;
				}
				yield return new WaitForSeconds(1f);
				tmpLoopN--;
			}
			if (PhotonNetwork.room != null)
			{
				PhotonNetwork.room.open = false;
			}
			// One tagged object is this player, so the rest are counted as opponents; with three
			// players, titanList is 2.
			titanList = countPlayer() - 1;
			if (thisMine)
			{
				syncCharaChash = (SyncChara)GetComponent(typeof(SyncChara));
				StartCoroutine(animeCheck());
				tmpCamera.camera.enabled = true;
			}
		}
		if (thisMine)
		{
			fixTitanZanki();
			statusFix();
			yield return new WaitForSeconds(0.1f);
			while (loopFlg)
			{
				tmLife.text = life + string.Empty;
				if (Input.touchCount == 0)
				{
					oneTopFlg = false;
					GUI_CharaCon.transform.position = GUI_CharaConPos;
					GUI_CameraCon.transform.position = GUI_CameraConPos;
				}
				int count = Input.touchCount;
				int i = 0;
				while (i < count)
				{
					Touch touch = Input.GetTouch(i);
					// A touch uses its own screen position only while oneTopFlg is clear;
					// otherwise the fixed touchPos is cast.
					if (Input.touchCount >= 1 && !oneTopFlg)
					{
						ray = Camera.main.ScreenPointToRay(touch.position);
					}
					else
					{
						ray = Camera.main.ScreenPointToRay(touchPos);
					}
					int layerMask = 256;
					if (Physics.Raycast(ray, out hit, 100f, layerMask))
					{
						if (hit.transform.gameObject.name == "GUI_Con")
						{
							((PosReset)GUI_CharaCon.GetComponent(typeof(PosReset))).touch = true;
							// Drags the hit pad to the touch point, clamped to within 2 units of
							// its rest position.
							slideOffset(GUI_CharaConPos, 2);
							if (!isAttack())
							{
								chara.animation.CrossFade("work");
							}
						}
						if (hit.transform.gameObject.name == "GUI_CameraRot")
						{
							((PosReset)GUI_CameraCon.GetComponent(typeof(PosReset))).touch = true;
							// Zeroes the pivot's local roll before the camera pad moves, so
							// dragging never leaves the view tilted.
							Vector3 localEulerAngles = cameraPivot.localEulerAngles;
							localEulerAngles.z = 0;
							cameraPivot.localEulerAngles = localEulerAngles;
							slideOffset(GUI_CameraConPos, 2);
						}
						if (hit.transform.gameObject.name == "GUI_Action" && !btWire && !holdMeflg)
						{
							// The wire is fired once per press; btWire blocks repeats until the
							// touch on GUI_Action ends.
							if (!rittaiKidouChash.hassya)
							{
								rittaiKidouChash.hassya = true;
							}
							btWire = true;
						}
						if (hit.transform.gameObject.name == "GUI_Jump" && !btJump && !oneTapFlg)
						{
							if (!holdMeflg)
							{
								// canJump stays true for only one loop iteration, because it is
								// cleared after each wait at the bottom of the loop.
								CRCchash.canJump = true;
								if (!chara.animation.IsPlaying("jumpAttack"))
								{
									chara.animation.CrossFade("jump");
								}
								btJump = true;
								// A second jump tap while tapTime is still above 0.03 (within
								// about 0.2 s of accumulated frame time after the first tap)
								// resets the camera pivot rotation.
								if (dobleTapFlg && !(tapTime <= 0.03f))
								{
									cameraPivot.rotation = Quaternion.identity;
								}
								oneTapFlg = true;
								dobleTapFlg = true;
								tapTime = 0.05f;
							}
							else
							{
								// While holdMeflg is set, jump taps only increase this counter
								// instead of jumping.
								dassyutu = dassyutu + 1;
							}
						}
						if (hit.transform.gameObject.name == "GUI_Attack" && !btAttack)
						{
							// Attack chain: a tap while airborne gives jumpAttack. Otherwise, a
							// tap during attack2 with atlLv 3 or more gives attack3, a tap during
							// attack with atlLv 2 or more gives attack2, and anything else
							// restarts at attack.
							if (chara.animation.IsPlaying("jump") || chara.animation.IsPlaying("jumpAttack"))
							{
								StartCoroutine(AEcon("jumpAttack", true, true));
							}
							else if (chara.animation.IsPlaying("attack2") && atlLv > 2)
							{
								StartCoroutine(AEcon("attack3", true, true));
								chara.animation.CrossFadeQueued("idol");
								// For example, a 1 s attack3 clip pauses input for 0.5 s; the
								// other attacks pause for 30% of their clip length.
								attackLag = chara.animation["attack3"].length * 0.5f;
								attackLagFlg = true;
							}
							else if (chara.animation.IsPlaying("attack") && atlLv > 1)
							{
								StartCoroutine(AEcon("attack2", false, true));
								chara.animation.CrossFadeQueued("idol");
								attackLag = chara.animation["attack2"].length * 0.3f;
								attackLagFlg = true;
							}
							else
							{
								StartCoroutine(AEcon("attack", true, false));
								chara.animation.CrossFadeQueued("idol");
								attackLag = chara.animation["attack"].length * 0.3f;
								attackLagFlg = true;
							}
							btAttack = true;
						}
						// Releasing a control clears its pressed flag, so each button fires once
						// per press.
						if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
						{
							if (hit.transform.gameObject.name == "GUI_Con")
							{
								((PosReset)GUI_CharaCon.GetComponent(typeof(PosReset))).touch = false;
								if (!chara.animation.IsPlaying("jump"))
								{
									chara.animation.CrossFade("idol");
								}
							}
							else if (hit.transform.gameObject.name == "GUI_CameraRot")
							{
								((PosReset)GUI_CameraCon.GetComponent(typeof(PosReset))).touch = false;
							}
							else if (hit.transform.gameObject.name == "GUI_Jump")
							{
								btJump = false;
								oneTapFlg = false;
							}
							else if (hit.transform.gameObject.name == "GUI_Action")
							{
								btWire = false;
							}
							else if (hit.transform.gameObject.name == "GUI_Attack")
							{
								btAttack = false;
							}
						}
					}
					i++;
				}
				doubleTap();
				if (holdMeflg)
				{
					// While holdMeflg is set, btJump is held true for 0.1 s per iteration, which
					// also blocks jump taps during that time.
					btJump = true;
					yield return new WaitForSeconds(0.1f);
					btJump = false;
				}
				// Chooses the idle animation from ground contact: in the air it plays "jump"
				// unless an attack runs; on the ground, unless walking, it returns to "idol" when
				// no attack or only jumpAttack is playing.
				if (!CRCchash.character.isGrounded)
				{
					if (!isAttack())
					{
						chara.animation.CrossFade("jump");
					}
				}
				else if (!chara.animation.IsPlaying("work"))
				{
					if (!isAttack() || chara.animation.IsPlaying("jumpAttack"))
					{
						chara.animation.CrossFade("idol");
					}
				}
				checkGameEnd();
				if (attackLagFlg)
				{
					attackLagFlg = false;
					// Pauses input by the lag set for the chosen attack; otherwise the loop waits
					// its normal 0.01 s.
					yield return new WaitForSeconds(attackLag);
				}
				else
				{
					yield return new WaitForSeconds(0.01f);
				}
				CRCchash.canJump = false;
			}
			tmLife.text = life + string.Empty;
			yield return new WaitForSeconds(2f);
			// After the loop, life decides the ending: at zero or below it plays the "down"
			// animation, otherwise "keirei".
			if (life <= 0)
			{
				changeBgm();
				chara.animation.CrossFade("down");
			}
			else
			{
				changeBgm();
				chara.animation.CrossFade("keirei");
			}
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(popup_aid());
			curten.active = true;
			// Raises curtain alpha by 0.6 per second of frame time, checked every 0.05 s, until it
			// is fully opaque.
			while (curten.renderer.material.color.a < 1f)
			{
				float a = curten.renderer.material.color.a + 0.6f * Time.deltaTime;
				Color color = curten.renderer.material.color;
				color.a = a;
				curten.renderer.material.color = color;
				yield return new WaitForSeconds(0.05f);
			}
			sceneChange();
			yield break;
		}
		// Instances owned by others arrive here: the hitboxes follow the attack animations, polled
		// every 0.1 s, until "down" plays.
		while (loopFlg)
		{
			if (isAttack())
			{
				AEright.active = true;
				AEleft.active = true;
			}
			else
			{
				AEright.active = false;
				AEleft.active = false;
			}
			if (chara.animation.IsPlaying("down"))
			{
				loopFlg = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		listDown();
	}

	public virtual void Update()
	{
		// On Android, the Escape key leaves the stage; online play disconnects from Photon first.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			if (isOnlineFlg)
			{
				PhotonNetwork.Disconnect();
				Application.LoadLevel("title");
			}
			else
			{
				Application.LoadLevel("selectLv");
			}
		}
	}

	public virtual void slideOffset(Vector3 m_offset, int m_max)
	{
		// Moves the hit object to the touch point, keeping its own z. Each axis is then clamped to
		// offset ± m_max; for example, with offset (0,0) and max 2, a hit at (3,-1) ends at
		// (2,-1).
		hit.transform.position = new Vector3(hit.point.x, hit.point.y, hit.transform.position.z);
		oneTopFlg = false;
		if (!(hit.transform.position.y > m_offset.y - m_max))
		{
			Vector3 position = hit.transform.position;
			position.y = m_offset.y - m_max;
			hit.transform.position = position;
		}
		if (!(hit.transform.position.y < m_offset.y + m_max))
		{
			Vector3 position = hit.transform.position;
			position.y = m_offset.y + m_max;
			hit.transform.position = position;
		}
		if (!(hit.transform.position.x > m_offset.x - m_max))
		{
			Vector3 position = hit.transform.position;
			position.x = m_offset.x - m_max;
			hit.transform.position = position;
		}
		if (!(hit.transform.position.x < m_offset.x + m_max))
		{
			Vector3 position = hit.transform.position;
			position.x = m_offset.x + m_max;
			hit.transform.position = position;
		}
	}

	public virtual void init()
	{
		// Online mode comes from the onlineStage preference; only the instance whose PhotonView is
		// the local one keeps thisMine.
		isOnlineFlg = PlayerPrefs.GetInt("onlineStage", 0) == 1;
		if (isOnlineFlg)
		{
			thisMine = ((PhotonView)GetComponent(typeof(PhotonView))).isMine;
		}
		if (thisMine)
		{
			// Only the local instance loads an ad and binds the GUI, the curtain and the camera
			// rig, so remote instances never touch the shared scene objects.
			interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
			interstitial.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build());
			touchPos = new Vector3(9999f, 9999f, 9999f);
			GUI_CharaCon = GameObject.Find("GUI_Con");
			GUI_CharaConPos = GUI_CharaCon.transform.position;
			GUI_CameraCon = GameObject.Find("GUI_CameraRot");
			GUI_CameraConPos = GUI_CameraCon.transform.position;
			tmLife = (TextMesh)GameObject.Find("GUI_Life").GetComponent("TextMesh");
			curten = GameObject.Find("Black");
			curten.active = false;
			CRCchash = (CameraRelativeControl)GetComponent(typeof(CameraRelativeControl));
			GameObject cameraObj = GameObject.Find("Camera");
			GameObject pivotObj = GameObject.Find("CameraPivot");
			((ZoomCamera)cameraObj.GetComponent(typeof(ZoomCamera))).origin = transform;
			((FollowTransform)pivotObj.GetComponent(typeof(FollowTransform))).targetTransform = transform;
			CRCchash.cameraPivot = (cameraPivot = pivotObj.transform);
			CRCchash.cameraTransform = cameraObj.transform;
		}
		// Every instance needs the "Chara" child, because both loops in Start read its animation.
		chara = transform.FindChild("Chara").gameObject;
	}

	public virtual bool isAttack()
	{
		return chara.animation.IsPlaying("attack") || chara.animation.IsPlaying("attack2") || chara.animation.IsPlaying("attack3") || chara.animation.IsPlaying("jumpAttack");
	}

	public virtual void searchAE()
	{
		AEright = GameObject.Find("AttackEriaR");
		AEleft = GameObject.Find("AttackEriaL");
		AEright.active = false;
		AEleft.active = false;
	}

	public virtual IEnumerator AEcon(string m_name, bool m_R, bool m_L)
	{
		chara.animation.CrossFade(m_name);
		// The hitboxes are enabled only for the second half of the clip and disabled when it ends;
		// for a 0.8 s clip, they are on from 0.4 s to 0.8 s.
		yield return new WaitForSeconds(chara.animation[m_name].length / 2f);
		if (m_R)
		{
			AEright.active = true;
		}
		if (m_L)
		{
			AEleft.active = true;
		}
		yield return new WaitForSeconds(chara.animation[m_name].length / 2f);
		AEright.active = false;
		AEleft.active = false;
	}

	public virtual void doubleTap()
	{
		if (dobleTapFlg)
		{
			// The window drains at 0.1 per second of frame time, so 0.05 reaches the floor of 0.02
			// after about 0.3 s. Reaching the floor ends the double-tap window and allows a new
			// single tap.
			tapTime -= 0.1f * Time.deltaTime;
		}
		if (tapTime <= 0.02f)
		{
			tapTime = 0.02f;
			dobleTapFlg = false;
			oneTapFlg = false;
		}
	}

	public virtual void animeCon()
	{
		// WrapMode.Once on attacks, "down" and "keirei" lets IsPlaying become false when they
		// finish, which isAttack and the combo checks depend on.
		chara.animation["attack"].wrapMode = WrapMode.Once;
		chara.animation["attack2"].wrapMode = WrapMode.Once;
		chara.animation["attack3"].wrapMode = WrapMode.Once;
		chara.animation["jumpAttack"].wrapMode = WrapMode.Once;
		chara.animation["down"].wrapMode = WrapMode.Once;
		chara.animation["down"].speed = 0.7f;
		chara.animation["keirei"].wrapMode = WrapMode.Once;
	}

	public virtual void checkGameEnd()
	{
		if (life <= 0 || titanList <= 0)
		{
			loopFlg = false;
			// Ending disables the wire object, releases both pads and blends to idle over one
			// second.
			GameObject.Find("wire2").SetActiveRecursively(false);
			((PosReset)GUI_CameraCon.GetComponent(typeof(PosReset))).touch = false;
			((PosReset)GUI_CharaCon.GetComponent(typeof(PosReset))).touch = false;
			chara.animation.CrossFade("idol", 1f);
		}
	}

	public virtual void sceneChange()
	{
		if (isOnlineFlg)
		{
			PhotonNetwork.Disconnect();
			Application.LoadLevel("title");
		}
		else if (life <= 0)
		{
			// A loss halves the stored points using integer division, so 7 becomes 3.
			PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point", 0) / 2);
			Application.LoadLevel("selectLv");
		}
		else
		{
			int nowStage = PlayerPrefs.GetInt("nowStage", 1);
			int clearStage = PlayerPrefs.GetInt("clearStage", 0);
			// clearStage only rises: clearing stage 5 with clearStage 7 leaves it at 7, while
			// clearStage 3 becomes 5.
			if (clearStage <= nowStage)
			{
				PlayerPrefs.SetInt("clearStage", nowStage);
			}
			PlayerPrefs.SetInt("point", point + PlayerPrefs.GetInt("point", 0));
			Application.LoadLevel("edit");
		}
	}

	public virtual void statusFix()
	{
		// Each life level above 1 adds 10; lvLife 3 gives 20 + 2 × 10 = 40.
		life = 20 + (PlayerPrefs.GetInt("lvLife", 1) - 1) * 10;
		atlLv = PlayerPrefs.GetInt("lvAtk", 1);
	}

	public virtual void changeBgm()
	{
		// The win or loss music does not replace bgm, because it is instantiated without being
		// stored.
		UnityEngine.Object.Destroy(bgm);
		if (life <= 0)
		{
			UnityEngine.Object.Instantiate(Resources.Load("BGM_lose", typeof(GameObject)));
		}
		else
		{
			UnityEngine.Object.Instantiate(Resources.Load("BGM_win", typeof(GameObject)));
		}
	}

	public virtual void changeBgm(int m_stg)
	{
		// Stages 8, 16, 24, 32, 40 and 48 get boss music; other stages from 25 up get BGM_lv2, and
		// lower stages keep the current music.
		switch (m_stg)
		{
		case 8:
		case 16:
		case 24:
		case 32:
		case 40:
		case 48:
			UnityEngine.Object.Destroy(bgm);
			bgm = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BGM_boss", typeof(GameObject)));
			break;
		default:
			if (m_stg >= 25)
			{
				UnityEngine.Object.Destroy(bgm);
				bgm = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BGM_lv2", typeof(GameObject)));
			}
			break;
		}
	}

	public virtual void mikasatan()
	{
		GameObject.FindGameObjectWithTag("Chara").SetActive(false);
		GameObject mikasa = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("mikasanon", typeof(GameObject)));
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		mikasa.transform.parent = player.transform;
		mikasa.transform.localPosition = Vector3.zero;
		Quaternion localRotation = mikasa.transform.localRotation;
		localRotation.y = 0;
		mikasa.transform.localRotation = localRotation;
		((SpringJoint)GameObject.Find("WireA").GetComponent(typeof(SpringJoint))).damper = 10f;
		UnityEngine.Object.Destroy(GameObject.Find("BGM"));
		bgm = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BGM_mikasatan2", typeof(GameObject)));
	}

	public virtual void fixTitanZanki()
	{
		byte stage = (byte)PlayerPrefs.GetInt("nowStage", 1);
		// Stages 48 and 24 are checked before the ranges, so they get 6 and 4 rather than 5 and 3.
		// Stages below 12 leave titanZanki unchanged.
		if (stage == 48)
		{
			titanZanki = 6;
		}
		else if (stage == 24)
		{
			titanZanki = 4;
		}
		else if (stage >= 41)
		{
			titanZanki = 5;
		}
		else if (stage >= 33)
		{
			titanZanki = 4;
		}
		else if (stage >= 20)
		{
			titanZanki = 3;
		}
		else if (stage >= 16)
		{
			titanZanki = 2;
		}
		else if (stage >= 12)
		{
			titanZanki = 1;
		}
	}

	public virtual void fogOut()
	{
		// Random.Range with int arguments excludes the maximum, so the roll is 1 to 7 and fog
		// turns on with a chance of 1 in 7. Its start distance is then 30 to 60 and its end
		// distance 100 to 700.
		byte roll = (byte)UnityEngine.Random.Range(1, 8);
		if (roll == 1)
		{
			RenderSettings.fogStartDistance = UnityEngine.Random.Range(30, 61);
			RenderSettings.fogEndDistance = UnityEngine.Random.Range(100, 701);
			RenderSettings.fog = true;
		}
	}

	public virtual byte countPlayer()
	{
		byte count = 0;
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < players.Length; i++)
		{
			count = (byte)(count + 1);
		}
		return count;
	}

	public virtual IEnumerator animeCheck()
	{
		while (true)
		{
			// Publishes the current animation to SyncChara as a number every 0.01 s. The first
			// matching name wins; when nothing matches, the previous value is kept.
			if (chara.animation.IsPlaying("idol"))
			{
				syncCharaChash.animeState = 0;
			}
			else if (chara.animation.IsPlaying("work"))
			{
				syncCharaChash.animeState = 7;
			}
			else if (chara.animation.IsPlaying("attack"))
			{
				syncCharaChash.animeState = 1;
			}
			else if (chara.animation.IsPlaying("attack2"))
			{
				syncCharaChash.animeState = 2;
			}
			else if (chara.animation.IsPlaying("attack3"))
			{
				syncCharaChash.animeState = 3;
			}
			else if (chara.animation.IsPlaying("down"))
			{
				syncCharaChash.animeState = 4;
			}
			else if (chara.animation.IsPlaying("jump"))
			{
				syncCharaChash.animeState = 5;
			}
			else if (chara.animation.IsPlaying("jumpAttack"))
			{
				syncCharaChash.animeState = 6;
			}
			else if (chara.animation.IsPlaying("keirei"))
			{
				syncCharaChash.animeState = 8;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	public virtual void listDown()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < players.Length; i++)
		{
			GameObject playerObj = players[i];
			ConChara2 conChara = (ConChara2)playerObj.GetComponent(typeof(ConChara2));
			// Only the local player's component is decremented, so one opponent going down reduces
			// the count once on each client.
			if (conChara.thisMine)
			{
				conChara.titanList = conChara.titanList - 1;
			}
		}
	}

	public virtual void changeTime()
	{
		// The roll is 0 to 7, so the sky swap and the 0.5 grey ambient light happen with a chance
		// of 1 in 8; fogOut is tried either way.
		byte roll = (byte)UnityEngine.Random.Range(0, 8);
		if (roll == 0)
		{
			UnityEngine.Object.Destroy(bgm);
			UnityEngine.Object.Destroy(GameObject.Find("skydoom2"));
			UnityEngine.Object.Instantiate(Resources.Load("other/skydoom2", typeof(GameObject)));
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = 0.5f;
			RenderSettings.ambientLight = ambientLight;
			ambientLight = RenderSettings.ambientLight;
			ambientLight.g = 0.5f;
			RenderSettings.ambientLight = ambientLight;
			ambientLight = RenderSettings.ambientLight;
			ambientLight.b = 0.5f;
			RenderSettings.ambientLight = ambientLight;
		}
		fogOut();
	}

	public virtual void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		titanList = titanList - 1;
	}

	public virtual IEnumerator popup_aid()
	{
		yield return new WaitForSeconds(1f);
		// The roll is 1 or 2, so the ad step runs about half the time. When it runs, a loaded
		// interstitial is shown, otherwise Aid.showDialog.
		byte tmpRnd = (byte)UnityEngine.Random.Range(1, 3);
		if (tmpRnd == 1)
		{
			if (interstitial.IsLoaded())
			{
				interstitial.Show();
			}
			else
			{
				Aid.showDialog();
			}
		}
	}

	public virtual void Main()
	{
	}
}
