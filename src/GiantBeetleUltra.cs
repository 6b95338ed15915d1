/*
 * Runs a boss that waits three seconds, then loops through a fixed attack cycle: tail dash,
 * leaping ground punch, a three-shot volley, one second of idling, then the tail dash again.
 * Update turns the integer Behaviour into one raised state flag. FixedUpdate advances that state
 * on its own timer and, when the state finishes, writes the next Behaviour, which Update picks up
 * on a later frame. A collision callback tells the punch when it has landed. Once Death is set,
 * the boss drops coins, opens a door and destroys itself.
 */
using UnityEngine;

public class GiantBeetleUltra : MonoBehaviour
{
    Animator Anim;
    bool TailAttack;
    bool PunchAttack;
    bool Idle;
    bool PunchGround;
    bool ShootAttack;

    float TimeShootAttack;
    float TimePunchAttack;
    float TimeTailAttack;
    float TimeIdle;
    float TimeToStart;

    public Collider2D ColliderTailAttack;

    /// <summary>
    /// Picks the state for Update to raise: 0 idle, 1 tail, 2 punch, 3 shoot. After death it is -1,
    /// which matches none of them.
    /// </summary>
    int Behaviour;

    GameObject P;

    public GameObject Body;

    [HideInInspector]
    public bool Death;

    [HideInInspector]
    public float TimeDamage;

    public GameObject Burst;
    public GameObject BeetleBullet;

    int NShoot;

    public Transform ShootPoint;

    public AudioClip[] SoundHit;

