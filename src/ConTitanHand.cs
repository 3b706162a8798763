/*
 * Each LateUpdate, while traceFlg is set and endFlg is clear, turns this object to face the
 * Player-tagged object, then adds a fixed rotation.
 */
using UnityEngine;

[System.Serializable]
public class ConTitanHand : MonoBehaviour
{
	private Transform playerPos;
	private Transform myPos;
	public bool traceFlg;
	public bool endFlg;
	public virtual void  Start ()
{
init();
}
	
	public virtual void  Update ()
{
}
	
	public virtual void  LateUpdate ()
{
if (traceFlg  &&  !endFlg)
{
tracePlayer();
}
}
	
	public virtual void  init ()
{
playerPos = GameObject.FindGameObjectWithTag("Player").transform;
myPos = transform;
}
	
	public virtual void  tracePlayer ()
{
transform.LookAt(playerPos);
// Rotate works in local space after LookAt, so this offset is relative to the facing just set.
transform.Rotate(new Vector3(-60, 99, 0));
}
	
	public virtual void  Main ()
{
}
}
