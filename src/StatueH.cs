/*
 * Runs a stationary hazard in one of two modes chosen by IsFlameEmit: a flame emitter that
 * alternates timed bursts and pauses, or a shooter that fires from its first child at a fixed
 * period. Start hides the eye sprite and the shoot point and applies defaults. Update acts only
 * when the player exists and, where a check applies, is in range. Both modes call BlinkEyes as a
 * warning before the next burst or shot. TempoEyes is shared by the timers and BlinkEyes, and it
 * is reset at each phase change or shot.
 */
using UnityEngine;
public class StatueH : MonoBehaviour
{
    #region Comportamento
    public bool HideEyes;
    public bool IgnoreSound;
    public bool IsFlameEmit;
    public GameObject FlameEmiter;
    public float FlameTime;
    public bool RandomFlameTime;
    public float FlameTimeMax;
    public float FlameTimePause;
    /// <summary>
    /// Flame phase: 1 means emitting and -1 means paused. A value of 0 from the inspector selects
    /// the default 3 s burst.
    /// </summary>
    public int InitialState;
    public float FrequenceAttack;
    public float DelayFrequenceAttack;
    public bool RandomDelay;
    float TempoAttack;
    float TempoEyes;
    bool Shooted;
    public GameObject CenterPoint;
    public float DistanceCenter;
    public Sprite[] Eyes; // Abrir Olho e fechar
    GameObject ShootPoint;
    public int BulletType; // 0 Normal 1 Acido
    public GameObject Bullet;
    GameObject Player;
    [HideInInspector]
    public bool Active;
    public bool HavePause;
    float TimePause;
    public float TimePauseLimit;
    public int Shots;
    public int InitialShots;
    public int ShotsUntilPause;
    public AudioSource Asource;
    public AudioClip[] FlameSound;
    #endregion

