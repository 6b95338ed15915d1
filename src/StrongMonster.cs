/*
 * Drives a ground enemy that patrols between walls and, when the player lingers in its trigger,
 * performs a timed leap toward the player that ends in a ground strike. Update handles freezing,
 * wall and floor probes, death and the switch between walking and attacking. FixedUpdate moves it
 * while walking and runs the attack phases from TimeAttack. TimeWalk counts time since the last
 * attack ended and must exceed 1 s before presence is registered or an attack starts. The body
 * collider is disabled during the leap and restored on landing or when frozen.
 */
using UnityEngine;
public class StrongMonster : MonoBehaviour
{
    #region Comportamento
    /// <summary>
    /// A stopped monster faces left and is never set walking by Update or thaw, but it can still
    /// attack.
    /// </summary>
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    bool WallA;
    bool WallB;
    bool GroundA;
    bool GroundB;
    [HideInInspector]
    public bool Walk;
    float TimeWalk;
    bool Attack;
    [HideInInspector]
    public bool Death;
    GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    bool PlayerPresence;
    public Transform WallCheck;
    public Transform WallCheck2;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    float TimeAttack;
    /// <summary>
    /// Seconds spent on the ground after the 2 s mark; the attack ends once this passes 1 s.
    /// </summary>
    float TimeAttackLimit;
    public AnimationCurve CurveAttack;
    int Direction; // 1 Right -1 Left
    public int InitialDirection;
    /// <summary>
    /// Recorded while aiming, so an unchanged height later means the monster is still on the ground
    /// and may launch.
    /// </summary>
    Vector3 GroundPosition;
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
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
        // As with the sprite scale elsewhere, scale x -1 pairs with Direction 1, which faces
        // right.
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
        if (Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            ColliderAttack.SetActive(false);
            // The leap disables the body collider, so freezing turns it back on along with the
            // other freeze changes.
            GetComponent<PolygonCollider2D>().enabled = true;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // The last second of the freeze jitters 0.05 units, switching sides every tenth of a
            // second by the parity of the rounded time.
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
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                // After thaw, Walk is restored unless the monster is set as stopped.
                Walk = !Stoped;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        // The wall probes test Ground and EnemyWall, while the floor probes below test only
        // Ground.
        if (Physics2D.Linecast(transform.position, WallCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, WallCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            WallA = true;
        }
        else
        {
            WallA = false;
        }
        if (Physics2D.Linecast(transform.position, WallCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, WallCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            WallB = true;
        }
        else
        {
            WallB = false;
        }
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")))
        {
            GroundA = true;
        }
        else
        {
            GroundA = false;
        }
        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }
        if (Death)
        {
            #region Dinheiro/Barra
            // The active LifePoint child is a one-shot guard: it is turned off after the loot, so
            // the effects run only in the first Death frame.
            if (transform.Find("LifePoint").gameObject.activeSelf)
            {

                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);
                GameObject Som = new GameObject();
                Som.AddComponent<AudioSource>();
                Som.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Som.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Som, 2);
                GetComponent<LootSpawn>().Spawn();
                Walk = false;
                Attack = false;
                transform.Find("LifePoint").gameObject.SetActive(false);

            }
            #endregion
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }
        if (!PlayerPresence && !Death && !Stoped && !Frozed)
        {
            Walk = true;
        }
        // An attack starts only after more than 1 s of walking since the last one, and only when
        // no attack is running.
        if (PlayerPresence && TimeAttack == 0 && !Death && TimeWalk > 1 && !Frozed)
        {
            Walk = false;
            Attack = true;
        }
    }
    void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate returns the fixed step, so these timers advance once
        // per physics step.
        TimeWalk += Time.deltaTime;
        if (Walk)
        {
            // WallA forces the monster right and WallB forces it left; if both probes hit, left
            // wins because it is applied last.
            if (WallA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if (WallB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetInteger("Walk", 1);
            Anim.SetLayerWeight(1, 0);
        }
        if (Attack)
        {
            // TimeAttack is still 0 only on the first attack step, since it grows after these
            // checks.
            if (TimeAttack == 0)
            {
                Anim.SetInteger("Attack", 1);
                Anim.SetLayerWeight(1, 1);
            }
            Anim.SetLayerWeight(1, 1);
            // From 0.01 s to 0.5 s it stands still, faces the player and records its grounded
            // position.
            if (TimeAttack < 0.5f && TimeAttack > 0.01f)
            {
                Body.velocity = new Vector2(0, Body.velocity.y);
                Anim.SetInteger("Attack", 0);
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
                GroundPosition = transform.position;
            }
            // From 0.5 s to 1 s it launches at (14·Direction, 35) while its height still matches
            // the recorded one. Once it rises it stops re-launching.
            if (TimeAttack >= 0.5 && TimeAttack < 1)
            {
                if (GroundPosition.y == transform.position.y)
                {
                    GetComponent<PolygonCollider2D>().enabled = false;
                    if(Direction == -1 || Direction == 1)
                    {
                        Body.velocity = new Vector2(14 * Direction, 35);
                    }
                }
                // From 0.6 s the body collider comes back as soon as a floor probe touches ground.
                if(TimeAttack >= 0.6f)
                {
                    if(GroundB || GroundA)
                    GetComponent<PolygonCollider2D>().enabled = true;
                }  
            }
            // After landing from 1 s on, the strike collider is activated and horizontal motion
            // stops.
            if (TimeAttack >= 1)
            {
                if (GroundB || GroundA)
                {
                    GetComponent<PolygonCollider2D>().enabled = true;
                    ColliderAttack.SetActive(true);
                    Body.velocity = new Vector2(0, Body.velocity.y);
                    Anim.SetInteger("Attack", 1);
                }

            }
            TimeAttack += Time.deltaTime;
            // Ending needs 2 s of TimeAttack plus more than 1 s on the ground after that, so an
            // attack lasts at least about 3 s.
            if (TimeAttack >= 2)
            {
                if (GroundB || GroundA)
                {
                    TimeAttackLimit += Time.deltaTime;
                    if (TimeAttackLimit > 1.0)
                    {
                        ColliderAttack.SetActive(false);
                        Attack = false;
                        TimeWalk = 0;
                        TimeAttack = 0;
                        TimeAttackLimit = 0;
                        // Resetting TimeWalk and presence begins the cooldown before the next
                        // attack.
                        PlayerPresence = false;
                        Anim.SetInteger("Attack", 1);
                    }
                }
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Presence is ignored during the 1 s cooldown after an attack.
            if (TimeWalk > 1)
            {
                PlayerPresence = true;
            }
        }
    }
}
