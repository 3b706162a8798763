/*
 * Sets up an offline stage from saved player preferences. Start reads the stage number, spawns the
 * player, camera controls and a level prefab chosen by stage band, then starts a coroutine that
 * spawns enemies. conLoopCount sets how many enemies appear, enemyBurn picks the prefab for the
 * stage, and detealBurn spawns a fixed first enemy and random later ones. Every method reads the
 * shared nowStage field, so Start must run first for stage-specific results.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BurnScript : MonoBehaviour
{
    public virtual void Start()
    {
        // An online stage skips all setup and leaves nowStage at 0. A value other than 0 or 1
        // reads the stage but spawns nothing.
        if (PlayerPrefs.GetInt("onlineStage", 0) == 1) return;
        this.nowStage = PlayerPrefs.GetInt("nowStage", 1);
        if (PlayerPrefs.GetInt("onlineStage", 0) == 0)
        {
            UnityEngine.Object.Instantiate(Resources.Load("chara/Player", typeof(GameObject)));
            UnityEngine.Object.Instantiate(Resources.Load("other/Camera Relative Controls", typeof(GameObject)));
            this.createStage();
            // The stage is created before the coroutine starts, and the coroutine's first spawn
            // runs inside this call, up to its first wait.
            this.StartCoroutine(this.enemyBurnStart());
        }
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Maps the stage to an enemy count: stage 1 gives 1, stage 2 gives 2, stages 3 to 7 give 3,
    /// and stage 8 and above give 4. The &gt;= 8 test comes before &gt;= 3, or high stages would
    /// stop at 3. Stages below 1 keep the default of 1.
    /// </summary>
    public virtual byte conLoopCount()
    {
        byte count = 1;
        if (this.nowStage == 1)
        {
            count = 1;
        }
        else if (this.nowStage == 2)
        {
            count = 2;
        }
        else if (this.nowStage >= 8)
        {
            count = 4;
        }
        else if (this.nowStage >= 3)
        {
            count = 3;
        }
        return count;
    }

    /// <summary>
    /// Spawns the prefab 10 units above the origin with no rotation, unlike the plain Instantiate
    /// calls, which keep the prefab's own placement.
    /// </summary>
    public virtual void myInstantiate(string m_str)
    {
        UnityEngine.Object.Instantiate(Resources.Load(m_str, typeof(GameObject)), new Vector3(0f, 10f, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Spawns conLoopCount enemies 0.1 seconds apart. tmpCount starts at 0, so only the first spawn
    /// takes the fixed prefab in detealBurn. For stage 8 that is four spawns over 0.3 seconds.
    /// </summary>
    public virtual IEnumerator enemyBurnStart()
    {
        byte i = this.conLoopCount();
        byte tmpCount = 0;
        while (i > 0)
        {
            this.enemyBurn(tmpCount);
            yield return new WaitForSeconds(0.1f);
            i--;
            tmpCount++;
        }
    }

    /// <summary>
    /// Exact stages 4, 8, 16, 24, 32, 40 and 48 are tested before the ranges. Stage 40, for
    /// example, gives enemy/lv2/45 rather than the enemy/45 of the &gt;= 33 band. Stage 20 falls to
    /// &gt;= 17, and stages 9 and 10 land in the &gt;= 5 band.
    /// </summary>
    public virtual void enemyBurn(byte m_cnt)
    {
        if (this.nowStage == 48)
        {
            this.detealBurn(m_cnt, "enemy/70");
        }
        else if (this.nowStage == 40)
        {
            this.detealBurn(m_cnt, "enemy/lv2/45");
        }
        else if (this.nowStage == 32)
        {
            this.detealBurn(m_cnt, "enemy/45");
        }
        else if (this.nowStage == 24)
        {
            this.detealBurn(m_cnt, "enemy/50");
        }
        else if (this.nowStage == 16)
        {
            this.detealBurn(m_cnt, "enemy/20");
        }
        else if (this.nowStage == 8)
        {
            this.detealBurn(m_cnt, "enemy/13");
        }
        else if (this.nowStage == 4)
        {
            this.detealBurn(m_cnt, "enemy/4");
        }
        else if (this.nowStage >= 33)
        {
            this.detealBurn(m_cnt, "enemy/45");
        }
        else if (this.nowStage >= 25)
        {
            this.detealBurn(m_cnt, "enemy/20");
        }
        else if (this.nowStage >= 17)
        {
            this.detealBurn(m_cnt, "enemy/20");
        }
        else if (this.nowStage >= 11)
        {
            this.detealBurn(m_cnt, "enemy/12");
        }
        else if (this.nowStage >= 5)
        {
            this.detealBurn(m_cnt, "enemy/6");
        }
        else if (this.nowStage >= 1)
        {
            // Stages 1 to 3 bypass detealBurn, so every spawn is enemy/3 at the raised position.
            // Stages below 1 spawn nothing.
            this.myInstantiate("enemy/3");
        }
    }

    /// <summary>
    /// With m_cnt 0 this spawns m_name at its prefab placement. Later calls ignore m_name and spawn
    /// a weighted random enemy for the stage band through myInstantiate. Bands are tested from the
    /// highest down, so the first match wins.
    /// </summary>
    public virtual void detealBurn(byte m_cnt, string m_name)
    {
        byte roll = 1;
        if (m_cnt == 0)
        {
            UnityEngine.Object.Instantiate(Resources.Load(m_name, typeof(GameObject)));
        }
        else if (this.nowStage >= 36)
        {
            // Random.Range with int bounds excludes the maximum, so roll is 1 to 30. For example,
            // 26 to 30 picks enemy/30, a 5 in 30 chance.
            roll = (byte)UnityEngine.Random.Range(1, 31);
            // Thresholds run downward, so each branch takes the rolls below the previous
            // threshold. For example, 20 to 25 give enemy/20, and 1 or 2 give enemy/lv4/45.
            if (roll >= 26)
            {
                this.myInstantiate("enemy/30");
            }
            else if (roll >= 20)
            {
                this.myInstantiate("enemy/20");
            }
            else if (roll >= 13)
            {
                this.myInstantiate("enemy/13");
            }
            else if (roll >= 9)
            {
                this.myInstantiate("enemy/lv2/45");
            }
            else if (roll >= 6)
            {
                this.myInstantiate("enemy/lv2/3");
            }
            else if (roll >= 3)
            {
                this.myInstantiate("enemy/lv3/45");
            }
            else
            {
                this.myInstantiate("enemy/lv4/45");
            }
        }
        else if (this.nowStage >= 25)
        {
            // Here roll is 1 to 20. For example, 15 to 20 give enemy/17, and 1 or 2 give
            // enemy/lv3/45.
            roll = (byte)UnityEngine.Random.Range(1, 21);
            if (roll >= 25)
            {
                this.myInstantiate("enemy/20");
            }
            else if (roll >= 15)
            {
                this.myInstantiate("enemy/17");
            }
            else if (roll >= 11)
            {
                this.myInstantiate("enemy/13");
            }
            else if (roll >= 7)
            {
                this.myInstantiate("enemy/9");
            }
            else if (roll >= 3)
            {
                this.myInstantiate("enemy/lv2/3");
            }
            else
            {
                this.myInstantiate("enemy/lv3/45");
            }
        }
        else if (this.nowStage >= 18)
        {
            roll = (byte)UnityEngine.Random.Range(1, 21);
            if (roll >= 18)
            {
                this.myInstantiate("enemy/20");
            }
            else if (roll >= 13)
            {
                this.myInstantiate("enemy/17");
            }
            else if (roll >= 8)
            {
                this.myInstantiate("enemy/13");
            }
            else if (roll >= 4)
            {
                this.myInstantiate("enemy/9");
            }
            else
            {
                this.myInstantiate("enemy/lv2/3");
            }
        }
        else if (this.nowStage >= 12)
        {
            // In this band only roll 1 gives enemy/20, while rolls 2 to 7 give enemy/lv2/3, a 6 in
            // 20 chance.
            roll = (byte)UnityEngine.Random.Range(1, 21);
            if (roll >= 17)
            {
                this.myInstantiate("enemy/13");
            }
            else if (roll >= 13)
            {
                this.myInstantiate("enemy/12");
            }
            else if (roll >= 8)
            {
                this.myInstantiate("enemy/9");
            }
            else if (roll >= 2)
            {
                this.myInstantiate("enemy/lv2/3");
            }
            else
            {
                this.myInstantiate("enemy/20");
            }
        }
        else if (this.nowStage >= 8)
        {
            // Rolls 1 to 10 split into five pairs, so each of the five enemies has a 2 in 10
            // chance.
            roll = (byte)UnityEngine.Random.Range(1, 11);
            if (roll >= 9)
            {
                this.myInstantiate("enemy/7");
            }
            else if (roll >= 7)
            {
                this.myInstantiate("enemy/lv2/3");
            }
            else if (roll >= 5)
            {
                this.myInstantiate("enemy/6");
            }
            else if (roll >= 3)
            {
                this.myInstantiate("enemy/5");
            }
            else
            {
                this.myInstantiate("enemy/4");
            }
        }
        else if (this.nowStage >= 5)
        {
            roll = (byte)UnityEngine.Random.Range(1, 11);
            // Roll 1 is tested first because the remaining tests run downward from 8. Rolls 8 to
            // 10 give enemy/5, 3 to 7 give enemy/4, and 2 gives enemy/3.
            if (roll == 1)
            {
                this.myInstantiate("enemy/6");
            }
            else if (roll >= 8)
            {
                this.myInstantiate("enemy/5");
            }
            else if (roll >= 3)
            {
                this.myInstantiate("enemy/4");
            }
            else
            {
                this.myInstantiate("enemy/3");
            }
        }
        else if (this.nowStage >= 1)
        {
            // Stage 4 reaches this branch after its first spawn, so its later enemies are always
            // enemy/3.
            this.myInstantiate("enemy/3");
        }
    }

    /// <summary>
    /// Stages come in bands of eight: 1 to 8 give Stage1, 9 to 16 give Stage2, and so on, up to 41
    /// and above for Stage6. Stages below 1 also get Stage1.
    /// </summary>
    public virtual void createStage()
    {
        if (this.nowStage >= 41)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage6", typeof(GameObject)));
        }
        else if (this.nowStage >= 33)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage5", typeof(GameObject)));
        }
        else if (this.nowStage >= 25)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage4", typeof(GameObject)));
        }
        else if (this.nowStage >= 17)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage3", typeof(GameObject)));
        }
        else if (this.nowStage >= 9)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage2", typeof(GameObject)));
        }
        else
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage1", typeof(GameObject)));
        }
    }

    /// <summary>
    /// Picks a stage prefab directly by the numbers 2 to 6. Any other value, including 0, 1 or
    /// above 6, gives Stage1.
    /// </summary>
    public virtual void createStageRandom(byte tmpRnd)
    {
        if (tmpRnd == 6)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage6", typeof(GameObject)));
        }
        else if (tmpRnd == 5)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage5", typeof(GameObject)));
        }
        else if (tmpRnd == 4)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage4", typeof(GameObject)));
        }
        else if (tmpRnd == 3)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage3", typeof(GameObject)));
        }
        else if (tmpRnd == 2)
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage2", typeof(GameObject)));
        }
        else
        {
            UnityEngine.Object.Instantiate(Resources.Load("stage/Stage1", typeof(GameObject)));
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Set only in Start from saved preferences, defaulting to stage 1 when none is stored.
    /// </summary>
    private int nowStage;
}
