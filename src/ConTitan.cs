/*
 * Runs one titan enemy as a coroutine. Awake counts it into the player's ConChara2.titanList.
 * Start places it at a random OutPoint, sets its speed and turn rate from the stage, then loops
 * about every 0.01 s until its ConTitanWeek child reports hitWeekFlg. Each pass turns toward the
 * player while the player is inside its trigger, runs timed attack windows in which the BodyAE
 * hitbox is enabled, pauses while ConTitanHold holds the player, and otherwise walks forward
 * inside clamped arena bounds. After the loop it falls, updates the shared counters and score,
 * fades its body out and destroys itself.
 */
using System;
public class ConTitan : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform playerPos;
    private UnityEngine.Transform myTrans;
    /// <summary>
    /// Weak-point child; its hitWeekFlg is the only condition that ends the life loop in Start.
    /// </summary>
    private ConTitanWeek CTWcash;
    /// <summary>
    /// Grab child; its cathPlayerFlg starts the eating pause, and titanDeadFlg is set on it when
    /// this titan dies.
    /// </summary>
    private ConTitanHold CTHoCash;
    /// <summary>
    /// The player's ConChara2, which holds the shared titanList, titanZanki and point counters.
    /// </summary>
    private ConChara2 CC2cash;
    /// <summary>
    /// Set and cleared by OnTriggerStay/OnTriggerExit; turning toward the player only happens while
    /// it is true.
    /// </summary>
    private bool taracePlayerFlg;
    public bool deadFlg;
    /// <summary>
    /// Rewritten on every loop pass from isAttack; ConTitanAE reads it so it does not start a new
    /// attack over a running one.
    /// </summary>
    public bool attackFlg;
    /// <summary>
    /// Forward walking speed in units per second, set by stageLv and lowered by player hits.
    /// </summary>
    public int speed;
    /// <summary>
    /// Slerp fraction used on each pass of DerectionCon; for example, 0.1 turns the titan 10% of
    /// the remaining angle toward the player.
    /// </summary>
    public float rotSpeed;
    public float animeSpeed = 1;
    private TitanBodyAE bodyAE;
    private int lv = 1;
    public bool hissatu;
    /// <summary>
    /// While true, Update lunges the titan forward during the hissatu attack.
    /// </summary>
    private bool traceflg;
    public virtual void Awake()
    {
        // Uses the first object tagged Player, so every titan shares that player's ConChara2.
        this.CC2cash = (ConChara2)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent("ConChara2");
        this.CC2cash.titanList = this.CC2cash.titanList + 1;
    }
    public virtual System.Collections.IEnumerator Start()
    {
        // init must come before fixPosition, because fixPosition moves myTrans and the loop reads
        // CTWcash, CTHoCash and bodyAE.
        this.animation.CrossFade("wark2");
        this.init();
        this.fixPosition();
        this.conAnime();
        this.stageLv();
        while (!this.CTWcash.hitWeekFlg)
        {
            if (this.taracePlayerFlg) this.DerectionCon();
            if (this.isAttack()) this.attackFlg = true;
            else this.attackFlg = false;
            // Roring timing, for a 3 s clip: the body turns kinematic, the hitbox comes on after 1
            // s, stays on for 1.5 s, then a further 1.5 s passes before the next pass.
            if ((this.gameObject.name == "50(Clone)")
            && this.animation.IsPlaying("roring"))
            {
                this.rigidbody.isKinematic = true;
                yield return new UnityEngine.WaitForSeconds(this.animation["roring"].length / 3);
                this.bodyAE.enabled = true;
                yield return new UnityEngine.WaitForSeconds(this.animation["roring"].length / 2);
                this.bodyAE.enabled = false;
                this.rigidbody.isKinematic = false;
                yield return new UnityEngine.WaitForSeconds(this.animation["roring"].length / 2);
            }
            if (this.animation.IsPlaying("headSliding"))
            {
                // Random.Range with integers excludes the maximum, so it returns 0 to 3 and the
                // special attack fires on one headSliding pass in four.
                if ((this.gameObject.name == "70(Clone)")
                && this.hissatu
                && (UnityEngine.Random.Range(0, 4) == 1))
                {
                    this.animation.CrossFade("hissatu");
                    // During the hissatu clip, traceflg lunges the titan in Update from one
                    // quarter to two quarters of its length; the hitbox then opens for a fifth of
                    // the headSliding length.
                    yield return new UnityEngine.WaitForSeconds(this.animation["hissatu"].length / 4);
                    this.traceflg = true;
                    yield return new UnityEngine.WaitForSeconds(this.animation["hissatu"].length / 4);
                    this.bodyAE.enabled = true;
                    yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 5);
                    this.bodyAE.enabled = false;
                    this.traceflg = false;
                    yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 2);
                    this.animation.CrossFade("wark2");
                }
                else
                {
                    // The 45 titan enables its hitbox at once and keeps it on for 1/3 + 1/2 of the
                    // clip; for a 3 s clip that is 2.5 s.
                    if (this.gameObject.name == "45(Clone)")
                    {
                        this.bodyAE.enabled = true;
                        yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 3);
                        this.bodyAE.enabled = true;
                        yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 2);
                        this.bodyAE.enabled = false;
                    }
                    else
                    {
                        // Other titans wait a third of the clip, then hit for a fifth; for a 3 s
                        // clip that is 1 s idle, 0.6 s active and 1.5 s recovery.
                        yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 3);
                        this.bodyAE.enabled = true;
                        yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 5);
                        this.bodyAE.enabled = false;
                        yield return new UnityEngine.WaitForSeconds(this.animation["headSliding"].length / 2);
                    }
                }
            }
            // While the player is held, the titan stops moving for 1.5 s, cross-fades over 1 s
            // into the eating clip (uepaku for the 50 titan, maepaku for the others), holds it for
            // 3 s, then walks again.
            if (this.CTHoCash.cathPlayerFlg)
            {
                this.rigidbody.isKinematic = true;
                yield return new UnityEngine.WaitForSeconds(1.5f);
                if (this.gameObject.name != "50(Clone)") this.animation.CrossFade("maepaku", 1f);
                else this.animation.CrossFade("uepaku", 1f);
                yield return new UnityEngine.WaitForSeconds(3f);
                this.animation.CrossFade("wark2");
                this.rigidbody.isKinematic = false;
            }
            else if (!this.isAttack()) this.myTrans.Translate(new UnityEngine.Vector3(0f, 0f, this.speed * UnityEngine.Time.deltaTime));
            // Clamping every pass keeps walking, lunges and physics pushes inside the arena.
            this.eriaFix();
            yield return new UnityEngine.WaitForSeconds(0.01f);
        }
        // deadFlg stops ConTitanAE from starting new foot attacks.
        this.deadFlg = true;
        this.CTHoCash.titanDeadFlg = true;
        // Removing all constraints and adding drag lets the body topple and settle under physics.
        this.myTrans.rigidbody.drag = 1f;
        this.myTrans.rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
        // The down clip is set to play once, so the body stays in its final fallen pose.
        this.animation["down"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation.CrossFade("down", 1f);
        this.checkZanki();
        this.titanListCon();
        yield return new UnityEngine.WaitForSeconds(2f);
        this.myTrans.rigidbody.isKinematic = false;
        // Points go to the player two seconds after death; the amount is chosen by prefab name in
        // addPoint.
        this.CC2cash.point = this.CC2cash.point + this.addPoint();
        UnityEngine.SkinnedMeshRenderer bodyRenderer = (UnityEngine.SkinnedMeshRenderer)this.myTrans.GetComponentInChildren(typeof(UnityEngine.SkinnedMeshRenderer));
        // A transparent shader is required for the alpha changes below to show.
        bodyRenderer.material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
        while (bodyRenderer.material.color.a > 0.1f)
        {
            UnityEngine.Color c = bodyRenderer.material.color;
            // Each 0.1 s step removes 0.5 × deltaTime of alpha; at 60 fps that is about 0.008 per
            // step, so going from 1 down to 0.1 takes roughly eleven seconds.
            c.a = bodyRenderer.material.color.a - 0.5f * UnityEngine.Time.deltaTime;
            bodyRenderer.material.color = c;
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void Update()
    {
        // Lunges at 25 units per second, on every frame that hissatu has traceflg set.
        if (this.traceflg) this.myTrans.Translate(new UnityEngine.Vector3(0f, 0f, 25 * UnityEngine.Time.deltaTime));
    }
    public virtual void init()
    {
        this.playerPos = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform;
        this.myTrans = this.transform;
        this.CTWcash = (ConTitanWeek)this.myTrans.GetComponentInChildren(typeof(ConTitanWeek));
        this.CTHoCash = (ConTitanHold)this.myTrans.GetComponentInChildren(typeof(ConTitanHold));
        // The hitbox is found at the fixed bone path Armature/Root/Body_upr1/BodyAE and stays
        // disabled outside attack windows.
        this.bodyAE = (TitanBodyAE)this.transform.FindChild("Armature").transform.FindChild("Root").transform.FindChild("Body_upr1").transform.FindChild("BodyAE").gameObject.GetComponent(typeof(TitanBodyAE));
        this.bodyAE.enabled = false;
    }
    public virtual void DerectionCon()
    {
        this.myTrans.rotation = UnityEngine.Quaternion.Slerp(this.myTrans.rotation, UnityEngine.Quaternion.LookRotation(this.playerPos.position - this.myTrans.position), this.rotSpeed);
        UnityEngine.Quaternion rot = this.myTrans.rotation;
        // A rotation purely about the vertical axis has zero x and z components, so zeroing them
        // keeps the titan upright and lets it only yaw.
        rot.z = 0;
        this.myTrans.rotation = rot;
        rot = this.myTrans.rotation;
        rot.x = 0;
        this.myTrans.rotation = rot;
    }
    public virtual void OnTriggerStay(UnityEngine.Collider c)
    {
        if (c.tag == "Player") this.taracePlayerFlg = true;
    }
    public virtual void OnTriggerExit(UnityEngine.Collider c)
    {
        if (c.tag == "Player") this.taracePlayerFlg = false;
    }
    public virtual void conAnime()
    {
        // One-shot attack clips end by themselves, which lets isAttack become false and walking
        // resume; only the 50 and 70 prefabs set up their extra clips.
        this.animation["asimoto"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["maepaku"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["humituke"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["tyuudan"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["joudan"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["headSliding"].wrapMode = UnityEngine.WrapMode.Once;
        if (this.gameObject.name == "50(Clone)")
        {
            this.animation["uepaku"].wrapMode = UnityEngine.WrapMode.Once;
            this.animation["roring"].wrapMode = UnityEngine.WrapMode.Once;
        }
        else
        {
            if (this.gameObject.name == "70(Clone)")
            {
                this.animation["hissatu"].wrapMode = UnityEngine.WrapMode.Once;
            }
        }
    }
    /// <summary>
    /// Scales the attack clip speeds; headSliding is never scaled, the 45 titan skips humituke, and
    /// the 70 titan skips joudan.
    /// </summary>
    public virtual void conAnimeSpeed()
    {
        this.animation["maepaku"].speed = this.animeSpeed;
        this.animation["asimoto"].speed = this.animeSpeed;
        this.animation["tyuudan"].speed = this.animeSpeed;
        if (this.gameObject.name != "45(Clone)")
        {
            this.animation["humituke"].speed = this.animeSpeed;
        }
        if (this.gameObject.name != "70(Clone)")
        {
            this.animation["joudan"].speed = this.animeSpeed;
        }
        if (this.gameObject.name == "50(Clone)")
        {
            this.animation["uepaku"].speed = this.animeSpeed;
        }
    }
    public virtual bool isAttack()
    {
        bool attacking;
        if (this.animation.IsPlaying("asimoto")
        || this.animation.IsPlaying("maepaku")
        || this.animation.IsPlaying("humituke")
        || this.animation.IsPlaying("tyuudan")
        || this.animation.IsPlaying("joudan")
        || this.animation.IsPlaying("headSliding")) attacking = true;
        else
        {
            if (this.gameObject.name == "50(Clone)"
            && (this.animation.IsPlaying("uepaku") || this.animation.IsPlaying("roring"))) attacking = true;
            else attacking = false;
        }
        return attacking;
    }
    public virtual void titanListCon()
    {
        this.CC2cash.titanList = this.CC2cash.titanList - 1;
        // Floors the count at 0, even if more titans die than were counted.
        if (this.CC2cash.titanList <= 0) this.CC2cash.titanList = 0;
    }
    public virtual void eriaFix()
    {
        // Keeps the position inside z −95 to 295 and x −195 to 195; for example, z = 300 becomes
        // 295 and x = −200 becomes −195.
        if (!(this.myTrans.position.z >= -95))
        {
            UnityEngine.Vector3 pos = this.myTrans.position;
            pos.z = -95;
            this.myTrans.position = pos;
        }
        else
        {
            if (!(this.myTrans.position.z <= 295))
            {
                UnityEngine.Vector3 pos = this.myTrans.position;
                pos.z = 295;
                this.myTrans.position = pos;
            }
        }
        if (!(this.myTrans.position.x >= -195))
        {
            UnityEngine.Vector3 pos = this.myTrans.position;
            pos.x = -195;
            this.myTrans.position = pos;
        }
        else
        {
            if (!(this.myTrans.position.x <= 195))
            {
                UnityEngine.Vector3 pos = this.myTrans.position;
                pos.x = 195;
                this.myTrans.position = pos;
            }
        }
    }
    public virtual void statusSetting(int m_sp, float m_rot)
    {
        // The integer range excludes m_sp while the float range includes m_rot, so
        // statusSetting(4, 0.1f) gives a speed of 1 to 3 and a rotSpeed of 0.01 to 0.1.
        this.speed = UnityEngine.Random.Range(1, m_sp);
        this.rotSpeed = UnityEngine.Random.Range(0.01f, m_rot);
    }
    public virtual void stageLv()
    {
        // This local lv hides the field and comes from the saved nowStage value, which defaults to
        // 1.
        int lv = UnityEngine.PlayerPrefs.GetInt("nowStage", 1);
        // Tiers are checked from the highest down; for example, stage 12 gives speed 1 to 10 and
        // rotSpeed 0.01 to 0.3, while stage 40 or above gives speed 20 to 40. A stage below 1
        // keeps the Inspector values.
        if (lv >= 40)
        {
            this.speed = UnityEngine.Random.Range(20, 41);
            this.rotSpeed = UnityEngine.Random.Range(0.6f, 1f);
        }
        else
        {
            if (lv >= 30)
            {
                this.speed = UnityEngine.Random.Range(10, 31);
                this.rotSpeed = UnityEngine.Random.Range(0.5f, 1f);
            }
            else
            {
                if (lv >= 21)
                {
                    this.statusSetting(18, 0.5f);
                }
                else
                {
                    if (lv >= 16)
                    {
                        this.statusSetting(15, 0.4f);
                    }
                    else
                    {
                        if (lv >= 11)
                        {
                            this.statusSetting(11, 0.3f);
                        }
                        else
                        {
                            if (lv >= 5)
                            {
                                this.statusSetting(8, 0.2f);
                            }
                            else
                            {
                                if (lv >= 3)
                                {
                                    this.statusSetting(6, 0.15f);
                                }
                                else
                                {
                                    if (lv >= 1)
                                    {
                                        this.statusSetting(4, 0.1f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The 45 titan ignores its stage tier and always rolls speed 20 to 50 with rotSpeed 0.7 to
        // 1.
        if (this.gameObject.name == "45(Clone)")
        {
            this.speed = UnityEngine.Random.Range(20, 51);
            this.rotSpeed = UnityEngine.Random.Range(0.7f, 1f);
        }
    }
    public virtual int addPoint()
    {
        // Each listed prefab scores its own number, so "17(Clone)" gives 17; any other name, such
        // as "8(Clone)", scores 1.
        int p = 1;
        if (this.gameObject.name == "3(Clone)") p = 3;
        else
        {
            if (this.gameObject.name == "4(Clone)") p = 4;
            else
            {
                if (this.gameObject.name == "5(Clone)") p = 5;
                else
                {
                    if (this.gameObject.name == "6(Clone)") p = 6;
                    else
                    {
                        if (this.gameObject.name == "7(Clone)") p = 7;
                        else
                        {
                            if (this.gameObject.name == "9(Clone)") p = 9;
                            else
                            {
                                if (this.gameObject.name == "12(Clone)") p = 12;
                                else
                                {
                                    if (this.gameObject.name == "13(Clone)") p = 13;
                                    else
                                    {
                                        if (this.gameObject.name == "17(Clone)") p = 17;
                                        else
                                        {
                                            if (this.gameObject.name == "20(Clone)") p = 20;
                                            else
                                            {
                                                if (this.gameObject.name == "25(Clone)") p = 25;
                                                else
                                                {
                                                    if (this.gameObject.name == "30(Clone)") p = 30;
                                                    else
                                                    {
                                                        if (this.gameObject.name == "45(Clone)") p = 45;
                                                        else
                                                        {
                                                            if (this.gameObject.name == "50(Clone)") p = 50;
                                                            else
                                                            {
                                                                if (this.gameObject.name == "70(Clone)") p = 70;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return p;
    }
    public virtual void fixPosition()
    {
        UnityEngine.GameObject[] pointList = UnityEngine.GameObject.FindGameObjectsWithTag("OutPoint");
        // The integer Range excludes Length, so every OutPoint can be picked.
        this.myTrans.position = pointList[UnityEngine.Random.Range(0, pointList.Length)].transform.position;
    }
    public virtual void checkZanki()
    {
        // The ≥ 1 guard keeps this byte counter from wrapping below zero.
        if (this.CC2cash.titanZanki >= 1)
        {
            this.CC2cash.titanZanki = (byte)(this.CC2cash.titanZanki - 1);
            ((BurnScript)UnityEngine.GameObject.Find("BurnObj").GetComponent(typeof(BurnScript))).detealBurn(1, "enemy/lv2/3");
        }
    }
}
