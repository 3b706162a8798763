//多人数ゲームの方で使うスクリプト
using UnityEngine;
using System.Collections;

//------------　キャラクター動きをホスト鯖に映すスクリプト -----------
public class SyncChara : MonoBehaviour{
	/// <summary>
	/// Target position for copies this client does not own. Update eases toward it and moveSync
	/// replaces it with each position received.
	/// </summary>
	private Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
	private Quaternion correctPlayerRot = Quaternion.identity; // We lerp towards this
	
	/// <summary>
	/// Time.deltaTime times this value is the Lerp fraction in Update. At 60 fps that is about
	/// 0.0167 × 30 ≈ 0.5, so each frame closes half the remaining gap. Below about 30 fps the
	/// fraction reaches 1 and Lerp clamps it, so the copy snaps. Start resets it to 30, overriding
	/// any Inspector value.
	/// </summary>
	public byte SmoothingDelay = 30; // アニメーションの補間の値
	private byte NOW_ANM_STATE; //今のアニメーション状態
	/// <summary>
	/// Cached in Start. syncGameEnd writes its loopFlg, so that RPC needs Start to have run first.
	/// </summary>
	private ConChara2 CC2chash; //ゲームスタートしたかどうかが分かる

	/// <summary>
	/// While true, the owner's send loop in Start keeps going. It is checked once per 0.07 s pass.
	/// </summary>
	private bool dataSyncLoopFlg = true; //データ通信のループを終わらせるフラグ
	private PhotonView photonView;
	
	
	//キャラの移動のアニメーションの同期
	public byte animeState = 0;

	/// <summary>
	/// Child named "Chara" whose animation component plays every clip chosen in animeSync.
	/// </summary>
	private GameObject chara;
	
	/// <summary>
	/// Finds the child here so it exists before any RPC arrives. When the "onlineStage" pref is 0
	/// or unset, it removes only this component, so offline play sends and lerps nothing.
	/// </summary>
	public virtual void Awake(){
		chara = transform.FindChild("Chara").gameObject;

		if(PlayerPrefs.GetInt("onlineStage",0)==0 ){
			Destroy(this);
		}
	}

	/// <summary>
	/// Runs as a coroutine. It waits until a room is joined, then until that room is no longer
	/// open, and only then starts sending on the owning client. Copies never send and only react to
	/// RPCs.
	/// </summary>
	public virtual IEnumerator Start(){
		
		SmoothingDelay = 30;
		CC2chash = (ConChara2)GetComponent(typeof(ConChara2));

		photonView = (PhotonView)GetComponent(typeof(PhotonView));
		// A remote copy stays where it is until the first sync arrives.
		correctPlayerPos = transform.position;	correctPlayerRot = transform.rotation;

		//ルームに入るまで
		while(PhotonNetwork.room==null){   //ルームに入っていなかったら
			// Polls twice a second instead of every frame.
			yield return new WaitForSeconds(0.5f);
		}

		// Sending starts only after the room has been closed to new players.
		while(PhotonNetwork.room.open){
			yield return new WaitForSeconds(0.5f);
		}


		// Only the owning client sends. Every other client gets the values through RPCs and
		// smooths them in Update.
		if(photonView.isMine){
			Transform posChash = transform;
			
			Vector3 prePos = Vector3.zero;
			// 255 is outside the 0–8 range animeSync handles, so the first pass always sends the
			// current animeState. Likewise, the zero prePos makes the first pass send the position
			// unless the character stands exactly at the origin.
			byte preAnimeState = 255;


			//マスターの場合送る
			if(PhotonNetwork.isMasterClient){
				// The integer overload of Random.Range excludes its max, giving 1 to 6. Targeting
				// All makes the master run syncStage itself too, so every client builds the same
				// stage from one roll.
				byte usedStage = (byte)Random.Range(1,7);
				photonView.RPC("syncStage",PhotonTargets.All,usedStage);
			}
			
			//値が変わっていたら通信する
			while(dataSyncLoopFlg){
				//自分だけしかスクリプトを動かさない
				if(posChash.position != prePos){
					// Rotation is sent only together with a position change, so turning in place
					// without moving is not sent.
					photonView.RPC("moveSync",PhotonTargets.Others,posChash.position);
					photonView.RPC("rotSync",PhotonTargets.Others,posChash.rotation);

					prePos = posChash.position;
				}
				
				
				// Sent only on change, so a held state costs one RPC, not one per pass.
				if(animeState != preAnimeState){
					photonView.RPC("animeSync",PhotonTargets.Others,animeState);

					preAnimeState = animeState;
				}



				
				// At most about 14 send passes per second.
				yield return new WaitForSeconds(0.07f);
				
			}
		}
		
	}
	
