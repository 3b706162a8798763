/*
 * Drives a two-part grappling wire for the player. A coroutine loop runs every 0.01 s, keeping
 * wire A, wire B and the player root positioned relative to one another. It fires wire B at the
 * root's "target" child once hassya is set, pulls the player toward wire B while the wire button
 * is held after a hit, and reels wire B back on jump. OnCollisionEnter records the hit, and
 * wireBkaisyuu clears the flags to end a cycle. init must run before the loop, since the loop
 * reads the objects it caches, and on an online stage a copy this client does not own only keeps
 * wire A on its root.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class RittaiKidou:MonoBehaviour
{
    GameObject wireA;
    GameObject wireB;
    GameObject player;
    Transform playerPos;
    Transform wireAPos, wireBPos;
    GameObject target;
    /// <summary>
    /// Set by OnCollisionEnter when a fired wire B hits something other than ground or the named
    /// walls, and cleared by wireBkaisyuu.
    /// </summary>
    bool syoutotu = false;
    ConChara2 CC2chash;
    /// <summary>
    /// Passed doubled, so wire B is collected once it is within 4 units of the player.
    /// </summary>
    int kaisyuuEria = 2;
    /// <summary>
    /// Reel-in speed in units per second, scaled by Time.deltaTime in wireReturn.
    /// </summary>
    int wireBspeed=30;
    /// <summary>
    /// fixStatus overwrites this from the stored wire level.
    /// </summary>
    public int wireBForth=2000;
    public bool hassya = false;
    bool wireBshotFlg = false;
    bool wireBreturnFlg=false;
    bool wireActionAFlg = false;
    FollowTransform followTransformChash;
    public bool wireActionFlg=false;
    public float playerPosCon=0.7f;
    bool hitTitanFlg = false;
    Transform tmpTitanPos;
    /// <summary>
    /// Spring joint length that wireBkaisyuu restores after a pull shortens it to 1.
    /// </summary>
    int maxLength;
    /// <summary>
    /// Speed threshold: above it wire A leads and the player follows, at or below it wire A is
    /// snapped back to the player.
    /// </summary>
    int mag=2;

    public AudioSource se_rittai;
    public AudioSource se_return;
    /// <summary>
    /// Stays true offline, so the full local logic runs.
    /// </summary>
    bool thisMine = true;
    public IEnumerator Start()
    {
        if (PlayerPrefs.GetInt("onlineStage", 0) == 1)
            thisMine = GetComponent<PhotonView>().isMine;

        settingAudio();

        if (thisMine)
        {
            init();
            while (true)
            {
                // Unless the player is held, who follows whom depends on whether a shot is out and
                // whether a pull is active; with no shot out, wire B moves together with wire A.
                if (!CC2chash.holdMeflg)
                {
                    if (!hassya)
                    {
                        if (wireA.rigidbody.velocity.magnitude > mag)
                        {
                            // Chained assignment: the player and wire B both take wire A's
                            // position.
                            wireBPos.position = playerPos.position = wireAPos.position;
                        }
                        else
                            wireAPos.position = wireBPos.position = playerPos.position;
                    }
                    else if (!wireActionFlg)
                    {
                        if (wireA.rigidbody.velocity.magnitude > mag)
                        {
                            playerPos.position = wireAPos.position;
                        }
                        else
                            wireAPos.position = playerPos.position;
                    }
                    else
                        playerPos.position = wireAPos.position;
                }
                else
                    wireAPos.position = wireBPos.position = playerPos.position;

                //ワイヤーがはっしゅされたら
                if (hassya && !wireBshotFlg)
                {
                    // wireBshot sets wireBshotFlg, so a shot fires once per cycle until
                    // wireBkaisyuu clears it.
                    playSe(se_rittai.clip);
                    wireBshot();
                }

                // A pull needs a registered hit and the wire button, and repeats on every pass
                // while both hold.
                if (CC2chash.btWire && syoutotu)
                {
                    wireActionFlg = true;
                    playSe(se_return.clip);
                    if (!wireActionAFlg)
                    {
                        wireActionAFlg = true;
                        
                    // Setting the spring length to 1 makes the joint draw wire A in tightly.
                    wireA.GetComponent<SpringJoint>().maxDistance=1f;
                      // Clears the x, y and z quaternion components in turn, each step reading
                      // back the previous result.
                      Quaternion rotX = wireAPos.localRotation;
                      rotX.x = 0;
                      wireAPos.localRotation = rotX;
                      Quaternion rotY = wireAPos.localRotation;
                      rotY.y = 0;
                      wireAPos.localRotation = rotY;
                      Quaternion rotZ = wireAPos.localRotation;
                      rotZ.z = 0;
                      wireAPos.localRotation = rotZ;

                      // Turns wire A to face wire B before the upward push.
                      wireDirectionCon (wireAPos, wireB);
                      wireA.rigidbody.isKinematic = false;

                      wireA.rigidbody.AddRelativeForce (new Vector3 (0, 500, 0));
                      // The camera follows wire A while the player is being pulled.
                      changeFollowTarget (wireAPos);

                      // This wait comes on top of the one at the end of the loop.
                      yield return new WaitForSeconds (0.01f);
                    }
                    else
                    {
                        // Later passes of the same pull use a smaller push of 300 after a short
                        // wait.
                        wireA.rigidbody.isKinematic = false;
                     wireA.GetComponent<SpringJoint>().maxDistance=1f;
                      yield return new WaitForSeconds (0.01f);
                      wireA.rigidbody.AddRelativeForce (new Vector3 (0, 300, 0));
                      changeFollowTarget (wireAPos);
                    }
                }
                // Wire B moves with the body it hit until reeling starts.
                if (hitTitanFlg && !wireBreturnFlg)
                    wireBPos.position = tmpTitanPos.position;
                    

                // Jumping while a shot is out starts reeling, which continues until wireBkaisyuu
                // clears the flag.
                if (CC2chash.btJump && hassya)
                    wireBreturnFlg = true;
                //ワイヤーBを収集
                if (wireBreturnFlg)
                    wireReturn();

                // After a hit, reaching wire B also ends the cycle without reeling.
                if (syoutotu)
                    if (isWireBkaisyuu (kaisyuuEria * 2))
                        wireBkaisyuu ();

                playerEria();

                // Once wire A slows down it is frozen and the camera goes back to the player.
                if (wireA.rigidbody.velocity.magnitude <= mag)
                {
                	wireA.rigidbody.isKinematic = true;
                    changeFollowTarget(playerPos);
                }
               
                yield return new WaitForSeconds(0.01f);
            }
        }
        else
        {
            GameObject root = transform.root.gameObject;
            wireA = transform.parent.FindChild("WireA").gameObject;
            // Detaches WireB on copies this client does not own.
            transform.parent.FindChild("WireB").parent = null;

            player = root;
            
            playerPos = player.transform;
            wireAPos = wireA.transform;

            while (true)
            {
                if(wireAPos!=null)
                    wireAPos.position = playerPos.position;
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    public void Update(){
    }

    public void LateUpdate(){
    }

    public void OnCollisionEnter (Collision col)
    {
        // Contact is ignored unless a shot is out and the object is neither Ground nor one of the
        // four WallInCube walls.
        if (col.gameObject.name != "Ground" && !WallName (col.gameObject.name)&&hassya) 
        {
            // Freezes wire B where it struck.
            wireB.rigidbody.isKinematic = true;
            syoutotu = true; 

            // A body tagged TitanBody or on layer 12 is remembered so the loop can carry wire B
            // along with it.
            if (col.gameObject.tag == "TitanBody" || col.gameObject.layer == 12) 
            {
                hitTitanFlg = true;
                tmpTitanPos = col.gameObject.transform;
            }
        }
    }

    public virtual void init()
    {
        GameObject root = transform.root.gameObject;
        wireA = transform.parent.FindChild("WireA").gameObject;
        wireB = transform.parent.FindChild("WireB").gameObject;
        target = root.transform.FindChild("target").gameObject;

        player = root;
        // The loop reads holdMeflg, btWire and btJump from this component.
        CC2chash = (ConChara2)(player.GetComponent("ConChara2"));
        followTransformChash = (FollowTransform)GameObject.Find("CameraPivot").GetComponent("FollowTransform");
        playerPos = player.transform;
        wireAPos = wireA.transform;
        wireBPos = wireB.transform;

        // Gives the player and camera controls a reference back to this component.
        CC2chash.rittaiKidouChash = this;
        ((CameraRelativeControl)root.GetComponent(typeof(CameraRelativeControl))).rittaiKidouChash = this;

        // Unparents both wires so physics moves them apart from the player.
        wireAPos.parent = null;
        wireBPos.parent = null;
        // Must follow the lookups, since fixStatus reads wire A's spring joint.
        fixStatus();
    }

    /// <summary>
    /// 方向を対象に向ける
    /// </summary>
    /// <param name="m_obj">方向を変えるオブジェクト</param>
    /// <param name="m_target">目標座標</param>
    public virtual void wireDirectionCon (Transform m_obj, GameObject m_target)
    {
        // After LookAt, clearing the x and z quaternion components keeps only a turn about the
        // vertical axis.
        m_obj.LookAt (m_target.transform);
        Quaternion rotX = m_obj.rotation;
        rotX.x = 0;
        m_obj.rotation = rotX;
        Quaternion rotZ = m_obj.rotation;
        rotZ.z = 0;
        m_obj.rotation = rotZ;
    }

    /// <summary>
    /// ワイヤーBを放つ
    /// </summary>
    public virtual void wireBshot()
    {
        wireBshotFlg = true;
        wireDirectionCon(wireBPos, target);
        wireB.rigidbody.isKinematic = false;
        // Pushes 200 up and wireBForth forward along wire B's own axes.
        wireB.rigidbody.AddRelativeForce(new Vector3(0, 200, wireBForth));
    }


    /// <summary>
    /// プレイヤーとの距離が範囲内かどうか
    /// </summary>
    /// <returns><c>true</c>, if wire B kaisyuu was ised, <c>false</c> otherwise.</returns>
    public virtual bool isWireBkaisyuu(int m_eria)
    {
        // True when the distance is at most m_eria: with 4 passed, a distance of 3.9 returns true.
        return (Vector3.Distance(wireBPos.position, playerPos.position) > m_eria) ? false : true;
    }

    /// <summary>
    /// ワイヤーBを回収する
    /// </summary>
    public virtual void wireBkaisyuu()
    {
        wireB.rigidbody.isKinematic = true;
        syoutotu = false;
        hassya = false;
        wireBshotFlg = false;
        wireB.collider.isTrigger = false;
        wireBreturnFlg = false;
        wireActionFlg=false;
		// Restores the full spring length after a pull.
		wireA.GetComponent<SpringJoint>().maxDistance=maxLength;
		// A still-moving wire A is left for the main loop to freeze once it slows.
		if (wireA.rigidbody.velocity.magnitude <= mag)
             
                wireA.rigidbody.isKinematic = true;


        wireActionAFlg = false;
        // Clears the player's input flags so a held button does not start a new pull or reel at
        // once.
        CC2chash.btJump=false;
        CC2chash.btWire=false;
        hitTitanFlg = false;
    }

    /// <summary>
    /// ワイヤーを戻す
    /// </summary>
    public virtual void wireReturn()
    {
        // As a trigger the returning wire passes through objects instead of colliding.
        wireB.collider.isTrigger = true;
        wireB.rigidbody.isKinematic = true;
        wireBPos.LookAt (player.transform);
        // Facing the player and then turning 180 degrees means subtracting forward moves wire B
        // toward the player: at speed 30 and a delta time of 0.02 it moves 0.6 units.
        wireBPos.Rotate (new Vector3 (0, 180, 0));
        wireBPos.position -= wireBPos.forward * wireBspeed * Time.deltaTime;

        if (isWireBkaisyuu(kaisyuuEria*2))
        {
            wireBkaisyuu();
            wireActionAFlg = false;
        }
    }

    /// <summary>
    /// ワイヤーは一定時間で戻る（保留中）
    /// </summary>
    public virtual IEnumerator wireTimeLimit(int m_limit)
    {
        // After m_limit seconds the flag makes the next loop pass start reeling.
        yield return new WaitForSeconds(m_limit);
        wireBreturnFlg = true;
    }



    /// <summary>
    /// 視点を対象に向け変えします
    /// </summary>
    /// <param name="m_trs">対象の座標</param>
    public virtual void changeFollowTarget(Transform m_trs)
    {
        followTransformChash.targetTransform = m_trs;
    }


    /// <summary>
    /// 壁にぶつかったかどうかを判定します
    /// </summary>
    public virtual bool WallName(string m_name)
    {
        // Only these four exact names count as walls.
        return (m_name == "WallInCubeB" || m_name == "WallInCubeF" || m_name == "WallInCubeR" || m_name == "WallInCubeL") ? true : false;
    }

    /// <summary>
    /// プレイヤーの行動に制限をつける
    /// </summary>
    public virtual void playerEria()
    {
        // Clamps y to at least -1.5, z to -103 through 300 and x to -200 through 200; a y of -2
        // becomes -1.5.
        if (playerPos.position.y < -1.5f)
        {
            Vector3 posY = playerPos.position;
            posY.y = -1.5f;
            playerPos.position = posY;
        }

        if (playerPos.position.z < -103)
        {
            Vector3 posZ = playerPos.position;
            posZ.z = -103;
            playerPos.position = posZ;
        }
        else
        if (playerPos.position.z > 300)
        {
            Vector3 posZ = playerPos.position;
            posZ.z = 300;
            playerPos.position = posZ;
        }

        if (playerPos.position.x < -200)
        {
            Vector3 posX = playerPos.position;
            posX.x = -200;
            playerPos.position = posX;
        }
        else
        if (playerPos.position.x > 200)
        {
            Vector3 posX = playerPos.position;
            posX.x = 200;
            playerPos.position = posX;
        }
    }

    public virtual void fixStatus()
    {
                //現在のレベル+指定した数
                maxLength = 30 + ((PlayerPrefs.GetInt ("lvWire", 1) - 1) * 3);

                // Level 5 gives 2000 + 4 × 100 = 2400.
                wireBForth = 2000 + ((PlayerPrefs.GetInt ("lvWire", 1) - 1) * 100);

			wireA.GetComponent<SpringJoint>().maxDistance=maxLength;
    }

    //AudioSample
    public virtual void settingAudio(){
        
        // Adds an AudioSource if none exists, so the audio settings below have a source to work
        // on.
        if(GetComponent<AudioSource>()==null)
            gameObject.AddComponent<AudioSource>();
        audio.maxDistance=200;
        audio.playOnAwake=false;
    }
    
    public virtual void playSe(AudioClip m_clp){
        // A new sound is skipped while one is playing, so the return sound requested on every pull
        // pass does not stack.
        if(!audio.isPlaying){
            audio.clip=m_clp;
            audio.PlayOneShot(audio.clip);
        }
    }
}
