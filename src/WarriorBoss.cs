/*
 * Drives a boss that walks back and forth and, when the player stays in its trigger, stops to
 * perform one of three attacks: a timed melee hitbox, a single magic ball, or volleys of six
 * balls. Update reads two floor probes, chooses walking or attacking whenever no attack timer is
 * running, and handles death. FixedUpdate moves the boss and steps the chosen attack along
 * TimeAttack. Every attack ends by clearing TimeAttack and PlayerPresence, which hands control
 * back to walking. After death the boss spawns a transformation effect that receives this object
 * as its first form.
 */
using UnityEngine;

public class WarriorBoss : MonoBehaviour
{
    public int Lv;
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;

    bool GroundA;
    bool GroundB;

    [HideInInspector]
    public bool Walk;
    bool Attack;
    [HideInInspector]
    public bool Death;

    GameObject Player;

    public GameObject ColliderAttack;

    public GameObject Burst;

    public GameObject MagicBall;
    bool PlayerPresence;

    public Transform FloorCheck;
    public Transform FloorCheck2;
    float TimeAttack;
    float TimeWalk;
    int Direction;

    /// <summary>
    /// A value of 0 starts the boss facing and moving right (sprite scale x -1, Direction 1); any
    /// other value starts it facing left.
    /// </summary>
    public int InitialDirection;

    /// <summary>
    /// Chosen attack: 0 is melee, 1 is a single magic ball, 2 is six-ball volleys.
    /// </summary>
    int AttackAtual;

    int NShoot;

    [HideInInspector]
    public GameObject DownShootPoint;

    public Transform Attack03;

    public float MaxFrozedTime;
    public bool Frozed;


    public float TimeDeath;
    public float TimeDamage;

    public int NDamage;

    public GameObject TransformationEffect;
   

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");  
        ColliderAttack.SetActive(false);
        DownShootPoint = transform.Find("Sprites/DownShootPoint").gameObject;
        Attack03 = transform.Find("Sprites/Attack03");
        if(InitialDirection == 0){
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        Direction = 1;
        }
        else{
            Direction = -1;
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        
        }
        // Stoped overrides InitialDirection, so the boss starts facing left.
        if(Stoped){
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    
    }

