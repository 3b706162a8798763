using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wire : MonoBehaviour {
	public GameObject PlayerPos;
	public GameObject target;
	public Ancor ancorAsyoutotu;

	/// <summary>
	/// Runs as a coroutine that looks up the player, the target and the Ancor on "WireA" once, then
	/// loops forever.
	/// </summary>
	public IEnumerator Start () {
		PlayerPos = GameObject.Find("Player");
		target = GameObject.Find("target");
		ancorAsyoutotu = (Ancor) GameObject.Find("WireA").GetComponent(typeof(Ancor));
		while (true) {
			// Follows the player only while syoutotu is false; otherwise the object stays where it
			// is.
			if (ancorAsyoutotu.syoutotu==false) {
				gameObject.transform.position = PlayerPos.transform.position;
				var position = gameObject.transform.position;
				// Sets the position one unit above the player.
				position.y = PlayerPos.transform.position.y+1;
				gameObject.transform.position = position;
				gameObject.transform.LookAt(target.transform);
				Quaternion rotationX = gameObject.transform.rotation;
				// Clearing x here and z below leaves only the y and w components from LookAt.
				rotationX.x = 0;
				gameObject.transform.rotation = rotationX;
				Quaternion rotationZ = gameObject.transform.rotation;
				rotationZ.z = 0;
				gameObject.transform.rotation = rotationZ;
				}
			yield return new WaitForSeconds(0.01f);
			}
		}
	
	public void Update () {
	}
	public void Main () {
	}
}