    public GameObject DoorToOpen;

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponentInChildren<Animator>();
        // The cycle begins with the tail attack.
        Behaviour = 1;
        P = GameObject.Find("Player");
        // A localScale x of 1 means facing left toward a player on the left, and -1 means facing
        // right; the dash and leap velocities multiply by -x so they move toward the player.
        if(P.transform.position.x < gameObject.transform.position.x){
            transform.localScale = new Vector3(1,1,1);
        }
        else
        {
            transform.localScale = new Vector3(-1,1,1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // For the first three seconds nothing runs and Body stays hidden; because only Update
        // raises the state flags, FixedUpdate also does nothing during that time.
        if(TimeToStart < 3){
            TimeToStart += Time.deltaTime;
            return;
        }
        Body.SetActive(true);
        if(Death){
            // DefeatBoss is set true below, so the death animation, coins and burst happen only on
            // the first death frame, while the stop, the door opening and the delayed destroy
            // repeat each frame until the object is gone.
            if(!GameObject.Find("Main Camera").GetComponent<CameraPos>().DefeatBoss)
            {
                Behaviour = -1;
                Idle = false;
                TailAttack = false;
                PunchAttack = false;
                ShootAttack = false;
                Anim.SetLayerWeight(3,1);
                Anim.Play("Death",3,0f);
                for(int i = 0; i < 10; i++){
                    Instantiate(Resources.Load("GoldCoin") as GameObject, transform.position, transform.rotation);
                }
                Instantiate(Burst, transform.position, transform.rotation);
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            Destroy(this.gameObject,1);
            GameObject.Find("Main Camera").GetComponent<CameraPos>().DefeatBoss = true;
            DoorToOpen.GetComponent<MetalDoor>().OpedDoor();
            return;
        }
        if(TimeDamage > 0){
            TackingDamage();
        }
        // These lines only raise a flag and never lower the previous one, so each FixedUpdate
        // state clears its own flag when it hands over.
        if(Behaviour == 0){
            Idle = true;
        }
        if(Behaviour == 1){
            TailAttack = true;
        }
        if(Behaviour == 2){
            PunchAttack = true;
        }
        if(Behaviour == 3){
            ShootAttack = true;
        }
        
        

    }

    void FixedUpdate(){
        if(Idle){
            Anim.SetLayerWeight(2,0);
            GetComponent<Rigidbody2D>().velocity = new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so every timer here
            // counts physics time.
            TimeIdle += Time.deltaTime;
            if(TimeIdle > 1)
            {
                Idle = false;
                TimeIdle = 0;
                Behaviour = 1;
            }
        }
        if(TailAttack){
            Anim.SetLayerWeight(2,1);
            // A zero timer marks the first step of the attack: the boss stops, disarms the hitbox
            // and turns toward the player.
            if(TimeTailAttack == 0){
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
                ColliderTailAttack.enabled = false;
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }
                else
                {
                    transform.localScale = new Vector3(-1,1,1);
                }
                Anim.SetInteger("TailAttack",0);
            }
            else
            {
                Anim.SetInteger("TailAttack",1);
            }
            TimeTailAttack += Time.deltaTime;
            // The hitbox is live only between 0.5 and 1 second. Before 0.5 seconds the boss
            // dashes; with a 0.02 s step that is 500*0.02 = 10 units per second toward the player.
            if(TimeTailAttack > 0.5f && TimeTailAttack < 1f){
                ColliderTailAttack.enabled = true;
            }
            if(TimeTailAttack < 0.5f)
            GetComponent<Rigidbody2D>().velocity = new Vector2(-500*Time.deltaTime*transform.localScale.x,GetComponent<Rigidbody2D>().velocity.y);
            if(TimeTailAttack > 1){
                ColliderTailAttack.enabled = false;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
            } 
            // At 1.5 seconds the tail attack ends and Behaviour 2 starts the punch.
            if(TimeTailAttack > 1.5f){
                Anim.SetLayerWeight(2,0);
                TimeTailAttack = 0;
                Behaviour = 2;
                TailAttack = false;
            }
        }
        if(PunchAttack){
            Anim.SetLayerWeight(2,0);
            Anim.SetLayerWeight(1,1);
            // Adding one step to the timer here makes it nonzero, so the leap velocity is applied
            // only once; with a 0.02 s step it is (-20*x, 50).
            if(TimePunchAttack == 0)
            {
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }
                else
                {
                    transform.localScale = new Vector3(-1,1,1);
                }
                TimePunchAttack += Time.deltaTime;
                GetComponent<Rigidbody2D>().velocity = new Vector2(-1000*Time.deltaTime*transform.localScale.x,2500*Time.deltaTime);
                PunchGround = false;
            }
            // While falling, horizontal motion stops and an extra 250*dt is taken from the
            // vertical speed each step, which speeds up the drop.
            if(GetComponent<Rigidbody2D>().velocity.y < 0){
                Anim.SetInteger("PunchAttack",1);
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,GetComponent<Rigidbody2D>().velocity.y - 250*Time.deltaTime);
            }
            // The timer only runs while landed, so the camera shake and the freeze last about one
            // second after landing before the shoot state starts.
            if(PunchGround){
                GameObject.Find("Main Camera").GetComponent<CameraPos>().ShakeCamera = true;
                TimePunchAttack += Time.deltaTime;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
                Anim.SetInteger("PunchAttack",2);
                if(TimePunchAttack > 1){
                    PunchGround = false;
                    Behaviour = 3;
                    PunchAttack = false;
                    TimePunchAttack = 0;
                    Anim.SetInteger("PunchAttack",0);
                    Anim.SetLayerWeight(1,0);
                }
            }
        }
        if(ShootAttack){
            Anim.SetLayerWeight(3,1);
            Anim.SetLayerWeight(2,0);
            Anim.SetLayerWeight(1,0);
            if(TimeShootAttack == 0){
                Anim.SetInteger("ShootAttack",1);
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }
                else
                {
                    transform.localScale = new Vector3(-1,1,1);
                }
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
            }
            TimeShootAttack += Time.deltaTime;
            // The first bullet leaves at 1 second; resetting the timer to 0.85 spaces the next two
            // bullets 0.15 seconds apart.
            if(TimeShootAttack >= 1f && NShoot < 3)
            {
                
                NShoot++;
                GameObject shootG;
                shootG = Instantiate(BeetleBullet,ShootPoint.transform.position, ShootPoint.transform.rotation);
                // Bullets take the opposite of the boss's x scale and fly straight with no
                // gravity.
                shootG.transform.localScale = gameObject.transform.localScale * -1;
                shootG.GetComponent<BeetleBullet>().Linear = true;
                shootG.GetComponent<Rigidbody2D>().gravityScale = 0;
                TimeShootAttack = 0.85f;
            }
            // The state ends 0.65 seconds after the third shot and hands over to idle.
            if(NShoot >= 3 && TimeShootAttack > 1.5f){
                NShoot = 0;
                TimeShootAttack = 0;
                ShootAttack = false;
                Behaviour = 0;
                Anim.SetInteger("ShootAttack",0);
                Anim.SetLayerWeight(3,0);
            }
        }
    }

    /// <summary>
    /// Tints the sprite red until TimeDamage reaches 0.1, then resets it to zero and restores
    /// white; Update then stops calling here until TimeDamage is raised above zero again.
    /// </summary>
    void TackingDamage(){
        TimeDamage += Time.deltaTime;
        if(TimeDamage >= 0 && TimeDamage < 0.1f){
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1f);
        }
        if(TimeDamage >= 0.1f){
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
        }
    }

    private void OnCollisionStay2D(Collision2D coll) {
        // A landing counts only when touching a Ground-tagged collider with zero vertical speed
        // below y = -40; the punch state reads this flag and clears it.
        if(coll.gameObject.tag == "Ground" &&  GetComponent<Rigidbody2D>().velocity.y == 0 && gameObject.transform.position.y < -40)
        PunchGround = true;
    }
    

}
