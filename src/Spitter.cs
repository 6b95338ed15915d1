/*
 * Drives a patrolling enemy that stops and spits a projectile at the player while the player stays
 * inside its trigger. Update runs the freeze timer, the floor probes, death and the switch from
 * walking to attacking. FixedUpdate moves it while Walk is set, and AttackFunction runs a timed
 * shot cycle before handing control back to walking. Attack, Death, Frozed and MaxFrozedTime are
 * public so SpitterBody can raise death, freezing and attack from its own hit handling.
 */
using UnityEngine;

public class Spitter : MonoBehaviour
{
    #region Comportamento
    public int Lv;
    public Animator Anim;
    public GameObject Player;
    public GameObject Bullet;
    public GameObject ShooterPoint;
    public GameObject Burst;
    [HideInInspector]
    public bool Attack;
    [HideInInspector]
    public bool Walk;
    [HideInInspector]
    public bool Death;
    [HideInInspector]
    public bool PlayerPresence;
    /// <summary>
    /// Set once the projectile of the current attack cycle has spawned, so each cycle fires only
    /// once. It is cleared at the end of the cycle and on thaw.
    /// </summary>
    bool Shooted;
    /// <summary>
    /// Seconds into the current attack cycle. It is also reset on thaw, so an interrupted attack
    /// restarts from the aiming step.
    /// </summary>
    float TempoAttack;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    bool GroundA;
    bool GroundB;
    int Direction; //1 Right -1 Left
    public Rigidbody2D Body;
    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    #endregion
    #region Som
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit; // 0,1,2 Normal 3,4,5 Magma
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        ShooterPoint = transform.Find("Sprites/Shooter").gameObject;
        Player = GameObject.FindGameObjectWithTag("Player");
        // Child 0 holds the sprites, and its x scale has the opposite sign to Direction, so -1
        // here means facing right.
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        Direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Frozed)
        {
            // While frozen, the body loses its damaging tag, is tinted blue, is halted and has its
            // animation paused.
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime+= Time.deltaTime;
            // In the last second of the freeze it jitters 0.05 units, switching every tenth of a
            // second: at 2.04 s the rounded 2.0 gives 20, which is even, so it moves left; at 2.14
            // s it gives 21, which is odd, so it moves right.
            if(FrozedTime > MaxFrozedTime - 1)
            {
                if(System.Math.Round(FrozedTime,1)*10 % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y,transform.position.z);
                    
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            // On thaw every freeze change is undone, walking resumes and the attack cycle restarts
            // from zero.
            if(FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Walk = true;
                TempoAttack = 0;
                Shooted = false;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        // GroundA is true when the line to FloorCheck touches the Ground or EnemyWall layer, and
        // FixedUpdate turns the enemy around on it.
        if(Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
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
        if(Death)
        {
            #region Dinheiro
            // An enabled LootSpawn acts as a one-shot guard. Bar reset, burst, sound and loot run
            // only in the first Death frame, because the component is disabled while the object
            // waits 0.25 s to be destroyed.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000,1000,0);
                Instantiate(Burst, transform.position, transform.rotation);
                // The death sound plays on a throwaway object so it outlives this enemy, and that
                // object is removed after 2 s.
                GameObject Som = new GameObject();
                Som.AddComponent<AudioSource>();
                Som.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Som.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Som, 2);
                GetComponent<LootSpawn>().Spawn();
                gameObject.GetComponent<LootSpawn>().enabled = false;
            }
            #endregion
            Attack = false;
            Anim.SetLayerWeight(1,0);
            Destroy(gameObject, 0.25f);
        }
        // Attack is set for as long as the trigger reports the player, and walking resumes only
        // when neither presence nor an attack is active.
        if (Player && !Frozed && PlayerPresence)
        {
            Attack = true;
        }
        if(!PlayerPresence && !Attack && !Frozed)
        {
            Walk = true;
        }
        if (Attack && !Frozed)
        {
            AttackFunction();
        }
    }
    void FixedUpdate()
    {
        if (Walk)
        {
            if (GroundA)
            {
                // Every physics step with GroundA set flips both the sprite and Direction, which
                // reverses the patrol.
                gameObject.transform.GetChild(0).transform.localScale = new Vector2((gameObject.transform.GetChild(0).transform.localScale.x) * -1, 1);
                Direction *= -1;
            }
            
            // Moves 3 units per second horizontally and keeps the vertical velocity so gravity
            // still acts.
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetInteger("Attack", 1);
            Anim.SetLayerWeight(1, 1);
            
        }
        
    }
    /// <summary>
    /// Runs one attack cycle on TempoAttack. Under 0.1 s it faces the player; after that it plays
    /// the spit animation; at 1 s it spawns one projectile; past 1.65 s it resets and walks again.
    /// </summary>
    void AttackFunction()
    {
        Walk = false;
        Body.velocity = new Vector2(0, Body.velocity.y);
        if(TempoAttack< 0.1f)
        {
            Anim.SetInteger("Attack", 0);
            if(Player.transform.position.x < gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            else
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
        }
        else
        {
            Anim.SetLayerWeight(1,1);
            Anim.SetInteger("Attack", 2);
        }
            TempoAttack += Time.deltaTime;
        if (TempoAttack >= 1)
        {
            if (!Shooted)
            {
                GameObject Bala = Instantiate(Bullet, ShooterPoint.transform.position, ShooterPoint.transform.rotation);
                // The projectile takes the negated sprite scale, so a left-facing sprite at (1,1)
                // gives a projectile at (-1,-1).
                Bala.transform.localScale = gameObject.transform.GetChild(0).transform.localScale * -1;
                Shooted = true;
            }
            if (TempoAttack > 1.65f)
            {
                Shooted = false;
                Anim.SetInteger("Attack", 0);
                TempoAttack = 0;
                // Clearing presence requires a fresh trigger report before the next attack, and
                // OnTriggerStay2D sets it again if the player is still inside.
                PlayerPresence = false;
                Walk = true;
                Attack = false;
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
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = false;
        }
    }
}