	/// <summary>
	/// Start assigns photonView before its first yield, and Start runs before the first Update, so
	/// it is set here.
	/// </summary>
	public virtual void Update(){
		//オブジェクトの場所を同期する
		if(!photonView.isMine){
			// Eases the copy from where it is toward the last received pose instead of jumping at
			// every 0.07 s update.
			transform.position = Vector3.Lerp(transform.position,correctPlayerPos,Time.deltaTime*SmoothingDelay);
			transform.rotation = Quaternion.Lerp(transform.rotation,correctPlayerRot,Time.deltaTime*SmoothingDelay);
		}
	}

//----------------------　main関数　-------------------------
	
	//-------- キャラクターの移動の同期 --------
	[RPC]
	public virtual void animeSync(byte m_state){
		// Maps state numbers to clips. Any value above 8 is ignored. Idle is skipped while an
		// attack clip plays, so a received 0 does not cut an attack short.
		if(m_state==0){ //待機状態
			if(!isAttack()){
				// Uses the default fade length, which is longer than the 0.1 s used for the action
				// clips.
				chara.animation.CrossFade("idol");
			}
		}else if(m_state==1){ //攻撃状態
			chara.animation.CrossFade("attack",0.1f);
		}else if(m_state==2){ //攻撃状態
			chara.animation.CrossFade("attack2",0.1f);
		}else if(m_state==3){ //攻撃状態
			chara.animation.CrossFade("attack3",0.1f);
		}else if(m_state==4){//やられたら
			chara.animation.CrossFade("down");
		}else if(m_state==5){//ジャンプ
			chara.animation.CrossFade("jump",0.1f);
		}else if(m_state==6){//ジャンプ攻撃
			// Fade length 0 switches to the clip at once.
			chara.animation.CrossFade("jumpAttack",0);
		}else if(m_state==7){
			chara.animation.CrossFade("work");
		}else if(m_state==8){
			chara.animation.CrossFade("keirei");
		}
	}

	/// <summary>
	/// True while any one of the three attack clips is playing; jumpAttack does not count.
	/// </summary>
	public virtual bool isAttack(){
		if(chara.animation.IsPlaying("attack") || chara.animation.IsPlaying("attack2") || chara.animation.IsPlaying("attack3")){
			return true;
		}

		return false;
	}

//--------------------　行動の同期 -------------------
	//-------　移動の同期 -----
	[RPC]
	public virtual void moveSync(Vector3 m_pos){
		// Only stores the target; Update does the moving.
		correctPlayerPos = m_pos;
	}

	//-------　回転の同期 -----
	[RPC]
	public virtual void rotSync(Quaternion m_rot){
		correctPlayerRot = m_rot;
	}

	/// <summary>
	/// Ends the ConChara2 loop on this character for whichever client receives it.
	/// </summary>
	[RPC]
	public virtual void syncGameEnd(){
		CC2chash.loopFlg = false;
	}

	//--------------------- ステージの同期 -------------------------
	[RPC]
	public virtual void syncStage(byte m_rnd){
		((BurnScript)GameObject.Find("BurnObj").GetComponent(typeof(BurnScript))).createStageRandom(m_rnd); //ビームをランダムで発射するスクリプト
	}
}





//------------------　ワイヤーのデータ同期スクリプト -------------------
public class SyncWire : MonoBehaviour{
	/// <summary>
	/// Last received position, eased toward in Update on copies not owned by this client.
	/// </summary>
	private Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
	
	/// <summary>
	/// Same Lerp factor as SyncChara, but nothing here resets it, so the Inspector value stands.
	/// </summary>
	public byte SmoothingDelay = 30; // アニメーションの補間の値
	
