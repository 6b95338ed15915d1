/*
 * Melee group member driven by the same state flags as the ranged one. Idle wanders between
 * waypoints away from the player, Attack chases and slashes, and GoAway flees after a hit or
 * during the player's golden form. The chase runs up to six 0.2 s legs, then lunges and enables
 * AttackCollider for 0.5 s. It lunges sooner if the sensor reports PlayerPresence. BossNumber
 * counts the live members and scales turn speed and chase force.
 */
using UnityEngine;

public class TriDemonFoice : MonoBehaviour
{
    public GameObject P;
    public Collider2D AttackCollider;
    public Animator Anim;
    public Rigidbody2D Body;
    public float TempoAttack;
    private bool Attack;
    /// <summary>
    /// Set by the trigger sensor while the player is in range; it cuts the chase short and starts
    /// the slash.
    /// </summary>
    public bool PlayerPresence;
    /// <summary>
    /// Attack progress: 0 to 5 count finished chase legs, 6 starts the slash, and higher values
    /// mean the slash is running.
    /// </summary>
    private int AttackN;
    private bool Idle;
    private Transform RotationCenter;
    public float TempoIdle;
    private Quaternion Rotacao;
    public Transform Target;
    private int IdleN;
    public Transform[] WayPoints;
    public Transform[] WayPointsFuga;
    private Transform FinalTransform;
    public GameObject Burst;
    public bool Death;

    public float TimeDamage;
    public bool WasAttacked;
    private float GoAwayTime;

    /// <summary>
    /// Set to 3 in Start and lowered when another member dies. Speed factors use 4 - BossNumber: 1
    /// with all alive, 3 alone.
    /// </summary>
    public int BossNumber = 0;

    void Start()
    {
        RotationCenter = transform.Find("RotationCenter");

        BossNumber = 3;
        Body = GetComponent<Rigidbody2D>();
        P = GameObject.FindGameObjectWithTag("Player");
        // The hit collider stays off until the slash starts.
        AttackCollider = transform.Find("Sprite/AttackCollider").GetComponent<Collider2D>();
        AttackCollider.enabled = false;
        Anim = transform.Find("Sprite").GetComponent<Animator>();
        WayPoints = GameObject.Find("MiniBoss/WayPoints").GetComponentsInChildren<Transform>();
        Idle = true;
        GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
    }
    /// <summary>
    /// Damage flash: red for 0.1 s, then white. The counter returns to 0 at 0.25 s, which stops
    /// Update from calling this. A value still at 0.0001f marks a fresh hit and sets WasAttacked.
    /// </summary>
    void TackingDamage()
    {
        if (TimeDamage == 0.0001f)
        {
            WasAttacked = true;
        }
        TimeDamage += Time.deltaTime;
        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }

        if (TimeDamage >= 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        if (TimeDamage >= 0.25f)
        {
            Anim.SetLayerWeight(2, 0);
            TimeDamage = 0;
        }
    }
    /// <summary>
    /// Flee point candidates are waypoints more than 6 units above or below the player, or more
    /// than 20 left or right, that are also more than 6 units away horizontally. With the player at
    /// (0, 0), (10, 7) qualifies and (10, 3) does not. One candidate is picked at random; if none
    /// qualify, any waypoint is picked.
    /// </summary>
    public Transform GetTarget()
    {
        int numFugaP = 0;
        WayPointsFuga = new Transform[WayPoints.Length];
        for(int i = 0; i < WayPoints.Length; i++)
        {
            if(WayPoints[i].position.y > P.transform.position.y + 6 || WayPoints[i].position.y < P.transform.position.y - 6 || WayPoints[i].position.x > P.transform.position.x + 20 || WayPoints[i].position.x < P.transform.position.x - 20)
            {
                if(WayPoints[i].position.x > P.transform.position.x + 6 || WayPoints[i].position.x < P.transform.position.x - 6)
                {
                WayPointsFuga[numFugaP] = WayPoints[i];
                numFugaP ++;
                }
            }
        }
        Transform Alvo = WayPointsFuga[Random.Range(0, numFugaP)];
        if(numFugaP == 0)
        {
            Alvo = WayPoints[Random.Range(0, WayPoints.Length)];
        }
        return Alvo;
    }
    /// <summary>
    /// Runs each frame while WasAttacked holds. The first frame (GoAwayTime 0) stops movement,
    /// clears state and picks a flee point. Later frames steer there at force 800, retargeting
    /// within 2 units or outside local x -9 to 29. After 0.75 s a coin flip resumes Idle or Attack.
    /// </summary>
    private void GoAway()
    {
        if (Target == false)
        {
            Target = GetTarget();
        }
        // In golden form the flee restarts every half second with a new target.
        if (P.GetComponent<Player>().IsGoldenForm == true && GoAwayTime >= 0.5f)
        {
            GoAwayTime = 0;
        }
        if(GoAwayTime == 0)
        {
            FinalTransform = transform;

            Body.velocity = new Vector2(0, 0);

            // With both flags cleared, neither state function runs during the flee.
            Idle = false;
            Attack = false;

            TempoIdle = 0;
            TempoAttack = 0;
            AttackN = 0;

            IdleN = 0;
            Target = GetTarget();
            if (Target)
            {
                float z = Mathf.Atan2(Target.transform.position.y - transform.position.y, Target.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, z); 
            }

            
        }
        AnimationMove();

        if (Target)
        {
            if (Vector2.Distance(Target.position, transform.position) < 2 || transform.localPosition.x < -9 || transform.localPosition.x > 29)
            {
                Body.velocity = new Vector2(0, 0);
                Target = GetTarget();
                if (Target)
                {
                    float z = Mathf.Atan2(Target.transform.position.y - transform.position.y, Target.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
                    Rotacao = Quaternion.Euler(0, 0, z);
                }
            }
            RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 12 * Time.deltaTime);
            // Zeroing velocity before each push keeps speed from building up across frames.
            Body.velocity = new Vector2(0, 0);
            Body.AddForce(RotationCenter.transform.right * 800);
        }

        GoAwayTime += Time.deltaTime;
        if (GoAwayTime >= 0.75f)
        {
            Body.velocity = new Vector2(0, 0);
            WasAttacked = false;
            GoAwayTime = 0;
            if (Random.value < 0.5f)
            {
                Idle = true;
            }
            else
            {
                Attack = true;
            }
        }
    }
    
