/*
 * Controls a charging enemy. It patrols at Velocity between ground/wall probes. When its trigger
 * reports the player, it winds up for 0.5 s and then charges at 8 units/s until 3 s have passed.
 * Update reads the probes, handles freezing and death, and picks Walk or Attack; FixedUpdate turns
 * at the probes and applies velocity. BoarBody writes Death, Frozed and MaxFrozedTime.
 */
using UnityEngine;

public class Boar : MonoBehaviour
{
    [HideInInspector]
    public int Life;
    [HideInInspector]
    private int Velocity;
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA, GroundB, Walk, Attack;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject Burst;
    private bool PlayerPresence;
    public Transform FloorCheck, FloorCheck2;
    private float TimeAttack;
    /// <summary>
    /// Public so a scene can preset it; Start treats 0 as 1.
    /// </summary>
    public int Direction;
    public bool Frozed;
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    // Start is called before the first frame update
    void Start()
    {
        // Default freeze length; BoarBody overwrites it from the player before freezing.
        MaxFrozedTime = 2;
        Velocity = 3;
        Life = 2;
        Player = GameObject.FindGameObjectWithTag("Player");
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        if (Direction == 0)
        {
            Direction = 1;
        }
        // Scale x is the negated Direction: Direction -1 gives scale 1, and Direction 1 gives
        // scale -1.
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(Direction*-1, 1);
    }

    void Update()
    {
        if (Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // Jitter in the final second: time rounded to tenths and times ten picks the side by
            // parity. With the default 2 s, 1.26 s gives 13, which is odd, so the boar steps
            // right.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (System.Math.Round(FrozedTime, 1) * 10 % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            // Walk is not set on thaw; the patrol check below sets it again once no player is
            // detected.
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        // Contact on FloorCheck turns the boar right in FixedUpdate, and contact on FloorCheck2
        // turns it left.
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
            // Walk, Attack or Frozed is true on the first dying frame and is cleared below, so the
            // burst, sound and loot run once.
            if (Walk == true || Attack == true || Frozed == true)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                GameObject.Instantiate(Burst, transform.position, transform.rotation);
                GameObject sonidoMuerte = new GameObject();
                sonidoMuerte.AddComponent<AudioSource>();
                sonidoMuerte.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                sonidoMuerte.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(sonidoMuerte, 2f);

                gameObject.GetComponent<LootSpawn>().Spawn();
                Frozed = false;
            }
            Walk = false;
            Attack = false;
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            // Repeated on every dying frame until the object is removed.
            Destroy(gameObject, 0.25f);
        }
        if (PlayerPresence == false && Death == false && Frozed == false)
        {
            Walk = true;
        }
        // TimeAttack 0.001 marks a charge in progress, so it is not restarted until FixedUpdate
        // resets it to 0.
        if (PlayerPresence == true && TimeAttack == 0 && Death == false && Frozed == false)
        {
            Walk = false;
            Anim.SetInteger("Attack", 0);
            Attack = true;
            TimeAttack = 0.001f;
        }
    }

    private void FixedUpdate()
    {
        // Turning applies even mid-charge, so a charge reverses at a probe hit; if both probes
        // hit, the left turn wins.
        if (GroundA == true)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;

        }
        if (GroundB == true)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);

        }
        if (Walk == true)
        {
            Body.velocity = new Vector2(Velocity * Direction, Body.velocity.y);  
            Anim.SetLayerWeight(1, 0);
        }
        
        if (Attack == true)
        {
            TimeAttack = TimeAttack + Time.deltaTime;
            Anim.SetLayerWeight(1, 1);
            // Wind-up: the boar stays fully still for the first 0.5 s, then charges in its current
            // Direction without turning toward the player.
            if (TimeAttack <= 0.5f)
            {
                Body.velocity = new Vector2(0, 0);
                Anim.SetInteger("Attack", 0);
            }
            else
            {
                Body.velocity = new Vector2(0, Body.velocity.y);
                Anim.SetInteger("Attack", 1);
                Anim.SetLayerWeight(1, 1);
                Body.velocity = new Vector2(8 * Direction, Body.velocity.y);
            }
            // Example: about 2.5 s of charge at 8 units/s covers roughly 20 units, reversing at
            // the probes.
            if (TimeAttack >= 3f)
            {
                Attack = false;
                Anim.SetInteger("Attack", 0);
                TimeAttack = 0;
                // The trigger must report PlayerPresence again before another charge.
                PlayerPresence = false;
            }       
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }
    }
}
