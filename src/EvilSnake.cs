/*
 * Runs the snake boss fight. Update first plays a 3 s introduction with battle music, a message
 * and the player held in Talking, and shows the life bar at the end. After that it cycles attacks
 * through flags: Rain sets AttackLaser, Laser sets Tired, TiredMoment sets AttackFlame, and Flame
 * sets AttackRain again, each clearing its own flag when done. Each phase keeps its own timer,
 * while Rain and Flame share AttackStep and each resets it to 0 when it finishes. A nonzero
 * TimeDamage drives a hit sound and red flash. Once Death is set, the attack loop stops and a
 * death sequence plays on the TimeDeath timer.
 */
using UnityEngine;

public class EvilSnake : MonoBehaviour
{
    public Animator Anim;
    private Transform ShootPoint;
    public bool AttackLaser;
    public bool AttackRain;
    public bool AttackFlame;
    public bool Tired;
    public bool Death;
    public float TimeDeath;
    private float TimeRain;
    private float TimeLaser;
    private float TimeFlame;
    private float TimeTired;
    public float TimeDamage;
    private int AttackStep;
    public GameObject ColliderHead;
    private GameObject LaserObj;
    public GameObject BulletRain;
    public GameObject FlameEmiter;
    public Transform ShootPointFEmiter;
    private Quaternion Rotacao;
    public GameObject P;
    public MetalDoor DoorToOpen;

    private float TimeWait;
    private int NPresentation;
    public AudioClip PresentationSound;
    public AudioClip[] HitSound;
    public AudioClip[] CastSpellSounds;
    public AudioSource ASource;
    public AudioClip LaserSound;
    public FlameEmission[] FireGrounds;

    public GameObject RingBase;
    public GameObject Message;
    public ManagerUI MUI;
    public AudioClip BattleMusic;

    // Start is called before the first frame update
    void Start()
    {
        // Start looks up the canvas UI, the Player-tagged object and named children under the
        // animator's object; each lookup expects that name to exist.
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        Message = GameObject.Find("Canvas").GetComponent<ManagerUI>().Message;
        P = GameObject.FindGameObjectWithTag("Player");
        Anim = GetComponentInChildren<Animator>();
        RingBase = Anim.transform.Find("BaseGolen02").gameObject;
        ShootPoint = Anim.transform.Find("ShootPoint");
        // The shoot point, laser and flame emitter all start hidden and the laser collider
        // disabled, so only Rain, enabled here, acts first.
        ShootPoint.gameObject.SetActive(false);
        AttackRain = true;
        LaserObj = Anim.transform.Find("LaserGolen").gameObject;
        LaserObj.GetComponent<BoxCollider2D>().enabled = false;
        LaserObj.SetActive(false);
        FlameEmiter = Anim.transform.Find("FlameEmission").gameObject;
        ShootPointFEmiter = FlameEmiter.transform.Find("StartPoint");
        FlameEmiter.SetActive(false);
        BattleMusic = (AudioClip)Resources.Load("Musics/Battle-of-the-Ancients");
    }

    // Update is called once per frame
    void Update()
    {
        // The first 3 s of TimeWait belong to the introduction; no attack, damage or death logic
        // runs until then.
        if (TimeWait < 3)
        {
            Presentation();
        }
        else
        {
            if (!Death)
            {
                if (TimeDamage != 0)
                {
                    TackingDamage();
                }

                if (AttackRain)
                {
                    Rain();
                }

                if (AttackLaser)
                {
                    Laser();
                }

                if (AttackFlame)
                {
                    Flame();
                }

                if (Tired)
                {
                    TiredMoment();
                }
            }

            if (Death)
            {
                // Setup runs only on the first death frame, while TimeDeath is still 0. It applies
                // a red tint and the flame layer, hides the life bar, activates the head collider,
                // stops the ring animator and switches off the ground fires.
                if (TimeDeath == 0)
                {
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                    Anim.SetLayerWeight(1, 1.0f);
                    Anim.Play("EvilSnakeFlame", 1, 0.25f);
                    GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject.SetActive(false);
                    ColliderHead.SetActive(true);
                    RingBase.GetComponent<Animator>().speed = 0;
                    FireGrounds[0].CanEmit = false;
                    FireGrounds[1].CanEmit = false;
                    FireGrounds[2].CanEmit = false;
                }
                TimeDeath = TimeDeath + Time.deltaTime;
                // The door is told to open on every death frame, not just once.
                DoorToOpen.OpedDoor();
                // Between 1.5 and 3 s the sinking animation starts, and the jump to 10 makes this
                // block run once. The Animator is then disabled when TimeDeath passes 10.5, about
                // 0.5 s later.
                if (TimeDeath > 1.5 && TimeDeath < 3)
                {
                    RingBase.GetComponent<Animator>().speed = 0;
                    TimeDeath = 10;
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    Anim.SetLayerWeight(1, 1.0f);
                    Anim.Play("EvilSnakeDowing", 1, 0.0f);
                }
                if (TimeDeath > 10.5)
                {
                    Anim.enabled = false;
                }
            }
        }
    }

