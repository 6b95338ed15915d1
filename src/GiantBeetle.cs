/*
 * Runs the GiantBeetle boss in three stages: a two-second intro, then a repeating attack cycle,
 * then a flashing transformation once its body component sets Death. Update plays the intro, runs
 * the damage flash, detects a wall ahead through the Nose linecast, and advances the timed shout
 * and recoil phases. FixedUpdate acts on the phase flags in a loop: Shout leads to ShootAttack,
 * and four venom shots lead to WalkAttack. The charge ends when the nose meets ground, which sets
 * Baque, and three seconds of Baque lead back to Shout. BodyGiantBeetle shares state with it
 * through the public Death and TimeDamage fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GiantBeetle : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;
    bool GroundA;
    bool GroundB;
    /// <summary>
    /// Set each frame after the intro from a linecast from the boss to Nose on the Ground layer;
    /// true means the boss has run into a wall ahead.
    /// </summary>
    public bool NoseBaque;
    public bool Shout;
    bool WalkAttack;
    public bool ShootAttack;
    /// <summary>
    /// Recoil phase after hitting a wall: FixedUpdate hops the boss, and TimeBaque counts three
    /// seconds before the shout starts.
    /// </summary>
    bool Baque;
    [HideInInspector]
    public bool Death;
    GameObject Player;
    public GameObject Burst;

    public Transform Nose;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    public Transform ShootPoint;

    /// <summary>
    /// Time since the last venom shot; a shot fires once it reaches 1.2, and the phase ends 1.5
    /// after the fourth shot.
    /// </summary>
    public float TimeAttack;
    /// <summary>
    /// Counts only while WalkAttack is set and is cleared when a wall ends the charge; the run
    /// itself starts at 2.
    /// </summary>
    float TimeWalkAttack;
    /// <summary>
    /// Zero means no recoil is under way; FixedUpdate seeds it with 0.001 so Update begins
    /// counting, and it returns to 0 after three seconds.
    /// </summary>
    float TimeBaque;
    /// <summary>
    /// Nonzero means the shout phase is running; Update counts it to 1 and then switches to
    /// shooting.
    /// </summary>
    public float TimeShout;
    public float TimeTransform;
    /// <summary>
    /// Facing as -1 for left or 1 for right, used to sign the charge speed; it is set together with
    /// the child sprite's x scale, which is 1 when facing left and -1 when facing right.
    /// </summary>
    int Direction;
    int Velocity;

    public GameObject VenomBall;
    public GameObject TransformEffect;
    /// <summary>
    /// Venom balls fired in the current shoot phase, from 0 up to 4.
    /// </summary>
    int NShoot;
    [HideInInspector]
    public float TimeDamage;

    //Material
    public Material WhiteMaterial;
    /// <summary>
    /// Replaced in Start with the material of the first SpriteRenderer found in the children; the
    /// death flashing swaps between it and WhiteMaterial.
    /// </summary>
    public Material NormalMaterial;
    public AudioClip[] SoundHit;

    /// <summary>
    /// Seconds since the intro began; Update plays the intro until this reaches 2 and only then
    /// runs the fight.
    /// </summary>
    float PresentationTime;
    ManagerUI MUI;

    public GameObject DoorToOpen;
    public AudioClip BattleMusic;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        Direction = 1;
        // A nonzero seed starts the shout phase as soon as the intro ends, so the fight opens with
        // a shout followed by shooting.
        TimeShout = 0.001f;
        NormalMaterial = GetComponentInChildren<SpriteRenderer>().material;
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        // Loaded from a Resources path and set as the camera's music in the first intro frame.
        BattleMusic = (AudioClip)Resources.Load("Musics/Battle-of-the-Ancients");
    }

    // Update is called once per frame
    void Update()
    {
        if (PresentationTime < 2)
        {
            // Only the very first frame has exactly 0, so the music, message and facing are set up
            // once.
            if (PresentationTime == 0)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().clip = BattleMusic;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
                // Talking stays set until the intro passes 1.5 seconds, where it is cleared.
                Player.GetComponent<Player>().Talking = true;
                if (Player.transform.position.x < gameObject.transform.localPosition.x)
                {
                    transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
                else
                {
                    transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
                MUI.Message.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Defeat the giant beetle!";
                MUI.Message.gameObject.SetActive(true);
                MUI.Message.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 170);
                Anim.SetInteger("Walk", 0);
            }
            // Between 0.5 and 1.5 seconds animation layer 1 is turned on; the shout and shoot
            // phases use the same layer later.
            if (PresentationTime > 0.5f && PresentationTime < 1.5f)
            {
                Anim.SetLayerWeight(1, 1);
            }

            // Runs on every frame from 1.5 to 2 seconds, so these settings are reapplied until the
            // fight starts.
            if (PresentationTime > 1.5f)
            {
                Anim.SetLayerWeight(1, 0);
                MUI.Message.gameObject.SetActive(false);
                Player.GetComponent<Player>().Talking = false;
                MUI.LifeBoss.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
                MUI.LifeBoss.SetActive(true);
            }
            PresentationTime += Time.deltaTime;
        }
        else
        {
            // A positive TimeDamage, set by the body component on a hit, means a flash is in
            // progress.
            if (TimeDamage > 0)
            {
                TackingDamage();
            }
            /*
            Parede na frente
            */

            NoseBaque = Physics2D.Linecast(transform.position, Nose.position, 1 << LayerMask.NameToLayer("Ground"));

            GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));
            GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground"));
            // While alive, a wall at the nose cancels a charge and starts recoil; clearing
            // TimeWalkAttack makes the next charge begin its wind-up from zero.
            if (!Death)
            {
                if (NoseBaque)
                {
                    Baque = true;
                    WalkAttack = false;
                    TimeWalkAttack = 0;
                }
            }

            // The phase flags are cleared at the end of this block, so from the next frame on the
            // transformation sequence below runs.
            if (Death)
            {
                // Called on every frame while dead.
                Achievements.SetAchievement("BEETLE_KILLER");
                transform.Find("Sprites/Body").gameObject.SetActive(false);
                if (!WalkAttack && !ShootAttack && !Shout && !Baque)
                {
                    // During the first second the sprites alternate between white and normal in
                    // 0.1-second slices; after one second the transformation effect is spawned.
                    TimeTransform += Time.deltaTime;
                    Anim.SetInteger("Attack", 1);
                    Anim.SetLayerWeight(1, 1);
                    Anim.SetLayerWeight(2, 0);
                    if (TimeTransform > 1f)
                    {
                        // Spawns the transformation effect while the sprites show the normal
                        // material, switching them to white and handing the effect this object as
                        // FirstForm.
                        if (transform.Find("Sprites").GetComponent<SpriteRenderer>().material == NormalMaterial)
                        {
                            transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
                            GameObject g = Instantiate(TransformEffect, transform.position, transform.rotation);
                            g.gameObject.GetComponent<TransformationEffect>().i = 0;
                            g.gameObject.GetComponent<TransformationEffect>().FirstForm = gameObject;
                        }

                    }
                    else if (TimeTransform > 0 && TimeTransform < 0.1f ||
                    TimeTransform > 0.2f && TimeTransform < 0.3f ||
                    TimeTransform > 0.4f && TimeTransform < 0.5f ||
                    TimeTransform > 0.6f && TimeTransform < 0.7f ||
                    TimeTransform > 0.8f && TimeTransform < 0.9f)
                    {
                        // Worked example: at TimeTransform 0.25 the sprites are white and at 0.35
                        // normal, giving five white flashes in the first second.
                        transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
                    }
                    else
                    {
                        transform.Find("Sprites").GetComponent<SpriteRenderer>().material = NormalMaterial;
                    }
                }
                Shout = false;
                Baque = false;
                WalkAttack = false;
                ShootAttack = false;
                Anim.SetInteger("Walk", 0);
                // Zeroing velocity every frame keeps the dying boss in place.
                Body.velocity = new Vector2(0f, 0f);
            }

            // Alive logic: the recoil timer hands over to the shout, and the shout timer hands
            // over to shooting.
            if (!Death)
            {
                if (Player)
                {
                    if (TimeBaque != 0)
                    {

                        TimeBaque += Time.deltaTime;
                        if (TimeBaque >= 3)
                        {
                            // A second upward hop ends the three-second recoil, and the boss then
                            // turns to the player and starts shouting.
                            Body.velocity = new Vector2(0, 40);
                            Baque = false;
                            TimeBaque = 0;
                            Shout = true;
                            TimeShout = 0.001f;
                            if (Player.transform.position.x < gameObject.transform.localPosition.x)
                            {
                                transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                                Direction = -1;
                            }
                            else
                            {
                                transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                                Direction = 1;
                            }
                        }
                    }

                    if (TimeShout != 0)
                    {
                        Shout = true;
                        TimeShout += Time.deltaTime;
                        // After one second of shouting, TimeAttack is cleared so the first venom
                        // shot waits a full 1.2 seconds.
                        if (TimeShout >= 1)
                        {
                            TimeAttack = 0;
                            ShootAttack = true;
                            Shout = false;
                            TimeShout = 0;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies movement and animation for whichever phase flags are set; no flag is set during the
    /// intro, so nothing happens here until it ends.
    /// </summary>
    private void FixedUpdate()
    {
        if (WalkAttack)
        {
            // On the first step of a charge the boss turns to the player; between 0.5 and 1
            // seconds it turns again while layer 1 plays.
            if (TimeWalkAttack == 0)
            {
                Anim.SetLayerWeight(1, 0);
                if (Player.transform.position.x < gameObject.transform.localPosition.x)
                {
                    transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
                else
                {
                    transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
            }

            if (TimeWalkAttack >= 0.5f && TimeWalkAttack <= 1f)
            {
                print("gritando");
                Anim.SetLayerWeight(1, 1);
                if (Player.transform.position.x < gameObject.transform.localPosition.x)
                {
                    transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
                else
                {
                    transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
            }

            // Clearing ShootAttack here keeps the shoot and charge phases from running together.
            ShootAttack = false;
            TimeWalkAttack += Time.deltaTime;
            if (TimeWalkAttack >= 1 && TimeWalkAttack < 1)
            {

                Anim.SetLayerWeight(1, 1);
                Anim.SetInteger("Walk", 0);
            }
            // After a two-second wind-up the boss runs at 20 units per second toward the side
            // chosen last, until the nose linecast ends the charge.
            if (TimeWalkAttack >= 2)
            {
                Body.velocity = new Vector2(20 * Direction, Body.velocity.y);
                Anim.SetLayerWeight(1, 0);
                Anim.SetLayerWeight(2, 0);
                Anim.SetInteger("Walk", 1);
            }
        }

        if (Baque)
        {
            // The first recoil step shakes the camera and launches the boss upward at speed 40;
            // the 0.001 seed hands the count over to Update.
            if (TimeBaque == 0)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                TimeBaque = 0.001f;
                Body.velocity = new Vector2(0, 40);
            }
            Anim.SetLayerWeight(2, 1);
        }

        if (Shout)
        {
            if (Player.transform.position.x < gameObject.transform.localPosition.x)
            {
                transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            else
            {
                transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            // Horizontal motion stops while shouting, and the vertical velocity is kept.
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(1, 1);
        }

        if (ShootAttack)
        {
            TimeAttack += Time.deltaTime;
            Anim.SetLayerWeight(1, 1);
            Anim.SetInteger("Walk", 0);
            Anim.SetInteger("Attack", 1);
            // Timing example: with a shot every 1.2 seconds, the fourth fires about 4.8 seconds
            // into the phase and the charge begins about 1.5 seconds later.
            if (TimeAttack >= 1.2f && NShoot < 4)
            {
                if (Player.transform.position.x < gameObject.transform.localPosition.x)
                {
                    transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
                else
                {
                    transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
                Anim.SetLayerWeight(1, 1);
                Anim.SetInteger("Walk", 0);
                if (TimeAttack >= 1 && NShoot < 4)
                {
                    NShoot++;
                    GameObject g = Instantiate(VenomBall, ShootPoint.transform.position, ShootPoint.transform.rotation);
                    // The shot takes the negated scale of the Sprites object, so its sign follows
                    // the boss's facing.
                    g.transform.localScale = transform.Find("Sprites").transform.localScale * -1;
                    TimeAttack = 0;
                }
            }

            // After the fourth shot and a 1.5-second pause, the shot count resets and the charge
            // phase takes over.
            if (NShoot >= 4 && TimeAttack >= 1.5f)
            {
                Anim.SetInteger("Walk", 0);
                Anim.SetLayerWeight(1, 0);
                Anim.SetInteger("Attack", 0);
                NShoot = 0;

                WalkAttack = true;
                ShootAttack = false;
            }
        }
    }

    /// <summary>
    /// Tints the Anim object's sprite red for about 0.1 seconds after a hit. On the first call,
    /// while TimeDamage still holds the exact value set by the body, it plays clip 3 if the boss is
    /// already dead.
    /// </summary>
    void TackingDamage()
    {
        if (TimeDamage == 0.00001f && Death)
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GetComponent<AudioSource>().PlayOneShot(SoundHit[3]);
        }
        TimeDamage += Time.deltaTime;
        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        if (TimeDamage >= 0.1f)
        {
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
        }
    }
}
