/*
 * Runs a ground boss fight. After a one-second intro that pauses the player and starts battle
 * music, the boss rolls one of three attacks whenever it is idle on the ground, never repeating
 * the last one. Each attack is timed by TimeAttack over Update calls and returns it to 0 when
 * done, which triggers the next roll. Outside hits arrive through TimeDamage, and together with
 * the boss's own dodges they go through TackingDamage, which clears spawned objects and ends in a
 * jump to the other half of the arena. Death freezes the boss, opens the door and removes it after
 * one second.
 */
using UnityEngine;

public class GoatHead : MonoBehaviour
{
    /// <summary>
    /// Element 0 is the left bound and element 1 the right. They set the arena midpoint, the spike
    /// spawn margins and the x limits handed to each Colun.
    /// </summary>
    public Transform[] ScenaryLimits;
    /// <summary>
    /// Only compared on x, to decide which way rocks and columns are spawned and sent; they always
    /// go toward this point.
    /// </summary>
    public Transform Center;


    public GameObject[] OriginalColuns;
    public GameObject[] OriginalSpikeColuns;  
    public GameObject[] OriginalRockProjectiles;


    //Spikes
    float[] SpikeColunsIniP;
    bool SpikesClosed;
    bool SpikesInMovement;



    /// <summary>
    /// Only element 0 of each is used. Coluns must be sized in the inspector, while ColunsB is
    /// created with one slot in Start.
    /// </summary>
    public GameObject[] Coluns;   
    public GameObject[] ColunsB;

    public GameObject Projectile;

    /// <summary>
    /// Seconds into the current attack. A value of 0 means idle, which makes Update pick a new
    /// attack.
    /// </summary>
    public float TimeAttack;
    float MaxTimeUpColun;
    float MaxTimeProjectile;
    bool SpawnedProjectile;
    bool ColunReady;

    /// <summary>
    /// 2 is the rock projectile, 1 the spike columns and 0 the rolling columns; negative values run
    /// no attack.
    /// </summary>
    public int AttackID;
    private int LastAttackID;

    public GameObject P;

    /// <summary>
    /// Shared counter: rocks fired in the projectile attack, or repeat columns in the column
    /// attack. TackingDamage clears it.
    /// </summary>
    int NProjectile;
    public bool Death;
    public float TimeDeath;
    Animator Anim;

    /// <summary>
    /// Nonzero while a hit or dodge reaction plays out. Attacks are blocked until TackingDamage
    /// resets it.
    /// </summary>
    public float TimeDamage;

    /// <summary>
    /// Nonzero while the repositioning jump lasts, counting up from a tiny start value.
    /// </summary>
    public float TimeChangeP;

    public Transform FloorCheck;
    public bool GroundA;

    public LootSpawn LS;
    public MetalDoor MD;

    float TimeWait;

    //Sons
    public AudioSource ASource;
    public AudioClip[] HitSound;
    public AudioClip BattleMusic;