    private void Presentation()
    {
        // TimeWait is 0 only on the first call. That call starts the battle music at the saved
        // MusicVolume on the camera's AudioSource, shows the message and sets Player.Talking.
        if (TimeWait == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().clip = BattleMusic;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
            Message.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = "Defeat the demon snake!";
            Message.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 190);
            Message.SetActive(true);
            P.GetComponent<Player>().Talking = true;
            Anim.Play("EvilSnakeUping", 0, 0);

        }
        // NPresentation counts the intro stages: 0 until the sound at 0.5 s, 1 until the close at
        // 3 s, then 2.
        if (TimeWait >= 0.5 && NPresentation == 0)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(PresentationSound);
            Anim.SetLayerWeight(1, 1.0f);
            NPresentation++;
            Anim.Play("EvilSnakeFlame", 1, 0);
        }
        TimeWait = TimeWait + Time.deltaTime;

        // This check runs after TimeWait has grown, so the intro closes on the frame TimeWait
        // reaches 3, and from the next frame Update stops calling Presentation.
        if (TimeWait >= 3 && NPresentation == 1)
        {
            Message.SetActive(false);
            NPresentation++;
            P.GetComponent<Player>().Talking = false;
            MUI.LifeBoss.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
            MUI.LifeBoss.SetActive(true);
        }
    }

    private void TackingDamage()
    {
        // The sound plays only on a hit's first frame, while TimeDamage still holds exactly
        // 0.00001f. The integer Random.Range(0,3) picks index 0, 1 or 2, so HitSound needs at
        // least three clips.
        if (TimeDamage == 0.00001f)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(HitSound[Random.Range(0,3)]);
        }

        TimeDamage = TimeDamage + Time.deltaTime;
        if (TimeDamage >= 0 && TimeDamage < 0.1)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        // Returning to 0 makes Update stop calling this until the next hit.
        if (TimeDamage >= 0.1f)
        {
            TimeDamage = 0f;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }

    private void TiredMoment()
    {
        // At 0 the head collider turns on and the ring stops. Between 3 and 3.5 s the flame pose
        // and sound start and the head collider turns off, and the jump to 10 makes that block run
        // once. Past 12.5, another 2.5 s later, the ground fires resume and Flame takes over.
        if (TimeTired == 0)
        {
            ColliderHead.SetActive(true);
            RingBase.GetComponent<Animator>().speed = 0;
            Anim.SetLayerWeight(1, 1.0f);
            Anim.Play("EvilSnakeTired", 1, 0);
        }
        TimeTired = TimeTired + Time.deltaTime;
        if (TimeTired > 3 && TimeTired < 3.5)
        {
            Anim.SetLayerWeight(1, 1.0f);
            Anim.Play("EvilSnakeFlame", 1, 0);
            TimeTired = 10;
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(PresentationSound);
            ColliderHead.SetActive(false);
        }
        if (TimeTired > 12.5)
        {
            FireGrounds[0].CanEmit = true;
            FireGrounds[1].CanEmit = true;
            FireGrounds[2].CanEmit = true;
            RingBase.GetComponent<Animator>().speed = 1;
            Tired = false;
            TimeTired = 0;
            AttackFlame = true;
        }
    }

    private void Flame()
    {
        // The flame pose starts only on the phase's first frame, but the emitter's spawn animation
        // is restarted from 0 on every frame.
        if(TimeFlame == 0)
        {
            Anim.SetLayerWeight(1, 1.0f);
            Anim.Play("EvilSnakeFlame", 1, 0);
        }
        ShootPointFEmiter.GetComponent<Animator>().SetLayerWeight(1, 1.0f);
        ShootPointFEmiter.GetComponent<Animator>().Play("SpawnNormalFlame", 1, 0);
        this.TimeFlame = this.TimeFlame + Time.deltaTime;
        // The angle to the player, in degrees, is measured from ShootPoint. Slerp with 0.1 turns
        // the emitter a tenth of the remaining way each frame, so it trails a moving player.
        float rotZ = Mathf.Atan2((P.transform.position.y - ShootPoint.transform.position.y), (P.transform.position.x - ShootPoint.transform.position.x)) * Mathf.Rad2Deg;
        Rotacao = Quaternion.Euler(0.0f, 0.0f, rotZ);
        ShootPointFEmiter.transform.rotation = Quaternion.Slerp(ShootPointFEmiter.transform.rotation, Rotacao, 0.1f);
        // Each burst runs TimeFlame from 1 to 1.25 with the emitter on and from 1.25 to 1.75 off,
        // then drops back to 1 with AttackStep one higher. That gives five bursts after the first
        // 1 s wait, about 4.75 s in all.
        if (TimeFlame > 1 && AttackStep < 5)
        {
            if (TimeFlame > 1.25f)
            {
                FlameEmiter.SetActive(false);
                if (TimeFlame > 1.75f)
                {
                    AttackStep++;
                    TimeFlame = 1;
                }
            }
            if (TimeFlame < 1.25f)
            {
                // The cast sound plays only when the emitter was inactive, which is the first
                // frame of each burst.
                if (FlameEmiter.activeSelf == false)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(CastSpellSounds[Random.Range(0,3)]);
                }
                FlameEmiter.SetActive(true);
            }
            FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
            
        }

        // The fifth burst resets TimeFlame to 1, so it rises to 1.5 here before the phase hands
        // over to Rain, about 0.5 s of rest.
        if (AttackStep >= 5)
        {
            Anim.SetInteger("Animation", 0);
            Anim.SetLayerWeight(1, 0.0f);
            FlameEmiter.SetActive(false);
            FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
            if (TimeFlame > 1.5f)
            {
                AttackStep = 0;
                AttackFlame = false;
                TimeFlame = 0;
                AttackRain = true;
            }
        }
    }

    private void Laser()
    {
        // Laser timeline: the sprite blinks from 0.5 to 1 s, SnakeBurst is 1 until 1.16, 2 until 2
        // and then 3. Each of the last two states plays a sound, and the phase ends at 2.25 s.
        if (TimeLaser == 0)
        {
            Anim.SetLayerWeight(1, 1.0f);
            Anim.Play("EvilSnakeLaser", 1, 0);
        }
        TimeLaser = TimeLaser + Time.deltaTime;
        if (TimeLaser > 0.5f && TimeLaser < 1)
        {
            LaserObj.SetActive(true);
            LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 0);

            // Blink rule: TimeLaser is rounded to a tenth and multiplied by 10; even values hide
            // the sprite and odd ones show it. For example, 0.6 gives 6 (hidden) and 0.7 gives 7
            // (shown), so the sprite toggles every 0.1 s.
            if (System.Math.Round(TimeLaser, 1) * 10 % 2 == 0 && LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == true)
            {

                LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }

            if(System.Math.Round(TimeLaser, 1) * 10 % 2 != 0 && LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == false)
            {
                LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        if (TimeLaser > 1)
        {
            // The sprite is forced visible once blinking ends, whatever state the last blink frame
            // left it in.
            LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            if (TimeLaser > 1 && TimeLaser < 1.16f)
            {
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 1);
            }

            if (TimeLaser > 1.16f && TimeLaser < 2)
            {
                // The sound plays only on the frame the state first changes to 2 or 3, because it
                // checks the previous value before setting the new one.
                if(LaserObj.GetComponentInChildren<Animator>().GetInteger("SnakeBurst") != 2)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(LaserSound);
                }
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 2);
            }

            if (TimeLaser > 2)
            {
                if (LaserObj.GetComponentInChildren<Animator>().GetInteger("SnakeBurst") != 3)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(LaserSound);
                }
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 3);
            }

            // The hitting collider is live only from 1.4 to 1.8 s, a 0.4 s window inside burst
            // state 2.
            if(TimeLaser >= 1.4f && TimeLaser < 1.8f)
            {
                LaserObj.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                LaserObj.GetComponent<BoxCollider2D>().enabled = false;
            }

            if (TimeLaser > 2.25)
            {
                // The ground fires go off for the tired phase, and TiredMoment turns them back on.
                ASource.Stop();
                AttackLaser = false;
                LaserObj.GetComponent<BoxCollider2D>().enabled = false;
                LaserObj.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 0);
                LaserObj.SetActive(false);
                TimeLaser = 0;
                FireGrounds[0].CanEmit = false;
                FireGrounds[1].CanEmit = false;
                FireGrounds[2].CanEmit = false;
                Tired = true;
            }

        }
    }

    /// <summary>
    /// Rain attack: after a 0.25 s start, fires one bullet every 0.25 s until AttackStep reaches 16,
    /// then rises back and idles before switching to the laser.
    /// </summary>
    private void Rain()
    {
        if (TimeRain < 0.25f && AttackStep == 0)
        {
            Anim.SetLayerWeight(1, 1.0f);
            Anim.Play("EvilSnakeDowing", 1, 0);
            // AttackStep is 1 after the opening pose, so 15 bullets fire before it reaches 16.
            AttackStep++;
        }
        TimeRain = TimeRain + Time.deltaTime;
        // The shoot point is put back at this fixed local position on every frame.
        ShootPoint.transform.localPosition = new Vector3 (-0.41f, 1.76f, 0);
        if (TimeRain >= 0.25f && AttackStep < 16)
        {
            ShootPoint.gameObject.SetActive(true);
            ShootPoint.GetComponent<Animator>().SetLayerWeight(1, 1.0f);
            ShootPoint.GetComponent<Animator>().Play("SpawnNormalFlame", 1, 0);
            // AttackStep 1 marks the first shot, which also switches to the rain pose.
            if (AttackStep == 1)
            {
                Anim.SetLayerWeight(1, 1.0f);
                Anim.Play("EvilSnakeRain", 1, 0);
            }
            GameObject B;
            B = Instantiate(BulletRain, ShootPoint.position, ShootPoint.rotation * new Quaternion(0, 0, 0, 1));
            // Random x factor from 0.1 to 1.5 spreads the bullets over different distances; the
            // speeds are what a 1/60 s frame gave (the game runs at 60 frames a second), whatever
            // the frame rate.
            B.GetComponent<Rigidbody2D>().velocity = new Vector2(-600 / 60f * Random.Range(0.1f, 1.5f), 550 / 60f);
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(CastSpellSounds[Random.Range(0, 3)]);
            TimeRain = 0;
            AttackStep++;
        }
    
        // After the last shot, TimeRain keeps counting from its reset to 0: the rise starts at 1.5
        // s, and at 2 s the snake idles and switches to the laser.
        if (AttackStep >= 16)
        {
            ShootPoint.gameObject.SetActive(false);
            // Incrementing AttackStep to 17 keeps the rise animation from restarting later.
            if (TimeRain >= 1.5f && AttackStep == 16)
            {
                AttackStep++;
                Anim.SetLayerWeight(1, 1.0f);
                Anim.Play("EvilSnakeUping", 1, 0);
            }
            if (TimeRain >= 2)
            {
                Anim.SetLayerWeight(1, 0.0f);
                Anim.Play("EvilSnakeIdle", 0, 0);
                TimeRain = 0;
                AttackRain = false;
                // AttackStep returns to 0 because Flame and the next Rain count from it.
                AttackStep = 0;
                AttackLaser = true;
            }
        }
    }
}