	private Transform thisTrans; //最適化ようのトランスフォーム
	
	private PhotonView photonView;
	
	/// <summary>
	/// Removes only this component when not playing online.
	/// </summary>
	public virtual void Awake(){
		if(PlayerPrefs.GetInt("onlineStage",0)==0 ){
			Destroy(this);
		}
	}
	
	
	/// <summary>
	/// Unlike SyncChara, it does not wait for a room. The owner's loop never ends by itself and
	/// stops only when the object goes away.
	/// </summary>
	public virtual IEnumerator Start(){
		//最適化のために
		thisTrans = transform;
		// Copies stay put until the first moveSync arrives.
		correctPlayerPos = thisTrans.position;

		photonView = (PhotonView)GetComponent(typeof(PhotonView));
		
		if (photonView.isMine){  //ワイヤービームを打った場所を送る
			Transform posChash = transform;
			
			Vector3 prePos = Vector3.zero;
			
			while(true){
				//自分だけしかスクリプトを動かさない
				if (posChash.position != prePos){
					photonView.RPC("moveSync",PhotonTargets.Others,posChash.position);
					
					prePos = posChash.position;
				}
				
				
				// At most five sends per second, slower than the character sync.
				yield return new WaitForSeconds(0.2f);

			}
		}
	}
	
	public virtual void Update(){
		//オブジェクトの場所を同期する
		if (!photonView.isMine){
			// Smooths the copy toward the received position.
			thisTrans.position = Vector3.Lerp(transform.position,correctPlayerPos,Time.deltaTime*SmoothingDelay);
		}
	}
	
	/// <summary>
	/// Empty, so nothing goes through the observed stream; all updates go by moveSync.
	/// </summary>
	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
	}
	
	//--------------------　行動の同期 -------------------
	//-------　移動の同期 -----
	[RPC]
	public virtual void moveSync(Vector3 m_pos){
		correctPlayerPos = m_pos; //移動の同期というか着弾場所の同期

	}
}




/// <summary>
/// Plays one sound, then removes its whole GameObject two seconds later.
/// </summary>
public class ThisDestroy : MonoBehaviour {
	
	/// <summary>
	/// Only its clip is used. It is copied into this object's own AudioSource.
	/// </summary>
	public AudioSource se_destroy; //練習用
	
	public virtual IEnumerator Start () {
		
		// Must run first so an AudioSource exists and has its clip before PlayOneShot.
		settingAudio();
		
		//音を出す
		audio.PlayOneShot(audio.clip);
		
		// Any part of the clip longer than two seconds is cut off by the destroy.
		yield return new WaitForSeconds(2);
		
		Destroy(this.gameObject);
		
	}
	
	public virtual void Update () {
	}
	
	//AudioSourceを設定する
	public virtual void settingAudio() {
		//AudioSourceがついてなかったらつける
		if (GetComponent(typeof(AudioSource))==null) gameObject.AddComponent(typeof(AudioSource));
		//AudioSourceの設定(離れた所から聞こえない設定)
		audio.maxDistance = 200;
		audio.playOnAwake = false;
		audio.clip = se_destroy.clip;
	}
}



/// <summary>
/// Trigger on a titan body part that damages the Player. The damage depends on the titan prefab's
/// name and the clip it is playing, and Ground, WallCube and Bile hits can spawn blocks.
/// </summary>
public class TitanBodyAE: MonoBehaviour {

	/// <summary>
	/// Nearest ancestor, or this object itself, that carries ConTitan. Its name and animation
	/// decide every outcome.
	/// </summary>
	GameObject thisTitan; //最適化のために

	public AudioSource se_damage;
	private ConChara2 cc2Chash;

