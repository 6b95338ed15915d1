/*
 * Ranged group member whose behaviour is a set of state flags checked in Update. Idle makes two
 * moves toward waypoints far from the player and then switches to Attack. Attack fires a few shots
 * at the player and goes back to Idle. A hit, or the player's golden form, sets WasAttacked.
 * GoAway then dashes between far waypoints for 0.75 s, and a coin flip picks Idle or Attack.
 * BossNumber counts the live members; each death lowers it in the others, speeding their turns and
 * adding shots.
 */
using UnityEngine;

public class TriDemonCetro : MonoBehaviour
{
    public GameObject P;
    public Animator Anim;
    public Rigidbody2D Body;
    public float TempoAttack = 0;
    private bool Attack;
    public GameObject ParaliserBullet;
    public GameObject PersecutorBall;
    public bool PlayerPresence;
    private Transform ShootPoint;
    private Transform RotationCenter;
    private bool Idle;
    public float TempoIdle;
    public float TempoIdleMax;
    private Quaternion Rotacao;
    public Transform Target;
    private int IdleN;

    public Transform[] WayPointsFuga;
    public Transform[] WayPoints;
    private Transform FinalTransform;

    public GameObject Burst;
    public bool Death;

    /// <summary>
    /// Nonzero while the damage flash runs. TackingDamage treats the exact value 0.0001f as a fresh
    /// hit.
    /// </summary>
    public float TimeDamage;
    public bool WasAttacked;
    /// <summary>
    /// Seconds into the current flee. A value of 0 marks the flee's first frame, when GoAway resets
    /// state and picks a target.
    /// </summary>
    private float GoAwayTime;

    /// <summary>
    /// Set to 3 in Start and lowered by one when another member dies. Skills scale with 4 -
    /// BossNumber: 1 with all three alive, 3 when alone.
    /// </summary>
    public int BossNumber = 0;
    /// <summary>
    /// Shots fired in the current attack, compared against 4 - BossNumber.
    /// </summary>
    private int AttackN;

