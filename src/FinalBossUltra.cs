/*
 * Runs the final boss as a state machine that Update drives through Behaviour. The laser attack
 * starts the fight, then a 3 s idle, the hand-command attack and the ground-flame attack, and then
 * the laser again. The three attacks share TimeAttack. Each one treats a zero value as its first
 * frame and resets it to zero when it hands over. FixedUpdate moves the boss only while Walk is
 * set, turning it at the floor checks. Once Death is set, the attacks stop and the death effects
 * run every frame. A nonzero TimeDamage makes the sprite flash.
 */
using UnityEngine;

public class FinalBossUltra : MonoBehaviour
{
    public int Lv;
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundC;
    private bool GroundA;
    private bool GroundB;
    [HideInInspector] public bool Walk;
    [HideInInspector] public bool Death;
    private GameObject P;
    public GameObject ColliderAttack;
    public GameObject Burst;
    public GameObject MagicBall;
    private bool PlayerPresence;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    public Transform FloorCheck3;
    /// <summary>
    /// 0 runs Idle, 1 HandComandAttack, 2 GroundFlame and 3 LaserAttack; the death value -10
    /// matches none of them.
    /// </summary>
    private int Behaviour;
    private float TimeIdle;
    /// <summary>
    /// Each attack runs its setup block while this is exactly 0, so it must be zero whenever
    /// Behaviour changes.
    /// </summary>
    private float TimeAttack;
    private float TimeWalk;
    private int Direction;
    public int InitialDirection;
    private int AttackAtual;
    private int NShoot;
    [HideInInspector] public GameObject DownShootPoint;
    public Transform Attack03;
    /// <summary>
    /// Values up to 0.5 select the skull circle and values above 0.5 select the barrier circles.
    /// </summary>
    private float HandComandID;
    public GameObject SkullsCircle;
    public GameObject BarrerCircle;
    public GameObject BigBarrerCircle;
    private int NSpawn;
    public GameObject FlameEmiter;
    private float TFlameEmiter;
    public GameObject Laser;
    private float TimeDeath;
    public GameObject TransformationEffect;

