/*
 * Starts a titan's random foot attack: while a Player-tagged collider stays in this trigger and
 * the parent ConTitan is alive and not attacking, each physics step has a 1-in-50 chance to play
 * asimoto, then queue wark2.
 */
using System;
public class ConTitanAE : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject thisTitan;
    private ConTitan CTcash;
    public virtual void Start()
    {
        this.thisTitan = this.transform.parent.gameObject;
        this.CTcash = (ConTitan)this.thisTitan.GetComponent(typeof(ConTitan));
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerStay(UnityEngine.Collider c)
    {
        if (c.tag == "Player"
        && UnityEngine.Random.Range(0, 50) == 1
        && !this.CTcash.deadFlg
        && !this.CTcash.attackFlg)
        {
            this.thisTitan.animation.CrossFade("asimoto");
            this.thisTitan.animation.CrossFadeQueued("wark2");
        }
    }
}