    // Start is called before the first frame update
    void Start()
    {
        ASource = GetComponent<AudioSource>();


        // Layer 1 carries the attack animations and layer 2 the jumping, falling and death ones.
        // The code turns them on through layer weights.
        Anim = transform.GetChild(0).GetComponent<Animator>();
        SpikeColunsIniP = new float[2];
        MaxTimeUpColun = 0.1f;  
        P = GameObject.FindGameObjectWithTag("Player");
        MaxTimeProjectile = 1;

        ColunsB = new GameObject[1];

        LS = GetComponent<LootSpawn>();

        BattleMusic = Resources.Load("Musics/Battle-of-the-Ancients") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
        // The boss counts as grounded if a Ground-layer collider lies between it and FloorCheck.
        // Most attack and landing logic waits on this.
        GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));

        // The first second is the intro. The player is held in Talking, and the music is switched
        // only on the very first frame, while TimeWait is exactly 0.
        if(TimeWait < 1)
        {
            if(TimeWait ==0)
            {
                P.GetComponent<Player>().Talking = true;

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().clip = BattleMusic;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();

            }

            TimeWait += Time.deltaTime;

            if(TimeWait >=1)
            {
                P.GetComponent<Player>().Talking = false;
            }
        }
        else
        {
            // This branch runs every frame until the boss is removed. The setup below happens
            // once, because TimeDeath is 0 only on the first death frame.
            if (Death)
            {
                LS.SpecialSpawn();
                MD.OpedDoor();
                

                if (TimeDeath == 0)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(HitSound[3]);

                    TackingDamage();
                    Anim.SetLayerWeight(2, 1);
                    Anim.Play("Death", 2, 0);
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                    AttackID = -10;
                }


                TimeDeath += Time.deltaTime;

                // After one second the camera is released from its fixed framing and the boss is
                // destroyed.
                if (TimeDeath >= 1)
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera = false;

                    Destroy(gameObject);
                }
            }

            // Outside hits set a tiny TimeDamage, so TackingDamage runs every frame until the
            // value reaches 0.1 and is reset.
            if (TimeDamage != 0 && !Death)
            {
                TackingDamage();
                AttackID = 0;
                TimeAttack = 0;
            }

            if (TimeChangeP != 0 && !Death)
            {
                if (TimeChangeP > 0.5f)
                {
                    GetComponent<BoxCollider2D>().enabled = true;
                }

                TimeChangeP += Time.deltaTime;
                // The jump ends only after at least 1 s and on the ground. The boss then turns to
                // the player, and TimeAttack 0 lets a new attack roll next frame.
                if (GroundA && TimeChangeP > 1)
                {
                    Anim.SetLayerWeight(2, 0);

                    if (transform.position.x > P.transform.position.x)
                    {
                        // Scale 1 when the player is to the left, -1 when to the right.
                        Anim.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        Anim.gameObject.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    TimeAttack = 0;
                    GetComponent<BoxCollider2D>().enabled = true;
                    TimeChangeP = 0;
                }


                // Any downward speed during the jump switches layer 2 to the falling animation.
                if (GetComponent<Rigidbody2D>().velocity.y < -0.1f)
                {
                    Anim.SetLayerWeight(2, 1);
                    Anim.Play("Falling", 2, 0);
                }

            }

            // Attacks run only while the boss is alive, not reacting to damage, grounded and not
            // jumping.
            if (P && !Death && TimeDamage == 0 && GroundA && TimeChangeP == 0)
            {
                if (TimeAttack == 0)
                {
                    AttackID = -2;

                    // Each third of the random range maps to one attack and is skipped if it was
                    // the last one. For example, 0.8 right after a projectile attack leaves
                    // AttackID at -2, so nothing runs and TimeAttack stays 0 to roll again next
                    // frame.
                    float RandomValue = Random.value;

                    if (RandomValue > 0.66f && LastAttackID != 2)
                    {
                        AttackID = 2;

                    }
                    if (RandomValue > 0.33f && RandomValue < 0.66f && LastAttackID != 1)
                    {
                        AttackID = 1;
                    }

                    if (RandomValue < 0.33f && LastAttackID != 0)
                    {
                        AttackID = 0;
                    }
                }

                //Cada ataque a partir daqui é executado por uns segundos e depois gera outro po random

                if (AttackID == 2)
                {
                    LastAttackID = 2;
                    AttackProjectile();
                }

                if (AttackID == 1 && GroundA)
                {
                    LastAttackID = 1;
                    AttackSpikeColuns();                    
                }

                if (AttackID == 0)
                {
                    LastAttackID = 0;
                    AttackColun();
                }
            }
            
            // A grounded boss has its velocity zeroed every frame.
            if(GroundA)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
        }
  
    }

    void AttackProjectile()
    {
        if (TimeAttack == 0)
        {

            // When the attack starts with the player within 7 units, the boss dodges half the
            // time. A TimeDamage of 0.1 makes TackingDamage jump away at once, with no hit sound.
            if (Vector2.Distance(transform.position, P.transform.position) < 7 && Random.value < 0.5f)
            {
                TimeDamage = 0.1f;
                TackingDamage();
                return;
            }
            else
                MaxTimeProjectile = 0.5f;

        }

        TimeAttack += Time.deltaTime;

        // Timeline with MaxTimeProjectile at 0.5: the rock appears at 0.5 s and launches at 1.25
        // s. About 0.5 s later TimeAttack returns to 0 and a new attack is rolled.
        if ((TimeAttack > MaxTimeProjectile && NProjectile < 1))
        {

            if (!SpawnedProjectile)
            {
                Anim.SetLayerWeight(1, 1);
                Anim.Play("UpingRocks", 1, 0);

                // The rock spawns 2 units toward Center and is mirrored when the boss is right of
                // Center.
                if (transform.position.x < Center.position.x)
                {
                    Projectile = Instantiate(OriginalRockProjectiles[Random.Range(0, OriginalRockProjectiles.Length)], new Vector3(transform.position.x + 2, transform.position.y, 0), transform.rotation);
                }
                else
                {
                    Projectile = Instantiate(OriginalRockProjectiles[Random.Range(0, OriginalRockProjectiles.Length)], new Vector3(transform.position.x - 2, transform.position.y, 0), transform.rotation);
                    Projectile.transform.localScale = new Vector3(-1, 1, 1);
                }

                SpawnedProjectile = true;

                Projectile.GetComponent<AcidBall>().NotSetVelocity = true;
            }


            if (TimeAttack > (MaxTimeProjectile + 0.75f))
            {
                

                NProjectile += 1;
                // A tiny nonzero value restarts the timer without counting as idle, so no new
                // attack is rolled yet.
                TimeAttack = 0.0001f;
                SpawnedProjectile = false;

                if (transform.position.x > Center.position.x)
                {
                    Projectile.GetComponent<Rigidbody2D>().velocity = new Vector2(-40, 0);
                }

                else
                {
                    Projectile.GetComponent<Rigidbody2D>().velocity = new Vector2(40, 0);
                }
                // A launched rock travels at 40 toward the far side and is removed after 2 s.
                Destroy(Projectile, 2);
                Anim.Play("Attack", 1, 0);
            }

        }
        else
        {
            if (NProjectile > 0 && TimeAttack > 0.5f)
            {
                Anim.SetLayerWeight(1, 0);
                TimeAttack = 0;
                NProjectile = 0;
            }
        }
    }

    /// <summary>
    /// If the player is within 7 units on any frame of this attack, the boss dodges instead, and
    /// TackingDamage destroys the current column.
    /// </summary>
    void AttackColun()
    {
        if (Vector2.Distance(transform.position, P.transform.position) < 7)
        {
            TimeDamage = 0.1f;
            TackingDamage();
        }
        else
        {
            if (TimeAttack == 0)
            {
                Coluns[0] = null;
                Anim.SetLayerWeight(1, 1);
                Anim.Play("UpingRocks", 1, 0);

                if (transform.position.x > Center.position.x)
                {
                    // Random.Range with ints excludes 3, so OriginalColuns needs at least three
                    // entries. The column appears 2 units toward Center and 2 units below the
                    // boss.
                    Coluns[0] = Instantiate(OriginalColuns[Random.Range(0, 3)], new Vector3(transform.position.x - 2, transform.position.y - 2, 0), transform.rotation);
                }
                else
                {
                    Coluns[0] = Instantiate(OriginalColuns[Random.Range(0, 3)], new Vector3(transform.position.x + 2, transform.position.y - 2, 0), transform.rotation);
                    Coluns[0].transform.localScale = new Vector3(-1, 1, 1);
                }

                // Limits must be set here, because Colun reads them every Update to destroy itself
                // outside the arena.
                Coluns[0].GetComponent<Colun>().Limits = new float[2];
                Coluns[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
                Coluns[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
            }


            TimeAttack += Time.deltaTime;

            // After 1 s the column is pushed at 20 toward Center. ColunReady limits this to once
            // per column.
            if (TimeAttack >= 1 && !ColunReady && Coluns[0])
            {
                if (transform.position.x > Center.position.x)
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(-20f);
                }

                else
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(20f);
                }

                ColunReady = true;
                Anim.SetLayerWeight(1, 0);
            }


            // At 1.6 s the next column is spawned at once by recursing with TimeAttack at 0. The
            // first column plus three repeats makes four columns, and the attack resets after the
            // fourth one launches.
            if (TimeAttack >= 1.6f && NProjectile < 3)
            {
                TimeAttack = 0;
                NProjectile += 1;
                ColunReady = false;
                Anim.SetLayerWeight(1, 0);
                Coluns[0] = null;
                AttackColun();
            }

            if (NProjectile >= 3 && TimeAttack >= 1)
            {
                TimeAttack = 0;
                NProjectile = 0;
                ColunReady = false;
                Anim.SetLayerWeight(1, 0);

               // Dropping the reference leaves the moving column to its own Limits and collision
               // checks.
               Coluns[0] =null;
                
            }
        }
    }

    /// <summary>
    /// Builds spike columns 12 units to either side of the player and drives them inward. Near an
    /// arena edge, only the column on the open side is made.
    /// </summary>
    void AttackSpikeColuns()
    {
        if (SpikesClosed)
        {
            TimeAttack = 0;


            if (Coluns[0])
            {
                Coluns[0].GetComponent<Colun>().DestroyIt();
            }

            if (ColunsB[0])
            {
                ColunsB[0].GetComponent<Colun>().DestroyIt();
            }

            ColunReady = false;
            SpikesClosed = false;
            SpikesInMovement = false;
        }
        else
        {
            if (TimeAttack == 0)
            {
                Coluns[0] = null;
                ColunsB[0] = null;
                Anim.SetLayerWeight(1, 1);
                Anim.Play("UpingRocks", 1, 0);


                if (P.transform.position.x > ScenaryLimits[0].position.x + 12 && P.transform.position.x < ScenaryLimits[1].position.x - 12)
                {
                    // When the left column uses prefab 0, the right one picks from 1 and 2, so
                    // prefab 0 never appears twice.
                    int ID = Random.Range(0, 3);
                    Coluns[0] = Instantiate(OriginalSpikeColuns[ID], new Vector3(P.transform.position.x - 12, transform.position.y - 2, 0), transform.rotation);

                    if (ID == 0)
                    {
                        ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x + 12, transform.position.y - 2, 0), transform.rotation);
                    }
                    else
                    {
                        ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(0, 3)], new Vector3(P.transform.position.x + 12, transform.position.y - 2, 0), transform.rotation);
                    }

                    ColunsB[0].gameObject.transform.localScale = new Vector3(-1, 1, 1);

                }


                if (P.transform.position.x < ScenaryLimits[0].position.x + 12)
                {
                    ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x + 12, transform.position.y - 2, 0), transform.rotation);
                    ColunsB[0].gameObject.transform.localScale = new Vector3(-1, 1, 1);

                    Coluns[0] = null;

                }

                if (P.transform.position.x > ScenaryLimits[1].position.x - 12)
                {
                    ColunsB[0] = null;
                    Coluns[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x - 12, transform.position.y - 2, 0), transform.rotation);
                }

                if (Coluns[0])
                {
                    SpikeColunsIniP[0] = Coluns[0].transform.position.x;

                    Coluns[0].GetComponent<Colun>().Limits = new float[2];
                    Coluns[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
                    Coluns[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
                }

                if (ColunsB[0])
                {
                    SpikeColunsIniP[1] = ColunsB[0].transform.position.x;

                    ColunsB[0].GetComponent<Colun>().Limits = new float[2];
                    ColunsB[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
                    ColunsB[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
                }
            }


            TimeAttack += Time.deltaTime;

            // After 0.5 s on the ground, a lone column moves at 15 and covers its 12 units in 0.8
            // s. A pair moves at 7.5 each and closes the 24-unit gap in 1.6 s.
            if (TimeAttack > 0.5f && !SpikesInMovement && GroundA)
            {
                if (Coluns[0] && !ColunsB[0])
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(15f);
                }

                if (!Coluns[0] && ColunsB[0])
                {
                    ColunsB[0].GetComponent<Colun>().SetVelocity(-15f);
                }

                if (Coluns[0] && ColunsB[0])
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(7.5f);
                    ColunsB[0].GetComponent<Colun>().SetVelocity(-7.5f);
                }

                SpikesInMovement = true;

            }

            // At 1.5 s the references are dropped and the attack ends. The columns keep moving and
            // clear themselves through Colun's own checks.
            if (TimeAttack > 1.5f)
            {
                Coluns[0] = null;
                ColunsB[0] = null;
                TimeAttack = 0;
                SpikesInMovement = false;
            }
        }

    }

    void UpColun()
    {
        if (Coluns[0].transform.position.y < -99.21f)
        {
            Coluns[0].transform.position = new Vector3(Coluns[0].transform.position.x, Coluns[0].transform.position.y + 75 * Time.deltaTime, 0);
        }

        if (Coluns[0].transform.position.y > -99.21f && !ColunReady)
        {
            Coluns[0].transform.position = new Vector3(Coluns[0].transform.position.x, -99.21f, 0);
            ColunReady = true;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("Attack", 1, 0);
        }
    }
    /// <summary>
    /// A hit sound plays only when this is entered with TimeDamage at 0. Outside hits and dodges
    /// pass a nonzero value and skip it.
    /// </summary>
    void TackingDamage()
    {
        if (TimeDamage == 0)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(HitSound[Random.Range(0, 3)]);
        }


        // At 60 fps, a hit starting at 0.00001 stays red for about six frames. ChangePosition then
        // jumps at roughly 0.1 s and the tint clears.
        TimeDamage += Time.deltaTime;
        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }

        if (TimeDamage >= 0.1f)
        {

            ChangePosition();

            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }


        // Every call destroys live columns and the rock and clears the attack state, so any attack
        // in progress is abandoned.
        if (Coluns[0])
        {
            Coluns[0].GetComponent<Colun>().DestroyIt();
        }

        if(ColunsB[0])
        {
            ColunsB[0].GetComponent<Colun>().DestroyIt();
        }
        

        Coluns[0] = null;
        ColunsB[0] = null;
        
        TimeAttack = 0;
        AttackID = -1;

        ColunReady = false;
        SpikesClosed = false;

        NProjectile = 0;
        SpawnedProjectile = false;

        if(Projectile)
        {
            Destroy(Projectile);
        }
    }

    /// <summary>
    /// Jumps only from the ground, toward the far half of the arena. With bounds at 0 and 40 the
    /// midpoint is 20, so a boss at x 30 is pushed left. The collider stays off until Update
    /// re-enables it after 0.5 s.
    /// </summary>
    void ChangePosition()
    {
        if (GroundA)
        {
            TimeChangeP = 0.0001f;

            if (transform.position.x > ScenaryLimits[0].position.x + (ScenaryLimits[1].position.x - ScenaryLimits[0].position.x) / 2 )
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().AddForce(new Vector2(-1800, 2300));               
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().AddForce(new Vector2(1800, 2300));
            }

            Anim.SetLayerWeight(2, 1);
            Anim.Play("Jumping", 2, 0);
        }
    }
}
