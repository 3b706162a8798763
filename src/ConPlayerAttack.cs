/// <summary>
/// Makes a player's attack trigger volume. At start it registers itself with the ConChara2 on its
/// root as the left or right attack area, switches itself off, sizes its BoxCollider by attack
/// level and prepares an AudioSource that plays the slash clip. While active, touching a TitanBody
/// collider finds the owning ConTitan and slows its walking, turning and animations. Touching a
/// different Player object takes 5 life from that player.
/// </summary>
public class ConPlayerAttack : UnityEngine.MonoBehaviour
{
    private ConTitan CTcash;
    public UnityEngine.AudioSource se_zangeki1;
    private int atlLv = 1;
    private UnityEngine.GameObject mineObj;
    public virtual void Start()
    {
        ConChara2 cccash = (ConChara2)this.transform.root.GetComponent(typeof(ConChara2));
        // Only the exact name AttackEriaL counts as left; any other name is stored as the right
        // attack area.
        if (this.name == "AttackEriaL") cccash.AEleft = this.gameObject;
        else cccash.AEright = this.gameObject;
        // Stays inactive after registering, so it hits nothing until something sets it active
        // again through the stored reference.
        this.gameObject.active = false;
        // Kept so that the Player branch of OnTriggerEnter skips this character's own root.
        this.mineObj = this.transform.root.gameObject;
        this.atlLv = UnityEngine.PlayerPrefs.GetInt("lvAtk", 1);
        this.atlLv = 3;
        // Larger levels get a larger trigger box: above 2 gives 0.5 × 0.4 × 1.2, exactly 2 gives
        // 0.4 × 0.3 × 1.1, and lower gives 0.3 × 0.2 × 1.
        if (this.atlLv > 2)
        {
            this.colChange(0.5f, 0.4f, 1.2f);
        }
        else
        {
            if (this.atlLv > 1)
            {
                this.colChange(0.4f, 0.3f, 1.1f);
            }
            else
            {
                this.colChange(0.3f, 0.2f, 1);
            }
        }
        this.settingAudio();
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider c)
    {
        if (c.tag == "TitanBody")
        {
            // The isPlaying check stops overlapping hits from stacking the same slash sound.
            if (!this.audio.isPlaying) this.audio.PlayOneShot(this.audio.clip);
            // The trigger usually belongs to a child bone, so the ConTitan has to be found higher
            // up the hierarchy.
            this.serachConTitan(c.gameObject);
            // Each hit slows the titan by one step, and each stat has a floor: speed stops at 1,
            // rotSpeed stops once it is 0.02 or below, and animeSpeed stops once it is 0.3 or
            // below.
            if (this.CTcash.speed > 1)
            {
                this.CTcash.speed = this.CTcash.speed - 1;
            }
            if (!(this.CTcash.rotSpeed <= 0.02f))
            {
                this.CTcash.rotSpeed = this.CTcash.rotSpeed - 0.02f;
            }
            if (!(this.CTcash.animeSpeed <= 0.3f))
            {
                this.CTcash.animeSpeed = this.CTcash.animeSpeed - 0.1f;
                // Pushes the lowered animeSpeed into the attack clips.
                this.CTcash.conAnimeSpeed();
            }
        }
        else
        {
            if (c.tag == "Player" && c.gameObject != this.mineObj)
            {
                if (!this.audio.isPlaying) this.audio.PlayOneShot(this.audio.clip);
                ((ConChara2)c.gameObject.GetComponent(typeof(ConChara2))).life = ((ConChara2)c.gameObject.GetComponent(typeof(ConChara2))).life - 5;
            }
        }
    }
    public virtual void serachConTitan(UnityEngine.GameObject m_obj)
    {
        UnityEngine.GameObject titan = m_obj;
        // Climbs parent by parent from the hit object until it reaches one that carries ConTitan.
        while (titan.GetComponent(typeof(ConTitan)) == null)
        {
            titan = titan.transform.parent.gameObject;
        }
        this.CTcash = (ConTitan)titan.GetComponent(typeof(ConTitan));
    }
    public virtual void colChange(float m_x, float m_y, float m_z)
    {
        // Size is a struct copy, so each axis is read, changed and written back to the collider.
        UnityEngine.Vector3 size = ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        size.x = m_x;
        ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size = size;
        size = ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        size.y = m_y;
        ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size = size;
        size = ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        size.z = m_z;
        ((UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider))).size = size;
    }
    public virtual void settingAudio()
    {
        // Adds an AudioSource only when none exists, then sets up whichever one is present.
        if (!this.GetComponent(typeof(UnityEngine.AudioSource)))
        {
            this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
        }
        this.audio.maxDistance = 200f;
        this.audio.playOnAwake = false;
        this.audio.clip = this.se_zangeki1.clip;
    }
}