    // Update is called once per frame
    void Update()
    {
        // GroundA is true when the line to FloorCheck meets the Ground or EnemyWall layer, and
        // GroundB does the same for FloorCheck2; while walking, FixedUpdate turns right on GroundA
        // and left on GroundB.
        if(Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
           GroundA = true;
        }
        else
        {
            GroundA = false;
        }
        if(Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
           GroundB = true;
        }
        else
        {
            GroundB = false;
        }
        // TimeDamage stays nonzero while a hit flash is running, so this keeps calling the flash
        // every frame.
        if(TimeDamage != 0 && !Death){
            TackingDamage();
        }
        // TimeAttack is zero only between attacks, so these branches never interrupt an attack
        // that is under way.
        if(!PlayerPresence && TimeAttack == 0 && !Death){
            Walk = true;
            Anim.SetInteger("Attack",0);
            Attack = false;
        }
        if(PlayerPresence && TimeAttack == 0 && !Death){
            TimeWalk = 0;
            Walk = false;
            Anim.SetInteger("Attack",0);
            Attack = true;
            if(TimeAttack == 0){
                // Range with int arguments excludes the upper bound, so this yields 0, 1 or 2.
                AttackAtual = UnityEngine.Random.Range(0,3);
            }
        }
        if(Death){
            // This runs every frame while Death is set.
            Achievements.SetAchievement("WINNER");
            Anim.SetInteger("Attack",-10);
            Body.velocity = new Vector2(0,Body.velocity.y);
            // On the first death frame, the death animation starts, walking and attacking stop and
            // the material turns red.
            if(TimeDeath == 0)
            {
                Anim.Play("Death",1,0);
                Walk = false;
                Attack = false;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1,0,0);
            }
            TimeDeath += Time.deltaTime;
            // Jumping the timer to 10 puts it outside the 1-to-2 window, so the effect spawns
            // once, about one second after death.
            if(TimeDeath > 1 && TimeDeath < 2)
            {
                TimeDeath = 10;
                GameObject sm = Instantiate(TransformationEffect, transform.position, transform.rotation);
                sm.GetComponent<TransformationEffect>().FirstForm = gameObject;
            }
        }
    }

    /// <summary>
    /// Flashes the sprite by switching between red and white every 0.1 seconds, choosing the colour
    /// from the blue channel. TimeDamage is parked at 0.00001 instead of 0 so Update keeps calling.
    /// After three switches (red, white, red) NDamage passes 2, the counters reset and the sprite
    /// ends white, about 0.3 seconds in all.
    /// </summary>
    public void TackingDamage(){
        TimeDamage += Time.deltaTime;
        if(TimeDamage >= 0.1f)
        {
            if(Anim.gameObject.GetComponent<SpriteRenderer>().color.b == 1){
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1f);
            }
            else
            {
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
            }
            TimeDamage = 0.00001f;
            NDamage++;
            if(NDamage > 2){
                NDamage = 0;
                TimeDamage = 0;
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
            }
        }
    }

    private void FixedUpdate() {
        if(Walk){
            TimeWalk += Time.deltaTime;
            // If both probes hit, GroundB is checked last and wins, so the boss heads left.
            if(GroundA){
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
                
            } 
            if(GroundB){
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
            Body.velocity = new Vector2(3*Direction,Body.velocity.y);
            Anim.SetInteger("Walk",1);
            Anim.SetLayerWeight(1,0);
            // After three seconds of walking, the boss starts attack 0 even without the player
            // present. The attack block below runs in this same step, so TimeAttack is already
            // nonzero when Update next checks it.
            if(TimeWalk > 3){
                TimeWalk = 0;
                Walk = false;
                Anim.SetInteger("Attack",0);
                Attack = true;
                AttackAtual = UnityEngine.Random.Range(1,3);
                AttackAtual = 0;
            }  
        }
        if(Attack){
            if(AttackAtual == 0)
            {
                TimeAttack += Time.deltaTime;
                Body.velocity = new Vector2(0,Body.velocity.y);
                Anim.SetInteger("Attack",1);
                Anim.SetLayerWeight(1,1);
                // The boss turns toward the player only during the first 0.05 seconds; after that
                // it keeps its facing.
                if(TimeAttack < 0.05f)
                {
                    if(Player.transform.position.x >= gameObject.transform.position.x){
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                        Direction = 1;
                    }
                    else{
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                        Direction = -1;
                    }
                }
                // The melee hitbox is active from 1 to 1.2 seconds, and the attack ends at 2
                // seconds.
                if(TimeAttack >= 1)
                {
                    ColliderAttack.SetActive(true);
                }
                if(TimeAttack >= 1f+0.2f)
                {
                    ColliderAttack.SetActive(false);
                }
                if(TimeAttack >= 2)
                {
                    Attack = false;
                    
                   
                    Anim.SetInteger("Attack",0);
                    TimeAttack = 0;
                    // Clearing PlayerPresence returns the boss to walking; OnTriggerStay2D can set
                    // it again only after another second of walking.
                    PlayerPresence = false;
                }

            }

            if(AttackAtual == 1)
            {
                
                if(TimeAttack == 0)
                {
                    if(Player.transform.position.x >= gameObject.transform.position.x){
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                        Direction = 1;
                    }
                    else{
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                        Direction = -1;
                    }
                }
                TimeAttack += Time.deltaTime;
                Body.velocity = new Vector2(0,Body.velocity.y);
                Anim.SetInteger("Attack",2);
                Anim.SetLayerWeight(1,1);
                // NShoot counts whole shots, so only the first clause can hold and a single ball
                // is fired 1 second in. Resetting TimeAttack to 0.001 rather than 0 keeps both the
                // facing check and Update's idle test from firing, and the attack ends about 1.5
                // seconds after the shot.
                if((TimeAttack >= 1 && NShoot == 0) || (NShoot > 0 && NShoot < 1 && TimeAttack > 0.1f))
                {
                    NShoot++;
                    GameObject shootG;
                    shootG = Instantiate(MagicBall,DownShootPoint.transform.position, transform.rotation);
                    // The ball takes the negated scale of the Sprites child, so its x scale
                    // follows the boss's facing.
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    TimeAttack = 0.001f;
                }
                if(TimeAttack >= 1.5f)
                {
                    NShoot = 0;
                    Attack = false;
                    
                  
                    Anim.SetInteger("Attack",0);
                    TimeAttack = 0;
                    PlayerPresence = false;
                }

            }
            if(AttackAtual == 2)
            {
                
                if(TimeAttack == 0)
                {
                    if(Player.transform.position.x >= gameObject.transform.position.x){
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                        Direction = 1;
                    }
                    else{
                        gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                        Direction = -1;
                    }
                }
                TimeAttack += Time.deltaTime;
                Body.velocity = new Vector2(0,Body.velocity.y);
                Anim.SetInteger("Attack",3);
                Anim.SetLayerWeight(1,1);
                // The first volley fires at 1 second and two more follow 0.3 seconds apart: three
                // volleys of six balls, 18 in all.
                if((TimeAttack >= 1 && NShoot == 0) || (NShoot > 0 && NShoot < 3 && TimeAttack > 0.3f))
                {
                    GameObject shootG;
                    // Each volley places balls 2 units above, level with and 2 units below
                    // Attack03, three with the negated Sprites scale and three with it unchanged.
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y+2,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y-2,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y+2,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale;
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale;
                    shootG = Instantiate(MagicBall,new Vector3(Attack03.position.x,Attack03.position.y-2,0), transform.rotation);
                    shootG.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale;
                    NShoot++;
                    TimeAttack = 0.001f;
                }
                // Between volleys the timer only reaches 0.3, so this end check is met about 1.5
                // seconds after the third volley.
                if(TimeAttack >= 1.5f)
                {
                    NShoot = 0;
                    Attack = false;
                    
                  
                    Anim.SetInteger("Attack",0);
                    TimeAttack = 0;
                    PlayerPresence = false;
                }

            }
        }
    }


    /// <summary>
    /// Requiring more than one second of walking gives the boss a gap between attacks even while
    /// the player stays in range.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        if(other.gameObject.tag == "Player" && TimeWalk > 1){
            PlayerPresence = true;
        }
    }
}