    void Start()
    {
        RotationCenter = transform.Find("RotationCenter");

        BossNumber = 3;
        Body = GetComponent<Rigidbody2D>();
        P = GameObject.FindGameObjectWithTag("Player");
        Anim = transform.Find("Sprite").GetComponent<Animator>();
        ShootPoint = transform.Find("Sprite/ShootPoint").transform;
        ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
        // GetComponentsInChildren also returns the WayPoints container's own transform, so the
        // container is a possible target as well.
        WayPoints = GameObject.Find("MiniBoss/WayPoints").GetComponentsInChildren<Transform>();

        Idle = true;
        GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
    }
    /// <summary>
    /// Picks a flee point. A waypoint qualifies if it lies more than 10 units above or below the
    /// player, or more than 20 units left or right, and is also more than 6 units away
    /// horizontally. With the player at (0, 0), (8, 12) qualifies while (3, 12) fails the
    /// horizontal test. One qualifying point is chosen at random; if none qualify, any waypoint is
    /// chosen.
    /// </summary>
    public Transform GetTarget()
    {
        int numFugaP = 0;
        // Rebuilt on every call; only the first numFugaP entries are filled.
        WayPointsFuga = new Transform[WayPoints.Length];
        for(int i = 0; i < WayPoints.Length; i++)
        {
            if(WayPoints[i].position.y > P.transform.position.y + 10 || WayPoints[i].position.y < P.transform.position.y - 10 || WayPoints[i].position.x > P.transform.position.x + 20 || WayPoints[i].position.x < P.transform.position.x - 20)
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
    /// Runs every frame while WasAttacked holds. The first frame clears the idle and attack state
    /// and picks a far waypoint. Later frames push toward it at force 800. After 0.75 s the flee
    /// ends with a random choice of Idle or Attack.
    /// </summary>
    private void GoAway()
    {
        if (Target == false)
        {
            Target = GetTarget();
        }
        // In golden form the timer returns to 0 every half second, so the flee keeps restarting
        // with a fresh target.
        if (P.GetComponent<Player>().IsGoldenForm == true && GoAwayTime >= 0.5f)
        {
            GoAwayTime = 0;
        }
        if(GoAwayTime == 0)
        {
            FinalTransform = transform;

            Body.velocity = new Vector2(0, 0);
            ShootPoint.GetComponent<SpriteRenderer>().enabled = false;

            // With both flags cleared, Update runs neither IdleFunction nor AttackFunction during
            // the flee.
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
            // A new waypoint is chosen when within 2 units of the current one, or when local x
            // leaves the range -9 to 29.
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
            // RotationCenter turns faster here (factor 12) than while idle, and the push follows
            // its right axis.
            RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 12 * Time.deltaTime);
            // Zeroing velocity before each push keeps speed from building up across frames.
            Body.velocity = new Vector2(0, 0);
            Body.AddForce(RotationCenter.transform.right * 800);
        }
        GoAwayTime += Time.deltaTime;
        if(GoAwayTime >= 0.75f)
        {
            Body.velocity = new Vector2(0, 0);
            WasAttacked = false;
            GoAwayTime = 0;
            // Each outcome has about even odds.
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
    /// <summary>
    /// Damage flash: red for the first 0.1 s, then white. At 0.25 s the counter returns to 0, which
    /// stops Update from calling this. A counter still at 0.0001f means a fresh hit and starts a
    /// flee through WasAttacked.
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
    
    void Update()
    {
        if(TimeDamage != 0)
        {
            TackingDamage();
        }

        // A missing or destroyed player object tests as false, so the player is looked up each
        // frame until one exists.
        if(P == false)
        {
            if(GameObject.FindGameObjectWithTag("Player"))
            {
                P = GameObject.FindGameObjectWithTag("Player");
            }
        }
        // Golden form forces WasAttacked, and with it a flee, on every frame it lasts.
        if(P != false)
        {
            if (P.GetComponent<Player>().IsGoldenForm == true)
            {
                WasAttacked = true;
            }
        }
        
        if (WasAttacked)
        {
            GoAway();
        }
        
        if (Death == false)
        {
            if (Attack)
            {
                // Without a player the attack only stops movement and clears the attack layer.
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
            // removed. Members already gone are not found, hence the checks.
            if (GameObject.Find("TriDemonFoice"))
            {
                GameObject.Find("TriDemonFoice").GetComponent<TriDemonFoice>().BossNumber --;
            }
            if(GameObject.Find("TriDemonCajado"))
            {
                GameObject.Find("TriDemonCajado").GetComponent<TriDemonCajado>().BossNumber --;
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Wander state. When TempoIdle is 0 a new waypoint is picked, and the boss steers toward it at
    /// force 400 while facing the player. A leg ends after 1 s or within 1 unit of the target.
    /// After two legs the state switches to Attack. Golden form instead halts the boss and sets
    /// WasAttacked.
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
                // Setting the rotation and then zeroing the Euler angles leaves the body
                // unrotated; only RotationCenter turns toward Rotacao.
                transform.localRotation = Rotacao;
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            AnimationMove();
            if (Target)
            {
                // Turn speed scales with 4 - BossNumber: factor 1 with three members alive, 2 with
                // two, 3 alone.
                RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 4 * Time.deltaTime * (4 - BossNumber));
                Body.velocity = new Vector2(0, 0);
                Body.AddForce(RotationCenter.transform.right * 400);
            }
            

            // Direcionar

            if (transform.position.x > P.transform.position.x)
            {
                // Scale x of 1 when right of the player and -1 when left mirrors the sprite toward
                // it; equal x leaves it unchanged.
                Anim.gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            if (transform.position.x < P.transform.position.x)
            {
                Anim.gameObject.transform.localScale = new Vector3(-1, 1, 1);
            }


            TempoIdle += Time.deltaTime;
            // TempoIdle == 0 on the next call picks the next waypoint.
            if (TempoIdle > 1 || Vector2.Distance(Target.position, transform.position) < 1)
            {
                IdleN++;
                TempoIdle = 0;
                Body.velocity = new Vector2(0, 0);
                // Two finished legs, for example two 1 s timeouts, hand over to Attack.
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
    /// The boss holds still with the attack layer on and fires one shot per second at the player
    /// until 4 - BossNumber shots are out, then returns to Idle. Golden form hides the shoot point
    /// and sets WasAttacked instead.
    /// </summary>
    void AttackFunction()
    {
        Anim.SetLayerWeight(1, 1);
        Anim.SetInteger("Attack", 1);
        if (P.GetComponent<Player>().IsGoldenForm == true)
        {
            ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
            WasAttacked = true;
        }
        else
        {
            Body.velocity = new Vector2(0, 0);
            TempoAttack += Time.deltaTime;
            // After 0.25 s the shoot point sprite is shown, and it stays on until the attack ends.
            if (TempoAttack >= 0.25f)
            {
                ShootPoint.GetComponent<SpriteRenderer>().enabled = true;
                if (P.GetComponent<Player>().IsGoldenForm == true)
                {
                    AttackN = 0;
                    ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
                    TempoAttack = 0;
                    Attack = false;
                    Idle = true;
                }
            }
            // Shot count per attack: with all three alive, one shot after 1 s; with one member
            // left, shots at about 1, 2 and 3 s. In that case the first two are paraliser bullets
            // and the third is a persecutor ball.
            if (TempoAttack >= 1f && AttackN < (4 - BossNumber))
            {
                TempoAttack = 0;
                AttackN++;
                float z = Mathf.Atan2(P.transform.position.y - ShootPoint.transform.position.y, P.transform.position.x - ShootPoint.transform.position.x) * Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, z);
                // Slerp clamps t to [0, 1], so t = 40 turns the shoot point fully toward the
                // player at once.
                ShootPoint.transform.rotation = Quaternion.Slerp(ShootPoint.transform.rotation, Rotacao, 40);
                GameObject FireShot = ParaliserBullet;
                if(AttackN < 3)
                {
                FireShot = Instantiate(ParaliserBullet, ShootPoint.position, ShootPoint.rotation);
                }
                if(AttackN >= 3)
                {
                    Instantiate(PersecutorBall, ShootPoint.position, ShootPoint.rotation);
                }
                    // FireShot holds the spawned paraliser bullet for shots one and two.
                    FireShot.GetComponent<Rigidbody2D>().AddForce(FireShot.transform.right * 700);

            }
            // After the last shot, the attack animation is cleared and the counters reset before
            // the boss returns to Idle.
            if(AttackN >= (4 - BossNumber))
            {
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Attack", 0);
                AttackN = 0;
                ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
                TempoAttack = 0;
                Attack = false;
                Idle = true;
            }
        }
    }
    /// <summary>
    /// Picks the movement animation from horizontal velocity relative to the player: "Animation" 1
    /// while moving toward the player's side, 2 while moving away. It also turns off the attack
    /// layer. Zero velocity or equal x leaves the animator unchanged.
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