    void Update()
    {
        if (TimeDamage != 0)
        {
            TackingDamage();
        }
        // A missing or destroyed player object tests as false, so the lookup repeats until a
        // player exists.
        if(P == false)
        {
            if(GameObject.FindGameObjectWithTag("Player"))
            {
                P = GameObject.FindGameObjectWithTag("Player");
            }
        }
        if(P != false)
        {
            if (P.GetComponent<Player>().IsGoldenForm == true)
            {
                WasAttacked = true;
            }
        }
        
        // A flee cannot start mid-slash. Once AttackN passes 5, the pending WasAttacked waits
        // until the attack ends and resets AttackN to 0.
        if (WasAttacked && AttackN <= 5 && P)
        {
            GoAway();
        }

        if (Death == false)
        {
            if (Attack)
            {
                if(P)
                AttackFunction();
                else
                {
                    Body.velocity = new Vector2(0, 0);
                    Anim.SetLayerWeight(1, 0);
                }
            }

            

            if (Idle && P)
            {
                if (P)
                {
                    IdleFunction();
                }
                else
                {
                    Body.velocity = new Vector2(0, 0);
                    Anim.SetLayerWeight(1, 0);
                }
            }
            
        }
        else
        {
            // On death, each surviving member's BossNumber drops by one before this object is
            // removed.
            if(GameObject.Find("TriDemonCajado"))
            {
                GameObject.Find("TriDemonCajado").GetComponent<TriDemonCajado>().BossNumber --;
            }
            if(GameObject.Find("TriDemonCetro"))
            {
                GameObject.Find("TriDemonCetro").GetComponent<TriDemonCetro>().BossNumber --;
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Wander state. A new waypoint is picked whenever TempoIdle is 0, and the boss steers toward
    /// it at force 400 while facing the player. A leg ends after 1 s or within 1 unit. Two legs
    /// switch the state to Attack. Golden form halts the boss and sets WasAttacked.
    /// </summary>
    void IdleFunction()
    {
        if (P.GetComponent<Player>().IsGoldenForm == true)
        {
            Body.velocity = new Vector2(0, 0);
            WasAttacked = true;
        }
        else
        {
            if (TempoIdle == 0)
            {
                Target = GetTarget();
                float z = Mathf.Atan2(Target.transform.position.y - transform.position.y, Target.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, z);
                // Zeroing the Euler angles right after setting the rotation leaves the body
                // unrotated; only RotationCenter turns.
                transform.localRotation = Rotacao;
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            AnimationMove();
            if (Target)
            {
                // Turn speed factor is 4 - BossNumber: 1 with three alive, 3 when alone.
                RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 4 * Time.deltaTime * (4 - BossNumber));
                Body.velocity = new Vector2(0, 0);
                Body.AddForce(RotationCenter.transform.right * 400);
            }
            

            // Direcionar

            if (transform.position.x > P.transform.position.x)
            {
                // Mirrors the sprite toward the player; equal x leaves it as it is.
                Anim.gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            if (transform.position.x < P.transform.position.x)
            {
                Anim.gameObject.transform.localScale = new Vector3(-1, 1, 1);
            }


            TempoIdle += Time.deltaTime;
            // Resetting TempoIdle makes the next call pick a fresh waypoint.
            if (TempoIdle > 1 || Vector2.Distance(Target.position, transform.position) < 1)
            {
                IdleN++;
                TempoIdle = 0;
                Body.velocity = new Vector2(0, 0);
                if (IdleN >= 2)
                {
                    IdleN = 0;
                    Idle = false;
                    Attack = true;
                }
            }
        }
    }
    /// <summary>
    /// Golden form cancels the attack at any stage: the collider turns off, the animation resets,
    /// the state returns to Idle and WasAttacked starts a flee.
    /// </summary>
    void AttackFunction()
    {
        
        if (P.GetComponent<Player>().IsGoldenForm == true)
        {
            Body.velocity = new Vector2(0, 0);
            AttackCollider.enabled = false;
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Attack", 0);
            TempoAttack = 0;
            Attack = false;
            Idle = true;
            AttackN = 0;
            WasAttacked = true;
        }
        else
        {

            // Every 0.2 s during the chase, the boss re-aims at a point 2 units below the player's
            // local position and counts a leg.
            if (TempoAttack >= 0.2f && AttackN <= 5)
            {
                AttackCollider.enabled = false;
                TempoAttack = 0;
                AttackN++;
                Body.velocity = new Vector2(0, 0);
                Vector3 positionP = P.transform.localPosition;
                positionP = new Vector3(positionP.x, positionP.y - 2, positionP.z);
                float z = Mathf.Atan2(positionP.y - transform.position.y, positionP.x - transform.position.x) * Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, z);
                transform.localRotation = Rotacao;
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            if (AttackN < 6)
            {
                AnimationMove();
            }
            // Chase force is 500 * (4 - BossNumber): 500 with three alive, 1500 alone. It is
            // skipped once the player is in sensor range.
            if (Target && AttackN < 6 && !PlayerPresence)
            {
             transform.Find("RotationCenter").transform.rotation = Quaternion.Slerp(transform.Find("RotationCenter").transform.rotation, Rotacao, 4 * Time.deltaTime * (4 - BossNumber));
                Body.velocity = new Vector2(0, 0);
                Body.AddForce(transform.Find("RotationCenter").transform.right * (500  * (4- BossNumber)));   
            }
            // The slash starts when the player enters the sensor, or on the frame the sixth leg is
            // counted.
            if (PlayerPresence == true || AttackN == 6)
            {
                // The lunge velocity is set only while the collider is still off, that is on the
                // slash's first frame: 5 units per second horizontally toward the player.
                if (!AttackCollider.enabled)
                {
                    Body.velocity = new Vector2(0, 0);
                    if (transform.position.x > P.transform.position.x)
                    {
                        Anim.gameObject.transform.localScale = new Vector3(1, 1, 1);
                        Body.velocity = new Vector2(-5, 0);
                    }
                    if (transform.position.x < P.transform.position.x)
                    {
                        Anim.gameObject.transform.localScale = new Vector3(-1, 1, 1);
                        Body.velocity = new Vector2(5, 0);
                    }
                }
                // Jumps a chase cut short by PlayerPresence straight to the slash stage.
                if (AttackN < 6)
                {
                    AttackN = 6;
                }
                Anim.SetInteger("Attack", 0);
                AttackCollider.enabled = true;
                Anim.SetInteger("Attack", 1);
                Anim.SetLayerWeight(1, 1);
                // TempoAttack is reset only at AttackN 6, so the 0.5 s slash timer starts on the
                // slash's first frame. AttackN then passes 6 and keeps rising while the player
                // stays in range, without another reset.
                if (AttackN == 6)
                {
                    TempoAttack = 0;
                }
                AttackN++;
            }
            // Without the player in range, legs finish at about 0.2, 0.4 ... 1.2 s. The slash
            // starts at 1.2 s, and this ends it near 1.7 s and returns to Idle.
            if (TempoAttack >= 0.5f && AttackN > 6)
            {
                Body.velocity = new Vector2(0, 0);
                AttackCollider.enabled = false;
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Attack", 0);
                TempoAttack = 0;
                Attack = false;
                Idle = true;
                AttackN = 0;
            }
            // The timer advances after the checks, so a reset above counts from this frame.
            TempoAttack += Time.deltaTime;
        }
    }   
    /// <summary>
    /// Sets "Animation" to 1 while moving toward the player's side and 2 while moving away, and
    /// clears the attack layer. Zero horizontal velocity or equal x changes nothing.
    /// </summary>
    void AnimationMove()
    {
        if (transform.position.x > P.transform.position.x)
        {
            if (Body.velocity.x > 0)
            {
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Animation", 2);
            }
            if (Body.velocity.x < 0)
            {
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Animation", 1);
            }

        }
        if (transform.position.x < P.transform.position.x)
        {
            if (Body.velocity.x < 0)
            {
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Animation", 2);
            }
            if (Body.velocity.x > 0)
            {
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Animation", 1);
            }
        }
    }
}