	// Use this for initialization
	public virtual void Start () {
		// Looked up once; every later hit lowers this script's life.
		cc2Chash = (ConChara2)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ConChara2)); //プレイヤーのスクリプトを得る

		serachThisTitan(); //最初に自分タイタンを検索

		settingAudio();
	}

	// Update is called once per frame
	public virtual void Update () {
		
	}

	//攻撃があたったかどうか
	public virtual void OnTriggerEnter(Collider c){
		// Skips everything when no titan was found.
		if(thisTitan!=null){
			//プレイヤーにあたったら
			// Trigger calls reach this script while it is disabled too; disabled, it deals no damage.
			if(c.gameObject.tag=="Player" && this.enabled){
				// 50の足ブチ
				if(thisTitan.gameObject.name=="50(Clone)"){
					//攻撃が当たる
					if(thisTitan.animation.IsPlaying("roring")){
						// The "50(Clone)" titan deals 30, only during "roring".
						playerDamege(30);
						
						// Does not restart the sound while it is still playing, so quick repeat
						// hits do not stack audio.
						if(!audio.isPlaying){
							audio.PlayOneShot(audio.clip);
						}
					}
				
				}else{
					//前歩き頭すべり
					if(thisTitan.animation.IsPlaying("headSliding")){
						// "70(Clone)" deals 100, "45(Clone)" 30, any other 50. The component is
						// then disabled, and the enabled check above stops further damage from
						// this part.
						if(thisTitan.gameObject.name=="70(Clone)") playerDamege(100); else if(thisTitan.gameObject.name=="45(Clone)") playerDamege(30); else playerDamege(50);
						
						if(!audio.isPlaying){
							audio.PlayOneShot(audio.clip);
						}
						
						//３回当たらないようにする
                        this.enabled = false;
					}
					
					//精力玉
					if(thisTitan.gameObject.name=="70(Clone)" && thisTitan.animation.IsPlaying("hissatu")){
						// This check also runs after a headSliding hit in the same call, so both
						// can land at once, e.g. 100 + 150 = 250 on "70(Clone)".
						playerDamege(150);
						
						if(!audio.isPlaying){
							audio.PlayOneShot(audio.clip);
						}
					}
				}
			}
			
			
			//壁や地面にあたったらブロックを生成
			if(c.gameObject.name=="Ground" && thisTitan.gameObject.name=="70(Clone)"){
				// Block spawning ignores the enabled check and applies only to "70(Clone)". Ground
				// spawns during "hissatu"; WallCube and Bile spawn during "headSliding".
				if(thisTitan.animation.IsPlaying("hissatu")) Instantiate(Resources.Load("Block",typeof(GameObject)),transform.position,Quaternion.identity);
			}else if(c.gameObject.name=="WallCube" && thisTitan.gameObject.name=="70(Clone)" && thisTitan.animation.IsPlaying("headSliding")){
				Instantiate(Resources.Load("Block",typeof(GameObject)),transform.position,Quaternion.identity);
			}else if(c.gameObject.tag=="Bile" && thisTitan.gameObject.name=="70(Clone)" && thisTitan.animation.IsPlaying("headSliding")){
				Instantiate(Resources.Load("BlockBile",typeof(GameObject)),transform.position,Quaternion.identity);
			}
		}
	}


	//自分が付いているタイタンを探す
	public virtual void serachThisTitan(){
		// Walks up the parents until one has ConTitan. If none does, parent becomes null and the
		// lookup throws.
		thisTitan = gameObject;
		
		while(thisTitan.GetComponent(typeof(ConTitan))==null){
			thisTitan = thisTitan.transform.parent.gameObject;
		}
	}

	//プレイヤーにダメージを与える
	public virtual void playerDamege(int m_dam){
		// Clamps at zero, e.g. 20 − 30 = −10 is stored as 0.
		cc2Chash.life = cc2Chash.life - m_dam;
		
		if(cc2Chash.life <=0) cc2Chash.life = 0;
	}


	/// <summary>
	/// Linear rolloff means the sound fades to silence at 500 units.
	/// </summary>
	public virtual void settingAudio() {
		//AudioSourceが付いてなかったらつける
		if (GetComponent(typeof(AudioSource))==null) gameObject.AddComponent(typeof(AudioSource));
		//AudioSourceの設定(離れた所から聞こえない設定)
		audio.maxDistance = 500;
		audio.playOnAwake = false;
		audio.clip = se_damage.clip;
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
}




/// <summary>
/// Head trigger: bites damage the Player without the null and enabled checks the body part uses.
/// </summary>
public class TitanHeadAE: MonoBehaviour {

	GameObject thisTitan; //このタイタンの親を保存しておく　最適化のために

