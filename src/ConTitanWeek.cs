/*
 * Reacts to triggers tagged AttackEria while the ancestor ConTitan object is not playing maepaku.
 * A hit either counts up, for an object named 70(Clone), or marks this spot hit once. A marked hit
 * stops the sibling ConTitanHead tracking, plays sounds and spawns blood.
 */
using UnityEngine;

[System.Serializable]
public class ConTitanWeek : MonoBehaviour
{
	public bool hitWeekFlg;
	private ConTitanHead CTHcash;
	private Transform myTrans;
	private GameObject thisTitan;
	public AudioSource se_zangeki2;
	public AudioSource se_tDown;
	private int hit;
	public virtual void  Start ()
{
myTrans = transform;
serachThisTitan();
settingAudio();
}
	
	public virtual void  Update ()
{
}
	
	public virtual void  OnTriggerEnter ( Collider c  )
{
if (c.tag == "AttackEria")
{
if (!thisTitan.animation.IsPlaying("maepaku") &&  !hitWeekFlg)
{
// An object named 70(Clone) takes two hits here: the first only plays a sound, the second also
// sets hissatu, and the third reaches the else branch.
if (thisTitan.name == "70(Clone)" &&  hit < 2)
					{
						if (hit > 0)
						{
							((ConTitan)thisTitan.GetComponent(typeof(ConTitan))).hissatu = true;
						}
						hit++;
						playSe(se_zangeki2.clip);
					}
				else
					{
						hitWeekFlg = true;
						traceEnd();
if (!se_zangeki2.isPlaying)
{
playSe(se_zangeki2.clip);
playSe(se_tDown.clip);
}
						// The copy ends with identity rotation turned 180 degrees about y, under
						// this object's parent.
						GameObject blood = Instantiate(Resources.Load("blood2", typeof(GameObject)), transform.position, Quaternion.identity)  as  GameObject;
						Quaternion rot = blood.transform.localRotation;
						rot.x = 0;
						blood.transform.localRotation = rot;
						rot = blood.transform.localRotation;
						rot.y = 0;
						blood.transform.localRotation = rot;
						rot = blood.transform.localRotation;
						rot.z = 0;
						blood.transform.localRotation = rot;
						blood.transform.Rotate(new Vector3(0, 180, 0));
						blood.transform.parent = transform.parent;
					}
}
}
}
	
	public virtual void  traceEnd ()
{
CTHcash = (ConTitanHead)myTrans.parent.GetComponentInChildren(typeof(ConTitanHead));
CTHcash.endFlg = true;
}
	
	public virtual void  serachThisTitan ()
{
thisTitan = gameObject;
while (thisTitan.GetComponent(typeof(ConTitan))==null)
{
thisTitan = thisTitan.transform.parent.gameObject;
}
}
	
	public virtual void  settingAudio ()
{
if (GetComponent(typeof(AudioSource))==null)
{
gameObject.AddComponent(typeof(AudioSource));
}
audio.maxDistance = 500;
audio.playOnAwake = false;
audio.rolloffMode = AudioRolloffMode.Linear;
}
	
	public virtual void  playSe ( AudioClip m_clp  )
{
audio.clip = m_clp;
audio.PlayOneShot(audio.clip);
}
	
	public virtual void  Main ()
{
}
}
