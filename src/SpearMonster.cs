/*
 * Runs a patrolling lancer that walks like the lizard enemy and turns on floor-check linecasts. It
 * only reacts to the player after more than two seconds of walking, tracked in TimeWalk.
 * OnTriggerStay2D sets PlayerPresence, and Update turns that into Attack while also managing
 * freeze and death. FixedUpdate moves the body and plays a backstep-then-lunge swing timed by
 * TimeAttack. Death, Frozed and MaxFrozedTime are public and written by other components. On death
 * the effects and loot run once and the object is destroyed 0.25 s later.
 */
using UnityEngine;

public class SpearMonster : MonoBehaviour
{

    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;

    private bool GroundA;
    private bool GroundB;
    /// <summary>
    /// Seconds walked since the last attack or thaw; presence and attacks both need more than 2.
    /// </summary>
    private float TimeWalk;

    [HideInInspector]
    public bool Walk;

    private bool Attack;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    private bool PlayerPresence;

    public Transform FloorCheck;
    public Transform FloorCheck2;

    private float TimeAttack;
    private int Direction;
    public int InitialDirection;

    public bool Frozed;
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    void Start()
    {

        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);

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
    void Update()
    {

        if (Frozed)
        {
            // Resetting TimeWalk here means the monster must walk two more seconds after thawing
            // before it can attack.
            TimeWalk = 0;
            ColliderAttack.SetActive(false);

            Anim.transform.GetChild(0).gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1f, 1f);
            Walk = false;
            Attack = false;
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
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }

            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
                Anim.transform.GetChild(0).gameObject.tag = "EnemyAttack";

                // A Stoped monster stays standing after a thaw.
                Walk = !Stoped;
                Anim.speed = 1;
                TimeWalk = 0;
                TimeAttack = 0;

                Frozed = false;
            }

        }

        // A hit on the FloorCheck line turns it right and a hit on the FloorCheck2 line turns it
        // left; see FixedUpdate.
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;
        }
        else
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
            // Walk (set by BodySpearMonster), Attack or Frozed being set marks the first death
            // frame; clearing them makes the death effects and loot run once.
            if (Walk || Attack || Frozed)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, this.transform.position , this.transform.rotation);
                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);

                gameObject.GetComponent<LootSpawn>().Spawn();
                Walk = false;
                Attack = false;
                Frozed = false;
            }
            Anim.SetLayerWeight(1, 0);

            Body.velocity = new Vector2(0, 0);
            Destroy(this.gameObject, 0.25f);
        }


        if (!PlayerPresence && !Death && !Stoped && !Frozed)
        {
            Walk = true;
        }

        // Starting an attack leaves TimeAttack at zero. Instead, FixedUpdate clears TimeWalk on
        // the first attack step, which blocks this condition until the monster has walked 2 s
        // again.
        if (PlayerPresence && TimeAttack == 0 && !Death && TimeWalk > 2 && !Frozed)
        {
            Walk = false;           
            Attack = true;
        }



    }

    private void FixedUpdate()
    {
        if (Walk)
        {
            TimeWalk += Time.deltaTime;
            if (GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }

            // If both checks hit in the same step, GroundB is applied last and wins.
            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetLayerWeight(1, 0);
        }

        if (Attack)
        {
            TimeWalk = 0;
            // The Attack trigger is raised only on the first step, because TimeAttack is advanced
            // further down after all the checks.
            if (TimeAttack == 0) { 
                Anim.SetInteger("Attack", 1);
            }
            Body.velocity = new Vector2(0, Body.velocity.y);

            Anim.SetLayerWeight(1, 1);

            // Between 0.05 and 0.6 s the trigger is lowered and the monster faces the player. Up
            // to 0.15 s, with neither check hitting, it steps back at 10 units per second against
            // Direction.
            if (TimeAttack < 0.6f && TimeAttack > 0.05f)
            {
                Anim.SetInteger("Attack", 0);
                if (TimeAttack < 0.15f && !GroundB && !GroundA)
                {
                    Body.velocity = new Vector2(-10 * Direction, Body.velocity.y);
                } else
                {
                    Body.velocity = new Vector2(0, Body.velocity.y);
                }
                

                if (Player.transform.position.x >= gameObject.transform.position.x)
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
                else
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
            }

            // From 0.75 s it lunges at 15 units per second only if the check on the side it faces
            // is clear: GroundA when facing left, GroundB when facing right. The hit collider
            // stays live until 1.0 s.
            if (TimeAttack >= 0.75f)
            {
                if ((!GroundA && Direction == -1) || (!GroundB && Direction == 1))
                {
                    Body.velocity = new Vector2(15 * Direction, Body.velocity.y);
                }

                ColliderAttack.SetActive(true);
            }

            if (TimeAttack >= 1f)
            {
                ColliderAttack.SetActive(false);
            }

            // Because the advance comes after the checks, each step tests the time from before its
            // own delta; the first step sees 0.
            TimeAttack += Time.deltaTime;

           // At 1.3 s the swing ends, walking resumes and PlayerPresence clears. TimeWalk is
           // already zero, so the next swing waits for another 2 s of walking.
           if (TimeAttack >= 1.3f)
            {
                Anim.SetLayerWeight(1, 0);
                Body.velocity = new Vector2(0, Body.velocity.y);
                Attack = false;
                TimeAttack = 0.0f;
                PlayerPresence = false;
                Walk = true;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Presence only registers after more than 2 s of walking, so a monster that has just
        // attacked or thawed ignores the player.
        if (other.gameObject.tag == "Player" && TimeWalk > 2)
        {
            PlayerPresence = true;
        }
    }
}