	public AudioSource se_eat;
	private ConChara2 cc2Chash;

	// Use this for initialization
	public virtual void Start () {
		cc2Chash = (ConChara2)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ConChara2)); //プレイヤーのスクリプトを得る
		
		serachThisTitan(); //最初に自分タイタンを検索
		
		settingAudio();
	}

	// Update is called once per frame
	public virtual void Update () {
		
	}

	//攻撃があたったかどうか
	public virtual void OnTriggerEnter(Collider c){
		//プレイヤーにあたったら
		if(c.gameObject.tag=="Player"){
			// 50の足ブチ
			if(thisTitan.gameObject.name=="50(Clone)"){
				//攻撃が当たる
				if(thisTitan.animation.IsPlaying("uepaku")){
					// The "50(Clone)" titan deals 100, only during "uepaku".
					playerDamege(100);
					
					if(!audio.isPlaying){
						audio.PlayOneShot(audio.clip);
					}
				}
			}else{
				//他のタイタン噛みつき
				if(thisTitan.animation.IsPlaying("maepaku")){
					// Any other titan deals 50, only during "maepaku".
					playerDamege(50);
					
					if(!audio.isPlaying){
						audio.PlayOneShot(audio.clip);
					}
				}
			}
		}
	}


	//自分が付いているタイタンを探す
	public virtual void serachThisTitan(){
		thisTitan = gameObject;
		
		while(thisTitan.GetComponent(typeof(ConTitan))==null){
			thisTitan = thisTitan.transform.parent.gameObject;
		}
	}



	//プレイヤーにダメージを与える
	public virtual void playerDamege(int m_dam){
		cc2Chash.life = cc2Chash.life - m_dam;
		
		if(cc2Chash.life <=0) cc2Chash.life = 0;
	}

	public virtual void settingAudio() {
		//AudioSourceが付いてなかったらつける
		if (GetComponent(typeof(AudioSource))==null) gameObject.AddComponent(typeof(AudioSource));
		//AudioSourceの設定(離れた所から聞こえない設定)
		audio.maxDistance = 200;
		audio.playOnAwake = false;
		audio.clip = se_eat.clip;
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
}








/// <summary>
/// Foot trigger: stomps damage the Player, and a "70(Clone)" stomp on Ground spawns a block.
/// </summary>
public class TitanfootAE: MonoBehaviour {

	GameObject thisTitan; //最適化のために

	public AudioSource se_damage;
	private ConChara2 cc2Chash;

	// Use this for initialization
	public virtual void Start () {
		cc2Chash = (ConChara2)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ConChara2)); //プレイヤーのスクリプトを得る
		
		serachThisTitan(); //最初に自分タイタンを検索
		
		settingAudio();
	}

	// Update is called once per frame
	public virtual void Update () {
		
	}

	//攻撃があたったかどうか
	public virtual void OnTriggerEnter(Collider c){
		//プレイヤーにあたったら
		if(c.gameObject.tag=="Player"){
			//足でふみつけ
			if(thisTitan.animation.IsPlaying("humituke")){
				// Damage is 60 for "70(Clone)", 40 for "45(Clone)", and 10 for any other.
				if(thisTitan.gameObject.name=="70(Clone)") playerDamege(60); else if(thisTitan.gameObject.name=="45(Clone)") playerDamege(40); else playerDamege(10); //50のタイタンを踏むと死なない
					
				if(!audio.isPlaying){
					audio.PlayOneShot(audio.clip);
				}
			}

			
		}
		
		// This null check comes after the Player branch above has already read thisTitan.
		if(thisTitan!=null){
			//壁や地面にあたったらブロックを生成
			if(c.gameObject.name=="Ground" && thisTitan.gameObject.name=="70(Clone)" && thisTitan.animation.IsPlaying("humituke") ){
				Instantiate(Resources.Load("Block",typeof(GameObject)),transform.position,Quaternion.identity);
			}
		}

	}

	//自分が付いているタイタンを探す
	public virtual void serachThisTitan(){
		thisTitan = gameObject;
		
		while(thisTitan.GetComponent(typeof(ConTitan))==null){
			thisTitan = thisTitan.transform.parent.gameObject;
		}
	}



	//プレイヤーにダメージを与える
	public virtual void playerDamege(int m_dam){
		cc2Chash.life = cc2Chash.life - m_dam;
		
		if(cc2Chash.life <=0) cc2Chash.life = 0;
	}


	public virtual void settingAudio() {
		//AudioSourceが付いてなかったらつける
		if (GetComponent(typeof(AudioSource))==null) gameObject.AddComponent(typeof(AudioSource));
		//AudioSourceの設定(離れた所から聞こえない設定)
		audio.maxDistance = 200;
		audio.playOnAwake = false;
		audio.clip = se_damage.clip;
	}
}






