using UnityEngine;

public class HeadTaceEria : MonoBehaviour {
	private ConTitanHead CTHcash;


	// Use this for initialization
	void Start () {

		// ConTitanHead is looked up under this object's parent, so this trigger zone must share a
		// parent with the head.
		CTHcash = (ConTitanHead)this.transform.parent.transform.GetComponentInChildren(typeof(ConTitanHead));
	}

	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerStay(Collider c){
		if(c.tag == "Player")
			CTHcash.traceFlg = true;
	}

	/// <summary>
	/// Leaving the zone stops tracking until the player is inside again.
	/// </summary>
	void OnTriggerExit(Collider c){
		if(c.tag == "Player")
			CTHcash.traceFlg = false;
	}
}