    private void Start()
    {
        if(InitialState== 0)
        {
            FlameTimeMax = 3;
            InitialState = 1;
        }
        if (transform.Find("FlameEmission"))
        {
            FlameEmiter = transform.Find("FlameEmission").gameObject;
            FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
            FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = false;
            if (RandomFlameTime)
            {
                // A random start in [-FlameTimeMax, FlameTimeMax] offsets statues from one
                // another, and a negative value lengthens the first burst.
                FlameTime = Random.Range(-FlameTimeMax, FlameTimeMax);
            }
        }
        GetComponent<SpriteRenderer>().enabled = false;
        ShootPoint = transform.gameObject.transform.GetChild(0).gameObject;
        if(BulletType == 1)
        {
            ShootPoint.GetComponent<Animator>().SetLayerWeight(1, 1);
        }
        ShootPoint.SetActive(false);
        Active = true;
        
        if (RandomDelay)
        {
            // TempoAttack starts at this delay, so the first shot comes sooner; for example,
            // FrequenceAttack 3 with a delay of 1 fires first after 2 s.
            DelayFrequenceAttack = Random.Range(0, FrequenceAttack);
        }
        TempoAttack = DelayFrequenceAttack;
        if(DistanceCenter == 0)
        {
            DistanceCenter = 50;
        }
        Shots = InitialShots;
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    private void Update()
    {
        // The player may appear after Start, so it is looked up again while missing.
        if(!Player && GameObject.FindGameObjectWithTag("Player"))
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        if (Active && Player)
        {
            if (IsFlameEmit)
            {
                if (!CenterPoint)
                {
                    EmitFlame();
                }
                else
                {
                    if ( Vector3.Distance(CenterPoint.transform.position, Player.transform.position) < 50)
                    {
                        EmitFlame();
                    }
                }
            }
            else
            {
                if (!CenterPoint)
                {
                    // Without a CenterPoint, the shooter only works when the player is within 40
                    // units of the statue itself.
                    if(Vector3.Distance(gameObject.transform.position, Player.transform.position) < 40)
                    AttackFunction();
                }
                else
                {
                    if (Vector3.Distance(CenterPoint.transform.position, Player.transform.position) < 50)
                    {
                        AttackFunction();
                    }
                }
            }
        }
    }
    void EmitFlame()
    {
        if(InitialState ==1)
        {
            // Som
            if (Vector2.Distance(Player.transform.position, transform.position) < 30 && !Asource.isPlaying && !IgnoreSound)
            {
                // Bursts of 0.5 s or less play clip 1 once on a temporary object at the start of a
                // burst. Longer bursts play clip 0 on Asource, and the isPlaying check keeps it
                // from restarting every frame.
                if (FlameTimeMax <= 0.5f && FlameTime == 0)
                {
                    GameObject Som = new GameObject();
                    Som.AddComponent<AudioSource>();
                    Som.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                    Som.GetComponent<AudioSource>().clip = FlameSound[1];
                    Som.GetComponent<AudioSource>().Play();
                    Destroy(Som, 1);
                } 
                if (FlameTimeMax > 0.5f)
                {
                    Asource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    Asource.clip = FlameSound[0];
                    Asource.Play();
                }

            }
            if (Vector2.Distance(Player.transform.position, transform.position) > 30 && Asource.isPlaying)
            {
                Asource.Stop();
            }
            FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
            // With FlameTimePause at 0 the burst timer never advances, so the flame never stops.
            if (FlameTimePause != 0)
            {
                FlameTime += Time.deltaTime;
            }
            // The eyes blink during the last 0.75 s of a burst; with FlameTimeMax 3 they blink
            // from 2.25 s.
            if (FlameTime >= FlameTimeMax - 0.75f)
            {
                if (!HideEyes)
                {
                    BlinkEyes();
                }
            }
            else
            {
                GetComponent<SpriteRenderer>().enabled = true;
                FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = true;
            }
            // Ending a burst stops the sound, hides the sprites and switches to the pause phase
            // with fresh timers.
            if (FlameTime >= FlameTimeMax && FlameTimePause != 0)
            {
                Asource.Stop();
                FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
                GetComponent<SpriteRenderer>().enabled = false;
                FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = false;
                FlameTime = 0;
                InitialState = -1;
                TempoEyes = 0;
            }
        }
        // This is not an else, so on the frame a burst ends this block also runs and the pause
        // count starts at once.
        if (InitialState == -1)
        {
            FlameTime += Time.deltaTime;
            // The eyes blink 0.75 s before the flame resumes.
            if (FlameTime >= FlameTimePause - 0.75f)
            {
                if (!HideEyes)
                {
                    BlinkEyes();
                }
            }
            if (FlameTime > FlameTimePause)
            {
                FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
                GetComponent<SpriteRenderer>().enabled = true;
                FlameTime = 0;
                InitialState = 1;
                TempoEyes = 0;
            }
        }
    }
    void AttackFunction()
    {
        // After more than ShotsUntilPause shots it rests for TimePauseLimit seconds; with
        // ShotsUntilPause 2 the rest begins after the third shot.
        if (HavePause && Shots > ShotsUntilPause)
        {
            TimePause += Time.deltaTime;
            if (TimePause > TimePauseLimit)
            {
                Shots = 0;
                TimePause = 0;
            }
        }
        else
        {
            TempoAttack += Time.deltaTime;
            // Timeline for FrequenceAttack 3: the warning blink runs from 2 to 3 s, the shoot
            // point appears at 2.85 s, the projectile fires at 3 s, and the cycle resets at 3.11
            // s.
            if (TempoAttack >= FrequenceAttack - 1 && TempoAttack < FrequenceAttack)
            {
                if (!HideEyes)
                {
                    BlinkEyes();
                }
                else
                {
                    TempoEyes += Time.deltaTime;
                }
            }
            // The activeSelf check starts the spawn animation only once per cycle.
            if (TempoAttack >= FrequenceAttack - 0.15f && ShootPoint.activeSelf == false)
            {
                ShootPoint.SetActive(true);
                ShootPoint.GetComponent<Animator>().SetLayerWeight(1, 1);
                ShootPoint.GetComponent<Animator>().Play("SpawnNormalFlame", 1, 0f);
            }
            if (TempoAttack >= FrequenceAttack)
            {
                // TempoEyes is nonzero only if the warning second ran (BlinkEyes, or its timer alone
                // with HideEyes), which makes it a one-shot guard for this cycle.
                if(TempoEyes != 0)
                {
                    TempoEyes = 0;
                    GameObject Bala = Instantiate(Bullet, ShootPoint.transform.position, ShootPoint.transform.rotation);
                    Bala.transform.localScale = ShootPoint.transform.localScale;
                    GetComponent<SpriteRenderer>().enabled = false; 
                    // A shoot point rotated to 270 degrees marks the acid projectile as vertical.
                    if(ShootPoint.transform.localEulerAngles.z == 270)
                    {
                        Bala.GetComponent<AcidBall>().vertical = true;
                    }
                }
            }
            // The shot is counted here, which feeds the pause check at the top.
            if (TempoAttack >= (FrequenceAttack + 0.11f))
            {
                Shots++;
                GetComponent<SpriteRenderer>().enabled = false;
                TempoAttack = 0;
                ShootPoint.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the eye sprite and sets its alpha from TempoEyes. The sprite is hidden in the bands
    /// 0.1–0.2, 0.3–0.4, 0.5–0.6, 0.7–0.8 and 0.9–1.0, so it flashes five times in the first second
    /// and then stays visible.
    /// </summary>
    void BlinkEyes()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        TempoEyes += Time.deltaTime;
        if ((TempoEyes > 0.1f && TempoEyes < 0.2f) ||
           (TempoEyes > 0.3f && TempoEyes < 0.4f) ||
           (TempoEyes > 0.5f && TempoEyes < 0.6f) ||
           (TempoEyes > 0.7f && TempoEyes < 0.8f) ||
           (TempoEyes > 0.9f && TempoEyes < 1f))
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }
}
