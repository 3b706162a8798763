/*
 * Lets a titan grab and hurt the player while the titan plays certain animations. Start runs init,
 * serachThisTitan and settingAudio in that order, then loops for the object's life, snapping the
 * player's position to this transform while cathPlayerFlg is set. The trigger callbacks share
 * state with the player's ConChara2: OnTriggerEnter lowers its life, OnTriggerStay sets holdMeflg
 * and reads dassyutu, and OnTriggerExit clears both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ConTitanHold : MonoBehaviour {
	/// === 変数定義 ======================
	public  bool cathPlayerFlg; // プレイヤー捕まえたフラグ
	
	private Transform playerPos; 	// プレイヤーの位置情報格納
	private Transform myPos; 		// 自分の位置情報格納
	/// <summary>
	/// Once the player's dassyutu count reaches this value, OnTriggerStay shrinks the box collider
	/// to 0.5 on each axis instead of 2.
	/// </summary>
	private int dassyutuMax = 10; 	// プレイヤーのだっしゅつ回数の最大値
	private GameObject thisTitan; 	// アタッチされている巨人
	public  bool titanDeadFlg; 		// 亡くなったフラグ

	public  AudioSource se_hold;
	private ConChara2 cc2Chash;
	
	/// ==== メンバー関数 =================

	// 初期化
	public virtual IEnumerator Start()
	{
		init();
		serachThisTitan();
		settingAudio();
		
		// Polls every 0.01 seconds rather than every frame.
		while(true)
		{
			// プレイヤーの座標を自分の座標に合わせていく
			if(cathPlayerFlg){
				playerPos.position = myPos.position;
			}
			
			// 一定時間待つ
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	// 更新
	public virtual void Update ()
	{
	}
	
	// 初期化
	public virtual void init()
	{
		playerPos = GameObject.FindGameObjectWithTag("Player").transform;
		myPos = this.transform;
		cc2Chash = (ConChara2)GameObject.FindGameObjectWithTag("Player").GetComponent (typeof(ConChara2));
	}
	
	// 当たり判定　当たった時に1度だけ実行
	public virtual void OnTriggerEnter(Collider c) 
	{
		// No damage is dealt while the clip is still playing, so repeated entries during one clip
		// do not stack.
		if ((c.tag == "Player") && (!audio.isPlaying)  && isHoldOn()) {
			audio.PlayOneShot(audio.clip);
			// Damage depends on the titan object's name: 40, 30 or 20 for the three listed names,
			// and 10 for any other.
			if (thisTitan.name == "70(Clone)") {
				playerDamege (40);
			} else if (thisTitan.name == "50(Clone)") {
				playerDamege (30);
			} else if (thisTitan.name == "45(Clone)") {
				playerDamege (20);
			} else {
				playerDamege (10);
			}
		}
		
		//　70の場合はブロック設置
		if (thisTitan != null && thisTitan.name == "70(Clone)") {
			// For the titan named "70(Clone)", each entry into the Ground object spawns one
			// "Block" prefab from Resources at this position, but only while that titan's ConTitan
			// deadFlg is false.
			if (c.gameObject.name == "Ground" && !((ConTitan)thisTitan.GetComponent (typeof(ConTitan))).deadFlg) {
				GameObject preObj = Resources.Load ("Block", typeof(GameObject)) as GameObject;
				// プレハブ生成
				Instantiate (preObj, this.transform.position, Quaternion.identity);
			}
		}
	}
	
	// 当たり判定　当たった時に連続で実行
	public virtual void OnTriggerStay(Collider c) 
	{
			if(c.tag == "Player")
		{
			// The titan named "70(Clone)" never holds the player, so its branch only clears
			// cathPlayerFlg.
			if(!titanDeadFlg && isHoldAnime () && thisTitan.name != "70(Clone)")
			{
				cathPlayerFlg = true;
				cc2Chash.holdMeflg = true;
				// Example: with dassyutu 3 the collider is 2x2x2; at 10 or more it becomes
				// 0.5x0.5x0.5.
				if(cc2Chash.dassyutu < this.dassyutuMax) {
					this.colChange(2,2,2);	
				} else {
					this.colChange(0.5f,0.5f,0.5f);		
				}
			} else {
				cathPlayerFlg = false;	
			}
		}
	}
	
	// 当たり判定をやめたときに実行
	public virtual void OnTriggerExit(Collider c) 
	{
		if(c.tag == "Player" && thisTitan.name != "70(Clone)")
		{
			cathPlayerFlg = false;
			// Restores the resting size (1, 0.5, 0.5), which differs from both hold sizes.
			this.colChange (1, 0.5f, 0.5f);
			cc2Chash.holdMeflg = false;
			cc2Chash.dassyutu = 0;
		}
	}
	
	// 当たり判定サイズ変更
	public virtual void colChange(float m_x, float m_y, float m_z) 
	{
		// Each axis is read, set and written back in turn, so the final size is (m_x, m_y, m_z).
		Vector3 sizeX = ((BoxCollider)GetComponent(typeof(BoxCollider))).size;
		sizeX.x = m_x;
		((BoxCollider)GetComponent(typeof(BoxCollider))).size = sizeX;
		Vector3 sizeY = ((BoxCollider)GetComponent(typeof(BoxCollider))).size;
		sizeY.y = m_y;
		((BoxCollider)GetComponent(typeof(BoxCollider))).size = sizeY;
		Vector3 sizeZ = ((BoxCollider)GetComponent(typeof(BoxCollider))).size;
		sizeZ.z = m_z;
		((BoxCollider)GetComponent(typeof(BoxCollider))).size = sizeZ;
	}
	
	/// === 当たり判定用関数
	
	// attachthisTitanを特定するメソッド
	public virtual void  serachThisTitan(){
		// ConTitanが付いていなかったら親を特定。
		thisTitan = this.gameObject;
		// Requires this object or one of its ancestors to carry ConTitan.
		while(thisTitan.GetComponent (typeof(ConTitan))==null){
			thisTitan = thisTitan.transform.parent.gameObject;
		}
	}
	
	// つかまえられるアニメーションかのフラグ
	public virtual bool isHoldAnime() {
		//つかまえることのできるとき = trueを返す
		return (thisTitan.animation.IsPlaying("asimoto") || 
		        thisTitan.animation.IsPlaying("maepaku") || 
		        thisTitan.animation.IsPlaying("tyuudan") ||
		        thisTitan.animation.IsPlaying("joudan") ||
		        thisTitan.animation.IsPlaying("headSliding") || 
		        (thisTitan.name == "50(Clone)" && thisTitan.animation.IsPlaying("uepaku")));
	}
	// 捕まえ操作できるかフラグ
	public virtual bool isHoldOn() {
		//プレイヤーを掴んでいる時にだっしゅつ入力を受け付けないとき = trueを返す
		return (thisTitan.animation.IsPlaying("asimoto") || 
		        thisTitan.animation.IsPlaying("tyuudan") ||
		        thisTitan.animation.IsPlaying("joudan") ||
		        thisTitan.animation.IsPlaying("headSliding"));
	}
	
	// プレイヤーのライフを減らす処理
	public virtual void playerDamege(int m_dam) {
		// Life is clamped so it never stays below zero.
		cc2Chash.life -= m_dam;
		if (cc2Chash.life <= 0) {
			cc2Chash.life = 0;
		}
	}
	
	// 音の設定
	public virtual void settingAudio(){
		// AudioSourceコンポーネントがなければつける
		if (this.GetComponent(typeof(AudioSource)) == null) {
			gameObject.AddComponent(typeof(AudioSource));
		}
		
		audio.maxDistance = 200;
		audio.playOnAwake = false;
		// se_hold must be assigned, because only its clip is copied onto this object's own source.
		audio.clip = se_hold.clip;
	}
}
