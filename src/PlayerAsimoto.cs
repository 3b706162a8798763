using UnityEngine;

public class PlayerAsimoto : MonoBehaviour {

	//プレイヤーのスクリプト
	private RittaiKidou  RKcash;

	//プレイヤーの座標格納変数
	private Transform playerPos;


	// Use this for initialization
	void Awake () {
		// This player's own WireB, found before RittaiKidou's Start takes it out from under the player.
		RKcash = (RittaiKidou)transform.parent.GetComponentInChildren(typeof(RittaiKidou));
		// The parent is moved, so these feet must be a child of the player.
		playerPos = this.transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void  OnTriggerEnter ( Collider c  ){
		
		//当たる判定
		if(c.tag == "Bile"){
			// Set to -1 while touching Bile; OnTriggerExit restores 0.7.
			RKcash.playerPosCon = -1;
			//プレイヤーのY座標を固定
			var pos  = playerPos.position;
			pos.y = playerPos.position.y;
			playerPos.position = pos;
		}
		//入れる判定
		else if(c.tag == "BileIn"){
			
			var pos  = playerPos.position;
			pos.y = playerPos.position.y +5;
			playerPos.position = pos;
			
		}
	}
	
	void  OnTriggerStay ( Collider c  ){

		//当たる判定
		if(c.tag == "Bile"){
			RKcash.playerPosCon = -1;
			//プレイヤーのY座標を固定
			var pos  = playerPos.position;
			pos.y = playerPos.position.y;
			playerPos.position = pos;
		}
		//入れる判定
		else if(c.tag == "BileIn"){
			
			// Adds 5 units every physics step while inside BileIn, so the player keeps rising
			// until leaving the trigger.
			var pos  = playerPos.position;
			pos.y = playerPos.position.y +5;
			playerPos.position = pos;
			
		}
		
	}

	
	//離れた時
	void  OnTriggerExit ( Collider c  ){

		if(c.tag == "Bile"){
			//元の値にもどす
			RKcash.playerPosCon = 0.7f;
		}
	
	}
}