//----------------------- 壁や柱の破壊時に散らばる破片 --------------------
public class WallPiece : MonoBehaviour {
	
	public AudioSource se_damage;

	private ConChara2 cc2Chash;
	/// <summary>
	/// Damage is possible only in the first half second after spawn.
	/// </summary>
	private bool damageOn = true; //原因不明の連続ダメージ防止
	public virtual void Awake(){
	}

	public virtual IEnumerator Start () {

		settingAudio();
		
		//飛び散る
		rigidbody.AddRelativeForce(Random.Range(300,3000),Random.Range(300,3000),Random.Range(300,3000));

		cc2Chash = (ConChara2)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ConChara2)); //プレイヤーのスクリプトを得る

		// Ends the damage window.
		yield return new WaitForSeconds(0.5f);
		
		//攻撃判定を消す
		damageOn = false;
	}
	
	public virtual void Update () {
		
	}
	
	//攻撃があたったかどうか
	public virtual void OnCollisionEnter(Collision c){
		// Each Player collision inside the window deals 10.
		if(c.gameObject.tag=="Player" && damageOn){
			//audioSourceを複数作ってもできないのでこうする
			if(!audio.isPlaying){
				audio.PlayOneShot(audio.clip);
			}

			//プレイヤーにダメージを与える
			playerDamege(10);
		} 
	}


	//プレイヤーにダメージを与える
	public virtual void playerDamege(int m_dam){
		cc2Chash.life = cc2Chash.life - m_dam;
		
		if(cc2Chash.life <=0) cc2Chash.life = 0;
	}


	public virtual void settingAudio() {
		//AudioSourceが付いてなかったらつける
		if (GetComponent(typeof(AudioSource))==null) gameObject.AddComponent(typeof(AudioSource));
		//AudioSourceの設定(離れた所から聞こえない設定)
		audio.maxDistance = 200;
		audio.playOnAwake = false;
		audio.clip = se_damage.clip;
	}
}


/// <summary>
/// Moves its parent down, then up, then down again, tracking this child's own height against −3.
/// Then it removes itself and leaves the parent in place.
/// </summary>
public class TitanAsimoto : MonoBehaviour {
	
	private Transform thisTitan;
	// Use this for initialization
	public virtual IEnumerator Start () {
		thisTitan = transform.parent;
		
		Transform tmpThisTrans = transform;
		
		while(tmpThisTrans.position.y > -3 ){
			// Time.deltaTime is the last frame's length, not the 0.06 s wait. At 60 fps each step
			// drops about 10 × 0.0167 ≈ 0.17 units.
			thisTitan.position = new Vector3(thisTitan.position.x, thisTitan.position.y - 10 * Time.deltaTime, thisTitan.position.z); 
			
			yield return new WaitForSeconds(0.06f);
		}
		
		
		//跳ねる
		while(tmpThisTrans.position.y <= -3){
			// Rises ten times faster than it sinks, about 1.7 units per step at 60 fps, until this
			// child is above −3.
			thisTitan.position = new Vector3(thisTitan.position.x, thisTitan.position.y + 100 * Time.deltaTime, thisTitan.position.z); 
			
			yield return new WaitForSeconds(0.06f);
		}
		
		
		// Sinks again until this child reaches −3 or lower.
		while(tmpThisTrans.position.y > -3 ){
			thisTitan.position = new Vector3(thisTitan.position.x, thisTitan.position.y - 10 * Time.deltaTime, thisTitan.position.z); 
			
			yield return new WaitForSeconds(0.06f);
		}
		
		
		// Destroys only this child object.
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
