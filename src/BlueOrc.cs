/*
 * Drives a patrolling enemy through its Rigidbody2D. It walks between two ground/wall probes,
 * stops to swing at the player once its trigger reports them, can be frozen, and cleans itself up
 * on death. Update reads the probes and flags and picks a state, FixedUpdate applies movement and
 * runs the attack timeline, and OnTriggerStay2D only raises PlayerPresence. BlueOrcBody writes the
 * public Walk, Death, Frozed and MaxFrozedTime, so they can change between these calls. Direction
 * 1 always goes with child 0 x scale -1, and Direction -1 with scale 1.
 */
using UnityEngine;

public class BlueOrc : MonoBehaviour
{
    /// <summary>
    /// When set, the orc starts facing left and does not start walking on its own, and after a thaw
    /// Walk stays false.
    /// </summary>
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA, GroundB, Attack;
    [HideInInspector]
    public bool Walk;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject ColliderAttack, Burst;
    private bool PlayerPresence;
    public Transform FloorCheck, FloorCheck2;
    private float TimeAttack;
    private int Direction;
    /// <summary>
    /// A value of 1 or -1 overrides the player-facing choice made in Start; any other value keeps
    /// that choice.
    /// </summary>
    public int InitialDirection;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    [HideInInspector]
    public bool Frozed;
    /// <summary>
    /// Seconds spent frozen so far; it is reset to 0 on thaw.
    /// </summary>
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
        // Faces the player at spawn if an object named Player exists; the overrides below run
        // afterwards and win.
        if (GameObject.Find("Player") != null)
        {
            if (GameObject.Find("Player").transform.position.x < transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            else
            {
                Direction = 1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            }
        }
        if (InitialDirection == 1)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        if (InitialDirection == -1)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
        // Stoped takes precedence over InitialDirection because it is applied last.
        if (Stoped)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }

    void Update()
    {
        if (Frozed)
        {
            // The Body child loses its tag while frozen and gets "EnemyAttack" back on thaw.
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            ColliderAttack.SetActive(false);
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // In the last second of the freeze the orc jitters by 0.05 units. Elapsed time rounded
            // to tenths and times ten picks the side: 2.34 s gives 23, odd, so it steps right, and
            // 2.41 s gives 24, even, so it steps left. The side flips about every tenth of a
            // second.
            if(FrozedTime > MaxFrozedTime - 1)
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
            // Thaw: TimeAttack returns to 0 so an attack can start again, and walking resumes
            // unless Stoped.
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Walk = !Stoped;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }

        // Each probe is a line from the orc to its check point, tested against Ground or
        // EnemyWall. A hit on FloorCheck later turns the orc right, and a hit on FloorCheck2 turns
        // it left.
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"))|| Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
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
            // Walk (set by BlueOrcBody), Attack or Frozed only stay true on the first dying frame,
            // because this block clears them, so burst, loot and sound run once.
            if(Walk == true || Attack == true || Frozed == true)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                // The shared enemy bar is parked far off-screen and unlinked from this orc.
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                GameObject.Instantiate(Burst, transform.position, transform.rotation);
                gameObject.GetComponent<LootSpawn>().Spawn();
                Walk = false;
                Attack = false;
                Frozed = false;
                // The death sound plays from a separate object so that it outlives the orc, which
                // is destroyed 0.25 s later; the helper object is removed after 2 s.
                GameObject sonidoMuerte = new GameObject();
                sonidoMuerte.AddComponent<AudioSource>();
                sonidoMuerte.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                sonidoMuerte.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(sonidoMuerte, 2f);
            }
            // Runs on every dying frame until the object is gone, holding the orc still.
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }
        // Patrolling is the default whenever no player has been detected.
        if (PlayerPresence == false && Death == false && Stoped == false && Frozed == false)
        {
            Walk = true;
        }
        // TimeAttack 0 means idle. Setting it to 0.001 marks an attack in progress, so this block
        // cannot restart it before FixedUpdate resets it at 1 s.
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
        

        // If both probes hit in the same step, GroundB wins because it is applied second.
        if (Walk == true)
        {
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
            // Horizontal speed is 3 units/s, and vertical velocity is kept so that gravity still
            // acts.
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetLayerWeight(1, 0);
        }
        if (Attack == true)
        {
            TimeAttack = TimeAttack + Time.deltaTime;
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetInteger("Attack", 1);
            Anim.SetLayerWeight(1, 1);
            // Timeline in seconds of TimeAttack: the orc faces the player during the first 0.05,
            // the hit collider is on from 0.5 to 0.6, and the attack ends at 1.
            if (TimeAttack < 0.05f)
            {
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
            if (TimeAttack >= 0.5f)
            {
                ColliderAttack.SetActive(true);
            }
            if (TimeAttack >= 0.6f)
            {
                ColliderAttack.SetActive(false);
            }
            // Clearing PlayerPresence means the trigger must report the player again before
            // another swing.
            if (TimeAttack >= 1f)
            {
                Attack = false;
                Anim.SetInteger("Attack", 0);
                TimeAttack = 0;
                PlayerPresence = false;
            }
        }
        
       
    }
    /// <summary>
    /// Only sets the flag; it is cleared at the end of an attack, not when the player leaves.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }
    }
}
