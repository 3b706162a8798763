/*
 * While traceFlg is set and endFlg is clear, each LateUpdate turns this object toward the
 * Player-tagged object. It then flattens and clamps the local rotation; ConTitanWeek sets endFlg
 * to stop it.
 */
using UnityEngine;

[System.Serializable]
public class ConTitanHead : MonoBehaviour
{
	private Transform playerPos;
	private Transform myPos;
	public bool traceFlg;
	public bool endFlg;
	private int traceDistance = 15;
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
// Zeroing the quaternion's x and z components keeps only its y and w parts.
Quaternion rot = transform.localRotation;
rot.z = 0;
transform.localRotation = rot;
rot = transform.localRotation;
rot.x = 0;
transform.localRotation = rot;
// The limits apply to the raw quaternion y component, not to an angle: above 0.3 becomes 0.3,
// below -0.2 becomes -0.2.
if (transform.localRotation.y > 0.3f)
{
rot = transform.localRotation;
rot.y = 0.3f;
transform.localRotation = rot;
}
else
{
if (transform.localRotation.y < -0.2f)
{
rot = transform.localRotation;
rot.y = -0.2f;
transform.localRotation = rot;
}
}
}
	
	public virtual void  Main ()
{
}
}
