/*
 * While the player stays in this trigger, each call has a 1 in 50 chance, if the parent giant is
 * neither dead nor attacking, to cross-fade it into "joudan" and then queue "wark2".
 */
using UnityEngine;

[System.Serializable]
public class ConTitanAEupr : MonoBehaviour
{
	private GameObject thisTitan;
	private ConTitan CTcash;
	public virtual void  Start ()
{
thisTitan = transform.parent.gameObject;
CTcash = (ConTitan)thisTitan.GetComponent(typeof(ConTitan));
}
	
	public virtual void  Update ()
{
}
	
	public virtual void  OnTriggerStay ( Collider c  )
{
if (c.tag == "Player")
{
if (Random.Range(0, 50) == 1  &&  !CTcash.deadFlg  &&  !CTcash.attackFlg)
{
thisTitan.animation.CrossFade("joudan");
thisTitan.animation.CrossFadeQueued("wark2");
}
}
}
	
	public virtual void  Main ()
{
}
}
