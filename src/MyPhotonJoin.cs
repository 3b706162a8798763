using UnityEngine;

public class MyPhotonJoin : MonoBehaviour {

	
	void Awake(){
		//オンラインを遊んでいなかったら自分自身を破壊して終わり
		if(PlayerPrefs.GetInt("onlineStage") == 0){
			// Offline play has no room to join, so this object removes itself before any Photon
			// callback can run.
			Destroy(this.gameObject);
			return;
		}
	}

	// Use this for initialization
	void Start () {
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	void OnJoinedLobby(){
		PhotonNetwork.JoinRandomRoom();
	}

	//部屋が見つからなければ作る
	void OnPhotonRandomJoinFailed(){
		PhotonNetwork.CreateRoom(null);
	}
	
	// Update is called once per frame
	void Update () {

	}

	//ルームに入ったときの処理
	void OnJoinedRoom(){
		// The count already includes this player, so join order picks the character and spawn
		// point. A fifth player or later gets the controls but no character.
		int checkNumber = PhotonNetwork.room.playerCount;
		Instantiate(Resources.Load("other/Camera Relative Controls",typeof(GameObject)));

		//部屋にきたプレイヤーを数えて出現させるキャラクターを分ける
		//リーダー
		if(checkNumber==1){
			// The leader spawns at the world origin, not at a named point.
			PhotonNetwork.Instantiate("chara/Player",Vector3.zero,Quaternion.identity,0);
		}
		//副リーダー
		else if(checkNumber==2){
			PhotonNetwork.Instantiate("chara/cony/Player",GameObject.Find("EnemyOutPoint2").transform.position,Quaternion.identity,0);
		}
		//三番目
		else if(checkNumber==3){
			PhotonNetwork.Instantiate("chara/jan/Player",GameObject.Find("EnemyOutPoint6").transform.position,Quaternion.identity,0);
		}
		//最後
		else if(checkNumber==4){
			PhotonNetwork.Instantiate("chara/sasya/Player",GameObject.Find("EnemyOutPoint9").transform.position,Quaternion.identity,0);
		}
		
	}
}
