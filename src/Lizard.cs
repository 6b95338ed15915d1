/*
 * Runs a patrolling melee enemy that walks at constant speed, turns when a linecast to either
 * floor check hits Ground or EnemyWall, and swings when the player is inside its trigger.
 * OnTriggerStay2D sets PlayerPresence, and Update turns that into Attack while also managing
 * freeze and death. FixedUpdate moves the body and runs the swing timeline held in TimeAttack.
 * LizardBody holds the life count and writes Death, Walk, Frozed and MaxFrozedTime from outside.
 * On death the effects and loot play once and the object is destroyed 0.25 s later.
 */
using UnityEngine;

public class Lizard : MonoBehaviour {

    public int Lv;

    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;

    private bool GroundA;
    private bool GroundB;

    [HideInInspector]
    public bool Walk;

    private bool Attack;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject ColliderAttack;
    public BoxCollider2D ColliderBody;
    public GameObject Burst;
    private bool PlayerPresence;

    /// <summary>
    /// Linecasts from the body to these two points set GroundA and GroundB, which FixedUpdate uses
    /// to turn around.
    /// </summary>
    public Transform FloorCheck;
    public Transform FloorCheck2;

    private float TimeAttack;
    private int Direction;
    public int InitialDirection;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    [HideInInspector]
    public bool Frozed;
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    void Start () {

        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);

        // InitialDirection 0 starts it moving right, with Direction 1 and a child x scale of -1;
        // any other value starts it left. Stoped then forces left facing either way.
        if (InitialDirection == 0)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        else
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }

        if (Stoped)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }

    // Update is called once per frame
    void Update () {

        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;
        } else
        {
            GroundA = false;
        }

        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }

        if (Death)
        {
            // Walk or Attack being true marks the first death frame. LizardBody sets Walk when
            // Life first reaches zero, and clearing both here keeps the effects and loot to one
            // run.
            if (Walk || Attack)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, this.transform.position, this.transform.rotation);      
                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);

                gameObject.GetComponent<LootSpawn>().Spawn();
                Walk = false;
                Attack = false;

            }
            Anim.SetLayerWeight(1, 0);

            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(this.gameObject, 0.25f);          
        }       

        // A Stoped lizard never sets Walk here, so it stands still and only swings.
        if (!PlayerPresence && !Death && !Stoped && !Frozed)
        {
            Walk = true;
        }

        // TimeAttack at zero means no swing is in progress; seeding it with 0.001 stops this block
        // from firing again until the swing resets it.
        if (PlayerPresence && TimeAttack == 0 && !Death && !Frozed)
        {
            Walk = false;
            Anim.SetInteger("Attack", 0);
            Attack = true;
            TimeAttack = 0.001f;
        }

        // The freeze block runs after the walk and attack checks, so each frame it overrides any
        // Walk or Attack they just set.
        if (Frozed)
        {
            ColliderBody.gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1f, 1f);

            Walk = false;
            Attack = false;
            ColliderAttack.SetActive(false);

            Anim.speed = 0;
            Body.velocity = new Vector2(0,0); 
            FrozedTime += Time.deltaTime;

            // In the last second it jitters: FrozedTime in tenths, times ten, steps 0.05 left when
            // even and right when odd.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (((System.Math.Round(FrozedTime, 1) * 10) % 2) == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f , transform.position.y, transform.position.z);
                }
            }
            
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
                ColliderBody.gameObject.tag = "EnemyAttack";
                // With TimeAttack back at zero, a swing can start on the next frame if
                // PlayerPresence is still set.
                TimeAttack = 0;

                Anim.speed = 1;
                Frozed = false; 
            }

        }
    }

    private void FixedUpdate()
    {
        // If both checks hit in the same step, GroundB is applied last and the lizard heads left,
        // at 3 units per second along Direction.
        if (Walk)
        {            
            if (GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
             
            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetInteger("Walk", 1);
            Anim.SetLayerWeight(1, 0);
        }

        if (Attack)
        {
            TimeAttack += Time.deltaTime;
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetInteger("Attack", 1);
            Anim.SetLayerWeight(1, 1);

            // The lizard turns toward the player only in the first 0.05 s of a swing; after that
            // the facing is fixed.
            if (TimeAttack < 0.05f)
            {
                if (Player.transform.position.x >= gameObject.transform.position.x)
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                } else
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
            }

            // The hit collider is live from 0.7 to 0.9 s. At 1.3 s the swing ends and
            // PlayerPresence clears, so another swing needs a new trigger stay callback.
            if (TimeAttack >= 0.7f)
            {
                ColliderAttack.SetActive(true);
            }

            if (TimeAttack >= 0.9f)
            {
                ColliderAttack.SetActive(false);
            }

            if (TimeAttack >= 1.3f)
            {
                Attack = false;
                Anim.SetInteger("Attack", 0);
                TimeAttack = 0.0f;
                PlayerPresence = false;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Presence is set on every stay; Update decides whether a swing may start.
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }
    }
}
