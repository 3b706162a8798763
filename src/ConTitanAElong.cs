/*
 * While the player stays in this trigger, each call has a 1 in 50 chance, if the parent giant is
 * neither dead nor attacking, to start "headSliding" and queue "wark2". A giant named "50(Clone)"
 * instead roars, but only from nowStage 24 on and with a further 1 in 15 chance.
 */
using UnityEngine;

[System.Serializable]
public class ConTitanAElong : MonoBehaviour
{
	private GameObject thisTitan;
	private ConTitan CTcash;
	private byte stageLv = 1;
	public virtual void  Start ()
{
thisTitan = transform.parent.gameObject;
CTcash = (ConTitan)thisTitan.GetComponent(typeof(ConTitan));
stageLv = (byte)PlayerPrefs.GetInt("nowStage", 1);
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
if (thisTitan.gameObject.name == "50(Clone)")
{
if (stageLv >= 24  &&  Random.Range(0, 15) == 1)
{
thisTitan.animation.CrossFade("roring");
}
}
else
{
thisTitan.animation.CrossFade("headSliding");
}
thisTitan.animation.CrossFadeQueued("wark2");
}
}
}
	
	public virtual void  Main ()
{
}
}
