/*
 * Runs a ground enemy that patrols, stops to cast a magic ball at the player, freezes when hit by
 * ice, and dies. Update works out the ground flags, freeze and death state, and when to start or
 * continue an attack. FixedUpdate applies the walking velocity and facing. EvilMageBody sets
 * Frozed, MaxFrozedTime and Death from outside. PlayerPresence is set by this object's trigger and
 * cleared after each cast, so each cycle needs a fresh contact.
 */
using System;
using UnityEngine;

public class EvilMage : MonoBehaviour
{
    /// <summary>
    /// When set, Start faces the mage left regardless of InitialDirection, and neither Update nor
    /// the thaw ever turns Walk on, so the mage never patrols and only attacks.
    /// </summary>
    public bool Stoped;

    public Animator Anim;
    public Rigidbody2D Body;

    /// <summary>
    /// Set each frame from line casts toward FloorCheck and FloorCheck2. FixedUpdate turns right
    /// when GroundA hits and left when GroundB hits; if both hit, GroundB wins because it is
    /// checked second.
    /// </summary>
    bool GroundA;
    bool GroundB;

    [HideInInspector]
	public bool Walk;
    bool Attack;
    [HideInInspector]
    public bool Death;

    GameObject Player;
    public GameObject Burst;
    public GameObject MagicBall;

    private bool PlayerPresence;

    public Transform FloorCheck;
    public Transform FloorCheck2;
    public Transform ShooterPoint;

    /// <summary>
    /// Attack clock. 0 means no attack is running; any value from 0.001 up means PrepareToAttack is
    /// running a cycle. It is reset to 0 after 3 s, or on thaw.
    /// </summary>
    float TimeAttack;

    /// <summary>
    /// Either +1 or -1. It is used directly as horizontal speed while walking, and the sprite
    /// child's x scale is kept at the opposite sign.
    /// </summary>
    int Direction;
    public int InitialDirection;

    /// <summary>
    /// Limits each attack cycle to one cast. Disparate sets it, and the 3 s reset in
    /// PrepareToAttack clears it.
    /// </summary>
    bool Dispared;

    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    public AudioClip CastSpell;


    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");

        // InitialDirection 0 starts the mage moving right (Direction 1, sprite x scale -1); any
        // other value starts it moving left.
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
        if(Frozed)
        {
            Anim.transform.GetChild(0).gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            Anim.speed = 0;

            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;

            // In the last second of the freeze, the body is pushed 0.05 units per frame: left
            // while the freeze time rounded to tenths is even (for example 2.2 gives 22), right
            // while it is odd (2.1 gives 21). This makes a visible shake before thawing.
            if(FrozedTime > MaxFrozedTime -1)
            {
                if((Math.Round(FrozedTime, 1) * 10) % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x -0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }

            // Thawing restores colour, the attack tag and walking (unless Stoped), and clears
            // TimeAttack so an attack restarts from the beginning.
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.GetChild(0).gameObject.tag = "EnemyAttack";
                Walk = !Stoped;
                TimeAttack = 0;
                Anim.speed = 1;

                Frozed = false;
            }

        }

        // Two casts, one per layer, are ORed, so either Ground or EnemyWall between the body and
        // the check point counts as a hit.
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

        // Death runs on several frames until the delayed destroy fires; the one-time effects are
        // guarded by Walk, Attack or Frozed, which this block clears.
        if (Death)
        {
            if (Walk || Attack || Frozed)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;

                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, transform.position, transform.rotation);

                // The death sound plays from a new, separate object that is destroyed after 2 s,
                // so it keeps sounding after the mage itself is removed 0.25 s later.
                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);

                GetComponent<LootSpawn>().Spawn();

                Walk = false;
                Attack = false;
                Frozed = false;
            }

            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Anim", 0);

            Body.velocity = new Vector2(0, 0);

            Destroy(gameObject, 0.25f);
        }

        // Walking is the default whenever no player has been detected and the mage is not dead,
        // Stoped or frozen.
        if (PlayerPresence == false && Death == false && Stoped == false && Frozed == false)
        {
            Walk = true;
        }

        // An attack starts only from idle, when TimeAttack is exactly 0. The value 0.001 marks the
        // cycle as running, so the next check routes into PrepareToAttack every frame until the
        // cycle resets.
        if (PlayerPresence == true && TimeAttack == 0 && Death == false && Frozed == false)
        {
                Walk = false;
                Attack = true;
                TimeAttack = 0.001f;
         }
        if(TimeAttack >= 0.001f && Frozed == false)
        {
           PrepareToAttack();
        }  

        
    }

    /// <summary>
    /// Called every frame of an attack cycle. It holds the mage still horizontally, weights
    /// animator layer 1 in, and advances TimeAttack. It casts once after 1 s and faces the player,
    /// leaving the facing unchanged when both share the same x. Example at 60 fps: the cast comes
    /// around frame 60 and the reset around frame 180.
    /// </summary>
    public void PrepareToAttack()
    {
        Walk = false;
        Body.velocity = new Vector2(0, Body.velocity.y);

        Anim.SetLayerWeight(1, 1);

        TimeAttack += Time.deltaTime;

        if(TimeAttack > 1 && Dispared == false)
        {
            Disparate();
        }

        //flip
            if (Player.transform.position.x < gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            if (Player.transform.position.x > gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            }

            // Ending the cycle lets Update start another one, but only if the trigger has set
            // PlayerPresence again after Disparate cleared it.
            if(TimeAttack > 3)
            {
                TimeAttack = 0;

                Dispared = false;
            }

    }

    /// <summary>
    /// Plays the cast clip on the mage's AudioSource at the saved SFX volume and spawns MagicBall
    /// at ShooterPoint. It then clears PlayerPresence and zeroes horizontal speed.
    /// </summary>
    public void Disparate()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        GetComponent<AudioSource>().PlayOneShot(CastSpell);
        Dispared = true;
        GameObject MagicBallDisparate = Instantiate(MagicBall, ShooterPoint.transform.position, ShooterPoint.transform.rotation);
        // Every component of the sprite's scale is negated for the ball. The sprite has x scale 1
        // when facing left, so the ball gets x scale -1.
        MagicBallDisparate.transform.localScale = gameObject.transform.Find("EvilMageSprite").transform.localScale * (-1);

        PlayerPresence = false;

        Body.velocity = new Vector2(0, Body.velocity.y);
    }


    /// <summary>
    /// Turning from the ground flags happens before the velocity is written, so a hit on either
    /// check reverses the mage in the same physics step. The scale lines that follow keep the
    /// sprite facing along Direction.
    /// </summary>
    void FixedUpdate()
    {
        if(Walk)
        {
            if(GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            Body.velocity = new Vector2(Direction, Body.velocity.y);

            Anim.SetInteger("Anim", 1);

            Anim.SetLayerWeight(1, 0);

            if(Direction < 0)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            if(Direction > 0)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            }
        }
    }


    /// <summary>
    /// Any trigger contact with a Player-tagged object marks presence, repeated every physics step
    /// while they overlap; only Disparate clears it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }
    }
}