    private void Start()
    {
        Laser = transform.Find("Laser").gameObject;
        Laser.SetActive(false);
        P = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
        DownShootPoint = transform.Find("Sprites/DownShootPoint").gameObject;
        Attack03 = transform.Find("Sprites/Attack03");
        // Throughout the class, child 0's x scale of -1 goes with Direction 1 (right), and a scale
        // of 1 goes with Direction -1 (left).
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
        // Stoped overrides InitialDirection and faces the boss left.
        if(Stoped)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);

        }
        // The fight opens with the laser attack.
        Behaviour = 3;
    }
    private void Update()
    {
        if (Death)
        {
            Behaviour = -10;
            Body.velocity = new Vector2(0, 0);
            // TimeDeath is still zero only on the first death frame, so the transformation effect
            // spawns once; a laser or ground flame running at death stops there, and a hovering
            // boss gets its gravity back.
            if (TimeDeath == 0)
            {
                Instantiate(TransformationEffect,transform.position,transform.rotation).GetComponent<TransformationEffect>().FirstForm = this.gameObject;
                Laser.SetActive(false);
                FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated = false;
                Body.gravityScale = 10;
            }
            // These steps repeat on every death frame: Idle is restarted at time 0 so its first
            // frame holds, the player stays in Talking, and the material stays tinted red.
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0.0f);
            P.GetComponent<Player>().Talking = true;
            TimeDeath += Time.deltaTime;
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 0, 0);
        }
        // Other code starts a flash by making TimeDamage nonzero; TackingDamage sets it back to 0
        // when the flash ends.
        if(TimeDamage != 0 && !Death)
        {
            TackingDamage();
        }
        if (!Death)
        {
            // Each check is true when the line from the boss to its check point hits the Ground or
            // EnemyWall layer. GroundA and GroundB steer walking and GroundC ends the ground-flame
            // attack.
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

            if (Physics2D.Linecast(transform.position, FloorCheck3.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck3.position, 1 << LayerMask.NameToLayer("EnemyWall")))
            {
                GroundC = true;
            }
            else
            {
                GroundC = false;
            }
            // The checks run one after another in a single frame. Idle switching to 1 therefore
            // starts HandComandAttack in the same frame, then 2 starts GroundFlame and 3 starts
            // LaserAttack. Only the laser's switch to 0 waits for the next frame.
            if (Behaviour == 0)
            {
                Idle();
            }
            if (Behaviour == 1)
            {
                HandComandAttack();
            }
            if (Behaviour == 2)
            {
                GroundFlame();
            }
            if (Behaviour == 3)
            {
                LaserAttack();
            }
        }
    }
    private void FixedUpdate()
    {
        // Walk is set from outside this class. In FixedUpdate, Time.deltaTime is the fixed step,
        // so TimeWalk counts physics time.
        if (Walk)
        {
            TimeWalk += Time.deltaTime;

            // If GroundA and GroundB are both true, GroundB is checked last and the boss moves
            // left.
            if(GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if(GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetInteger("Walk", 1);
            Anim.SetLayerWeight(1, 0);
            // After 3 s of walking, the walk stops. The integer Random.Range(1, 3) sets
            // AttackAtual to 1 or 2.
            if (TimeWalk > 3)
            {
                TimeWalk = 0;
                Walk = false;
                Anim.SetInteger("Attack", 0);
                AttackAtual = UnityEngine.Random.Range(1, 3);
            }
        }   
    }
    private void Idle()
    {
        // Idle keeps the boss facing the player and holds it still. After 3 s it resets the arm
        // layer and hands over to the hand-command attack.
        if (P.transform.position.x >= gameObject.transform.position.x)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        else
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            Direction = -1;
        }
        Body.velocity = new Vector2(0, 0);
        TimeIdle += Time.deltaTime;
        if (TimeIdle > 3)
        {
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0.0f);
            TimeIdle = 0;
            Behaviour = 1;
        }
    }
    private void LaserAttack()
    {
        // On the first frame, the boss turns to the player and plays HandComand on layer 1. The
        // laser is shown with its collider off while SmallLaser plays as a warning.
        if (TimeAttack == 0)
        {
            Anim.SetLayerWeight(1,1);
            Anim.Play("HandComand", 1, 0.0f);

            if (P.transform.position.x >= gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            else
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }

            Laser.GetComponent<BoxCollider2D>().enabled = false;
            Laser.SetActive(true);
            Laser.transform.GetChild(0).GetComponent<Animator>().Play("SmallLaser",0,0.0f);
        }
        TimeAttack += Time.deltaTime;
            // From 1 s to 1.5 s the laser collider is on. On the first frame of that window the
            // collider is still off, which starts the Laser clip once.
            if (TimeAttack >= 1)
            {
                if (TimeAttack < 1.5f)
                {
                if (!(Laser.GetComponent<BoxCollider2D>().enabled))
                {
                    Laser.transform.GetChild(0).GetComponent<Animator>().Play("Laser", 0, 0.0f);
                }
                    Laser.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            // At 1.5 s the collider still being on marks the first frame, so EndLaser plays once
            // before the collider goes off.
            if (TimeAttack >= 1.5f)
            {
                if (Laser.GetComponent<BoxCollider2D>().enabled)
                {
                    Laser.transform.GetChild(0).GetComponent<Animator>().Play("EndLaser", 0, 0.0f);
                }
                Laser.GetComponent<BoxCollider2D>().enabled = false;
            }
            // EndLaser gets 0.12 s. Then the laser is hidden, the timer cleared and the boss goes
            // idle.
            if (TimeAttack >= 1.62f)
            {
                Anim.SetLayerWeight(1, 0);
                Laser.SetActive(false);
                Laser.GetComponent<BoxCollider2D>().enabled = false;
                TimeAttack = 0;
                Behaviour = 0;
            }
    }
    private void GroundFlame()
    {
        // On the first frame, the boss faces the player, clears the flame start time and plays the
        // jump clip.
        if(TimeAttack == 0)
        {
            if (P.transform.position.x >= gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            else
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            TFlameEmiter = 0;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("JumpToGFlame", 1, 0.0f);
            // The boss leaps toward the object named "Center", which must exist in the scene. A
            // boss right of Center gets velocity (-20, 40), and a boss left of it gets (20, 40).
            if (transform.position.x > GameObject.Find("Center").transform.position.x)
            {
                Body.velocity = new Vector2(-20, 40);
            }
            else
            {
                Body.velocity = new Vector2(20, 40);
            }
        }
        TimeAttack += Time.deltaTime;
        // Until 3 s, any frame above Center's height freezes the boss in the air with no gravity.
        // The freeze stays after 3 s because nothing restores gravity before 6 s.
        if (transform.position.y > GameObject.Find("Center").transform.position.y && TimeAttack < 3)
        {
            // The first hover frame records its time in TFlameEmiter, and the emitter turns on 0.5
            // s later. Example: Center's height is passed at 0.3 s, so flames start after 0.8 s.
            if(!FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated && TFlameEmiter == 0)
            {
                TFlameEmiter = TimeAttack;
                Anim.SetLayerWeight(1, 1);
                Anim.Play("GroundFlame", 1, 0.0f);
            }
            if(TimeAttack > TFlameEmiter + 0.5f)
            {
                FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated = true;
            }
            Body.velocity = new Vector2(0, 0);
            Body.gravityScale = 0;
        }
        // After 6 s the flames stop and gravity 10 pulls the boss down. These steps repeat each
        // frame until the boss lands.
        if (TimeAttack > 6)
        {
            FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated = false;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("Falling", 1, 0.0f);
            Body.gravityScale = 10;
        }
        // The attack ends on the first grounded frame after 3 s. If the boss never rose above
        // Center, it never hovers, and this is simply the first landing after 3 s.
        if (TimeAttack > 3 && GroundC)
        {
            Anim.SetLayerWeight(1, 0);
            TimeAttack = 0;
            Behaviour = 3;
        }
    }
    private void HandComandAttack()
    {
        // The first frame faces the player, clears the spawn count, stops the boss and picks
        // HandComandID with Random.value.
        if(TimeAttack == 0)
        {
            if(P.transform.position.x >= gameObject.transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            else
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            NSpawn = 0;
            Body.velocity = new Vector2(0, 0);
            Anim.SetLayerWeight(1,1);
            Anim.Play("HandComand", 1, 0.0f);
            HandComandID = Random.value;
        }
        TimeAttack += Time.deltaTime;
        HandComandID = 1;
        // This branch spawns one SkullsCircle at the player after 0.5 s and restarts the timer at
        // 1 s without changing Behaviour.
        if(HandComandID <= 0.5f)
        {
            if(NSpawn < 1 && TimeAttack > 0.5f)
            {
                Instantiate(SkullsCircle, P.transform.position, transform.rotation);
                NSpawn++;
            }
            if(TimeAttack >= 1)
            {
                TimeAttack = 0;
                return;
            }
        }
        // A BarrerCircle appears at the player after 0.5 s and a BigBarrerCircle 0.5 s after that.
        // The ground-flame attack follows 2 s after the big one, about 3 s in all.
        if(HandComandID > 0.5f)
        {
            if(NSpawn < 1 && TimeAttack > 0.5f)
            {
                Instantiate(BarrerCircle, P.transform.position, transform.rotation);
                // Restarting at 0.00001 rather than 0 keeps the first-frame setup from running
                // again.
                TimeAttack = 0.00001f;
                NSpawn++;
            }
            if (NSpawn == 1 && TimeAttack > 0.5f)
            {
                NSpawn++;
                TimeAttack = 0.00001f;
                Instantiate(BigBarrerCircle, P.transform.position, transform.rotation);
            }
            if (TimeAttack > 2)
            {
                Behaviour = 2;
                TimeAttack = 0;
                NSpawn = 0;
                return;
            }
        }
    }
    public float TimeDamage;
    private int NDamage;
    /// <summary>
    /// Every 0.1 s the sprite color toggles between red and white, depending on whether blue is 1.
    /// Example starting from white: red at 0.1 s, white at 0.2 s, then at 0.3 s it turns red and is
    /// set back to white in the same call, so one red flash shows.
    /// </summary>
    public void TackingDamage()
    {
        TimeDamage += Time.deltaTime;
        if (TimeDamage >= 0.1f)
        {
            if (Anim.gameObject.GetComponent<SpriteRenderer>().color.b == 1)
            {
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            }
            else
            {
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            // A tiny nonzero value keeps Update calling this method; zero would stop it.
            TimeDamage = 0.00001f;
            NDamage++;
            // After the third toggle, the counter and timer reset and the sprite is left white,
            // which ends the flash.
            if (NDamage > 2)
            {
                NDamage = 0;
                TimeDamage = 0;
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
    }
    /// <summary>
    /// PlayerPresence becomes true only when the player stays in the trigger after more than 1 s of
    /// walking. Nothing in this class sets it back to false.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (TimeWalk > 1)
            {
                PlayerPresence = true;
            }

        }
    }
}
