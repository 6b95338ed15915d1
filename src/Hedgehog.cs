/*
 * Runs a patrolling ground enemy that stops and strikes with a timed hitbox when the player enters
 * its trigger. Update works out the ground flags, freeze and death, and starts an attack.
 * FixedUpdate moves it and plays the attack timeline. HedgehogBody sets Frozed, MaxFrozedTime and
 * Death from outside.
 */
using System;
using UnityEngine;

public class Hedgehog : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;

    bool GroundA;
    bool GroundB;

    bool Walk;
    bool Attack;
    [HideInInspector]
    public bool Death;

    GameObject Player;
    public GameObject Burst;
    /// <summary>
    /// Attack hitbox under Sprites. It is active only from 0.6 s up to 1.2 s of an attack, and
    /// switched off while frozen.
    /// </summary>
    private GameObject ColliderAttack;
    private bool PlayerPresence;

    public Transform FloorCheck;
    public Transform FloorCheck2;

    /// <summary>
    /// Attack clock. 0 means idle and 0.001 marks an attack as started. FixedUpdate advances it and
    /// resets it to 0 at 1.2 s, and thawing also clears it.
    /// </summary>
    float TimeAttack;

    int Direction;
    /// <summary>
    /// Walking speed in units per second, multiplied by Direction (+1 or -1).
    /// </summary>
    public int Velocity;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    // Use this for initialization
    void Start()
    {
        ColliderAttack = gameObject.transform.Find("Sprites/ColliderAttack").gameObject;
        ColliderAttack.SetActive(false);
        Player = GameObject.FindGameObjectWithTag("Player");
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        Direction = 1;
    }

    // Update is called once per frame
    void Update()
    {

        if (Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            ColliderAttack.SetActive(false);
            Anim.speed = 0;

            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;

            // In the last second of the freeze, a 0.05 unit shift per frame, left on even rounded
            // tenths and right on odd ones, makes a shake.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if ((Math.Round(FrozedTime, 1) * 10) % 2 == 0)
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
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Walk = true;
                TimeAttack = 0;
                Anim.speed = 1;

                Frozed = false;
            }

        }

        // Either layer between the body and the check point counts. FixedUpdate then turns right
        // on GroundA and left on GroundB, with GroundB winning when both hit.
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) ||
           Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;
        }
        else
        {
            GroundA = false;
        }

        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) ||
            Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }

        // The death guard relies on Walk, Attack or Frozed, which are cleared just below, so
        // effects play once.
        if (Death)
        {
            if (Walk || Attack || Frozed)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;

                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;

                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, transform.position, transform.rotation);

                GetComponent<LootSpawn>().Spawn();

                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);
                Frozed = false;
            }

            Walk = false;
            Attack = false;

            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);

            Body.velocity = new Vector2(0, 0);

            Destroy(gameObject, 0.25f);
        }

        if (PlayerPresence == false && Death == false && Frozed == false)
        {
            Walk = true;
        }

       
        // An attack starts only from idle, when TimeAttack is exactly 0; setting it to 0.001 stops
        // this branch from firing again mid-attack.
        if (PlayerPresence == true && TimeAttack == 0 && Death == false && Frozed == false)
         {
                Walk = false;
                Anim.SetInteger("Animation", 1);
                Attack = true;
                TimeAttack = 0.001f;
         }
         
    }



    /// <summary>
    /// The walking velocity is written before the ground flags change Direction, so a turn takes
    /// effect on the next physics step.
    /// </summary>
    void FixedUpdate()
    {
        if(Walk)
        {
            Anim.SetInteger("Animation", 1);
            Body.velocity = new Vector2((1 * Direction) * Velocity, Body.velocity.y);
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
        }

        // Attack timeline, advanced by the physics step: windup animation 2 below 0.5 s, strike
        // animation 3 from 0.5 s, hitbox on from 0.6 s, and the end at 1.2 s. With a 0.02 s step,
        // the hitbox switches on at about step 30.
        if(Attack)
        {
            TimeAttack += Time.deltaTime;

            Body.velocity = new Vector2(0, 0);

            if (TimeAttack < 0.5f)
            {
                Anim.SetInteger("Animation", 2);
            }

            if (TimeAttack >= 0.5f && TimeAttack < 1.2f)
            {
                Anim.SetInteger("Animation", 3);

                if(TimeAttack >= 0.6f)
                {
                    ColliderAttack.SetActive(true);
                }
            }

            if (TimeAttack >= 1.2f)
            {
                Anim.SetInteger("Animation", 0);
                TimeAttack = 0;
                ColliderAttack.SetActive(false);
                Attack = false;
                Walk = true;
                // Clearing presence means the next attack needs fresh trigger contact; if the
                // player is still inside, OnTriggerStay2D sets it again and Update starts another
                // attack.
                PlayerPresence = false;
            }
        }

       
    }


    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }
    }
}
