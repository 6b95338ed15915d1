/*
 * Runs a Unity 2D platformer player: Start reads saved upgrade flags into life, mana, golden
 * charges and damage-flicker length, and then each frame turns keyboard and touch input into
 * walking, jumping, attacks and spell casts. Update handles input, timers and animator layer
 * weights. FixedUpdate writes Rigidbody2D velocities from the flags Update left behind. Most timed
 * states use one convention: 0 means idle, a tiny seed value such as 0.001 starts the timer, and
 * comparing against that exact seed finds its first frame. ShootFireBall, TouchAttack, SwipeDown,
 * TransformingGold and InWater are only read or cleared in this class, so setting them from
 * outside is what starts those actions.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// When set, Update adds frame time to WinTime and, once it passes 0.32 s, sets the animator
    /// "Winning" parameter to 2.
    /// </summary>
    [HideInInspector] public bool Win;
    [HideInInspector] public float WinTime;
    /// <summary>
    /// When true, Start deletes every PlayerPrefs key before anything else is read, so the later
    /// "KeysWithPlayer" lookup returns 0 and the player starts without keys.
    /// </summary>
    public bool Delete;
    /// <summary>
    /// Start overwrites the inspector value with 3, or 4 when the saved life upgrade is set.
    /// Drowning takes one point per damage cycle, and reaching 0 starts the death sequence.
    /// </summary>
    public float Life;
    /// <summary>
    /// Horizontal speed in units per second: 10 on land, multiplied by 1.5 (giving 15) while
    /// parented to a platform.
    /// </summary>
    [HideInInspector] public int Velocity;
    /// <summary>
    /// Added to vertical velocity on each physics step while airborne and the jump has been held
    /// under 0.2 s. At a 0.02 s fixed step that is up to ten boosts of 1.
    /// </summary>
    [HideInInspector] public float JumpForce;
    /// <summary>
    /// Counts jumps for the double-jump rule: a normal jump needs 0, a double jump needs at least
    /// 1. Landing while not rising resets it to 0.
    /// </summary>
    [HideInInspector] public int JumpNumber;
    [HideInInspector] public bool CameraLimit;
    /// <summary>
    /// Set once when Life reaches 0. From then on Update runs DeathAnim every frame until the
    /// object is destroyed 2 s later.
    /// </summary>
    [HideInInspector] public bool IsDead;
    /// <summary>
    /// Seconds into the death sequence. 0 marks its first frame, and DeathAnim jumps it to 10 so no
    /// flicker window matches again.
    /// </summary>
    private float DeathTime;
    /// <summary>
    /// Results of the two foot linecasts. Platform collisions also force both true.
    /// </summary>
    private bool GroundA;
    private bool GroundB;
    [HideInInspector] public bool DoubleJump;
    [HideInInspector] public bool CanDoubleJump;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    public Rigidbody2D Body;
    /// <summary>
    /// Recomputed by Update every frame. The later touch check overwrites the axis result, so
    /// Update leaves it equal to TouchLeft || TouchRight.
    /// </summary>
    private bool Move;
    [HideInInspector] public bool Jump;
    public Animator Anim;
    /// <summary>
    /// Toggles between 0 and 1 on each grounded club attack, so successive swings alternate the
    /// "Attack" and "AttackB" clips.
    /// </summary>
    public int BasicAttackAnim;
    /// <summary>
    /// 0 when no attack is running. 0.00001 marks the first frame of an attack, and the value then
    /// grows by frame time until it reaches MaxTimeAttack.
    /// </summary>
    private float TimeAttack;
    /// <summary>
    /// Attack length, chosen on the attack's first frame from the weapon and whether the player is
    /// in water.
    /// </summary>
    private float MaxTimeAttack;
    /// <summary>
    /// Hitbox child "Idle/ColliderAttack". It is enabled during the damaging part of an attack and
    /// disabled from 0.27 s and at the end.
    /// </summary>
    private GameObject ColliderAttack;
    private PolygonCollider2D ColliderPrincipal;
    private float TimeJump;
    /// <summary>
    /// While 0, the next physics step applies the jump impulse and its sound. It then accumulates
    /// held time, which limits the extra JumpForce boosts to the first 0.2 s.
    /// </summary>
    [HideInInspector] public float TimePressedJump;
    /// <summary>
    /// Hurt-flicker timer. 0 means idle. The drowning seed of 0.001 also triggers the hurt sound,
    /// and later cycles restart at 0.0001.
    /// </summary>
    [HideInInspector] public float TimeDamage;
    /// <summary>
    /// Number of completed 0.2 s flicker cycles. MaxFlickDamage ends the flicker: 10 cycles last
    /// about 2 s and 20 last about 4 s.
    /// </summary>
    private int NFlickDamage;
    public int MaxFlickDamage;
    public GameObject FireBall;
    [HideInInspector] public bool TouchRight;
    [HideInInspector] public bool TouchLeft;
    [HideInInspector] public bool TouchJump;
    [HideInInspector] public bool TouchAttack;
    /// <summary>
    /// Request to cast the current spell. It is consumed only when mana is above 0 and no cast
    /// animation is running; until then it stays set.
    /// </summary>
    [HideInInspector] public bool ShootFireBall;
    /// <summary>
    /// Marks an attack started in the air, so touching ground with GroundA lets a new attack start
    /// before the air one has timed out.
    /// </summary>
    private bool AirAttacking;
    [HideInInspector] public ManagerUI MUI;
    /// <summary>
    /// Set while touching a "Platform"-tagged collider, which also parents the player to it.
    /// FixedUpdate drops both once the player is more than 3 units from it.
    /// </summary>
    public bool InPlatform;
    public GameObject Platform;
    /// <summary>
    /// Remaining spell casts: -1 when no spell is owned, otherwise 3, or 4 with the saved mana
    /// upgrade.
    /// </summary>
    public int ManaIndex;
    public Material NormalMaterial;
    public Material WhiteMaterial;
    /// <summary>
    /// Golden transformation charges: 1 or 2 depending on the saved golden level, otherwise the
    /// inspector value. Each completed transformation uses one.
    /// </summary>
    public int Golden;
    public bool IsGoldenForm;
    /// <summary>
    /// BlinkSprite timer. BlinkN records which material is currently shown (1 = white).
    /// </summary>
    private float TimeBlink;
    public int BlinkN;
    /// <summary>
    /// While true, Update calls TransformGold every frame. TransformGold clears it when the
    /// sequence ends.
    /// </summary>
    [HideInInspector] public bool TransformingGold;
    private float TimeGolden;
    /// <summary>
    /// Golden form duration: 7.5 s, raised by half to 11.25 s with the saved time upgrade.
    /// </summary>
    public float MaxTimeGolden;
    private float TimeUnGold;
    public GameObject TransformEffect;
    /// <summary>
    /// Elapsed unscaled time of the transformation sequence. 0 marks its first frame.
    /// </summary>
    public float TimeTransform;
    /// <summary>
    /// Drop-through timer. It restores platform layers after 0.3 s on land or 0.8 s in water.
    /// </summary>
    private float TempoDisable;
    /// <summary>
    /// Platform whose layer the drop-through changed. It is kept separately so the layer can be
    /// restored after Platform is cleared.
    /// </summary>
    private GameObject PlatformOff;
    public GameObject Boom;
    public GameObject Brilho;
    private float TimeBrilho;
    /// <summary>
    /// Cast animation timer: 0 when idle. While it runs, landing does not reset jump layers and the
    /// falling animation is not applied.
    /// </summary>
    private float TimeFireball;
    /// <summary>
    /// Transformation progress 0 to 3. Only 3 counts as the golden form being fully active.
    /// </summary>
    private int TransformStage;
    [HideInInspector] public bool SwipeDown;
    /// <summary>
    /// Hit strength: 1 for club and bow, 2 for axe. While the golden form is active Update sets it
    /// to 3 each frame before attacks run, so a weapon's value lasts only the rest of the frame in
    /// which it is set.
    /// </summary>
    [HideInInspector] public int Damage;
    [HideInInspector] public int KeysNumber;
    public int[] KeysIDs;
    [HideInInspector] public bool InMercant;
    /// <summary>
    /// First FalsePlataform under the "Scenery"-tagged object. Its layer is switched to 14 and back
    /// to 8 for drop-through.
    /// </summary>
    [HideInInspector] public FalsePlataform FP;
    public bool InBattleCounter;
    /// <summary>
    /// Set true for the whole golden transformation. While true, swimming and the repeating shock
    /// update are skipped.
    /// </summary>
    public bool Talking;



    public KillCounter KCounter;

    public PlayerSoundManager PSM;
    
    /// <summary>
    /// Weapon: 0 club, 1 axe, 2 bow. Holding 1 or 2 sets the matching achievement every frame.
    /// </summary>
    public int AttackID;
    /// <summary>
    /// Arrows left. Start sets 10, and each bow attack start removes one.
    /// </summary>
    public int NArrow;
    /// <summary>
    /// Spell cast by ShootFireBall: 0 fireball, 1 ice burst, 2 shock.
    /// </summary>
    public int SpellID;

    /// <summary>
    /// Ice burst lifetime. After 0.3 s the burst is hidden and reattached to the player.
    /// </summary>
    private float IceBurstTime;
    public GameObject IceBurst;
    public bool InWater;
    /// <summary>
    /// While true, Update holds the player still and blue-tinted until FreezedTime passes
    /// MaxFreezedTime (2 s).
    /// </summary>
    public bool Freezed;
    private float FreezedTime;
    private float MaxFreezedTime;

    public BubbleEmiter BE;
    public GameObject Splash;

    /// <summary>
    /// Oxygen from 1 (full) down to 0. It drains at 1/20 per second in water, so a full bar lasts
    /// 20 s, and leaving water refills it.
    /// </summary>
    public float Oxigen;
    private GameObject OxigenMoldure;
    /// <summary>
    /// Its parent's x scale is set to Oxigen, so the bar shrinks as oxygen drains.
    /// </summary>
    public GameObject OxigenBar;
    public GameObject OxigenCollider;

    /// <summary>
    /// Set by the "RollingStone" trigger. Walking then follows the stone's Rigidbody2D velocity
    /// instead of the player's own speed.
    /// </summary>
    public bool InRollingStone;
    public RollingStone RS;

    public GameObject Arrow;
    /// <summary>
    /// 0 until the bow has fired during the current attack, then 1, so each bow attack spawns a
    /// single arrow.
    /// </summary>
    public int ShooterArrow;

    public int WeaponAquired;
    public int SpellAquired;
    public int GoldenAquired;

    public GameObject ShockEffect;
    /// <summary>
    /// Bolt objects, taken from the first three children of "ShockSpell".
    /// </summary>
    [HideInInspector] public GameObject[] Shocks;
    /// <summary>
    /// Shock spell timer. While nonzero, Update calls ActiveShockSpell every frame until it resets
    /// at 2 s.
    /// </summary>
    [HideInInspector] public float TimeShockSpell;
    /// <summary>
    /// Position captured when the first bolt appears. The player is pinned there after 0.09 s.
    /// </summary>
    [HideInInspector] public Vector3 ShockPosition;
    [HideInInspector] public float MaxTimeFreezeMonster;

    private void Start()
    {
        // Setup order matters: the PlayerPrefs wipe runs before the key count is read, and MUI
        // must be found before any saved upgrade is read through its SaveLoad component.
        Achievements.GetStatus();

        #region Carregando o choque
        //carrega todos os componentes da spell
        MaxTimeFreezeMonster = 3;
        // Needs a child named "ShockSpell" with at least three children, because the first three
        // are fetched by index.
        ShockEffect = transform.Find("ShockSpell").gameObject;  //carrega efeito de SpellShock   
        Shocks = new GameObject[ShockEffect.transform.childCount];
        Shocks[0] = ShockEffect.transform.GetChild(0).gameObject; ;
        Shocks[1] = ShockEffect.transform.GetChild(1).gameObject; ;
        Shocks[2] = ShockEffect.transform.GetChild(2).gameObject; ;
        ShockEffect.SetActive(false);
        #endregion
        //carregamento da barra de oxigen que fica na esquerda superior
        Oxigen = 1; // AS BOLHAS DO OXIGEN
        OxigenMoldure = transform.Find("Oxigen").gameObject;
        OxigenMoldure.SetActive(false);
        BE.gameObject.SetActive(false);

        //pega o material do player
        IceBurst.SetActive(false);
        // Saves the material of the "Idle" sprite so blinking and death can swap back to it after
        // showing WhiteMaterial.
        NormalMaterial = transform.Find("Idle").GetComponent<SpriteRenderer>().material;
        PSM = GetComponent<PlayerSoundManager>();   //chama o player sound manager

        #region PlayerPrefs's Deleting
        //deleta os playerprefs se for true
        if (Delete)
        {
            PlayerPrefs.DeleteAll();
        }
        #endregion

        #region Definir Dano
        //DANO
        Damage = 1;
        #endregion
        // MUI comes from the object named "Canvas". Its SaveLoad component supplies every Temp*
        // upgrade value read below.
        MUI = (GameObject.Find("Canvas")).GetComponent<ManagerUI>();
        MaxTimeGolden = 7.5f;
        if (MUI.GetComponent<SaveLoad>().TempGoldenTLimit==1)
        {
            // 7.5 + 7.5 / 2 = 11.25 s with the golden time upgrade.
            MaxTimeGolden += MaxTimeGolden / 2;
        }
        ColliderAttack = gameObject.transform.Find("Idle/ColliderAttack").gameObject;   // pega o sprite render do collider
        ColliderAttack.SetActive(false);    //desativa o collider
        CanDoubleJump = false; // desativa o double
        // This uses the inspector Life, which is replaced a few lines below. The later
        // ConfigureLife call sends the final value.
        MUI.ConfigureLife(Life);  // COLOCA O VALOR DO PLAYER
        Velocity = 10; // velodidade
        JumpForce = 1; // Força do pulo
        FP = GameObject.FindGameObjectWithTag("Scenery").GetComponentInChildren<FalsePlataform>();
        ColliderPrincipal = gameObject.GetComponent<PolygonCollider2D>();   //carregamento do collider
        #region Carregamento das Poções

        // pega as poções  de vida
        if (MUI.GetComponent<SaveLoad>().TempLife == 1)
        {
            Life = 4;
        }
        else
        {
            Life = 3;
        }
        // TempSpell -1 means no spell is owned, so mana is -1 and the ShootFireBall check (mana >
        // 0) can never pass.
        if (MUI.GetComponent<SaveLoad>().TempSpell == -1)
        {
            ManaIndex = -1;
        }
        else if (MUI.GetComponent<SaveLoad>().TempMana == 1)
        {
            ManaIndex = 4;
        }
        else
        {
            ManaIndex = 3;
        }
        GoldenAquired = MUI.GetComponent<SaveLoad>().TempGolden;
        WeaponAquired = MUI.GetComponent<SaveLoad>().TempWeapon;
        SpellAquired = MUI.GetComponent<SaveLoad>().TempSpell;

        // TempInvTime 0 gives 10 flicker cycles and 1 gives 20. Any other value keeps the
        // inspector MaxFlickDamage.
        if (MUI.GetComponent<SaveLoad>().TempInvTime == 0)
        {
            MaxFlickDamage = 10;
        }

        if (MUI.GetComponent<SaveLoad>().TempInvTime == 1)
        {
            MaxFlickDamage = 20;
        }

        // TempGolden 0 gives one charge and 1 gives two. -1 or other values keep the inspector
        // Golden.
        if (GoldenAquired > -1)
        {
            if (GoldenAquired == 0)
            {
                Golden = 1;
            }
            if (GoldenAquired == 1)
            {
                Golden = 2;
            }
        }
        MUI.ConfigureGolden(Golden);
        MUI.ConfigureLife(Life);
        MUI.ConsumeMana(ManaIndex);
        #endregion
        MaxFreezedTime = 2f;
        NArrow = 10;
        OxigenCollider.SetActive(false);

        // Keys carried over through PlayerPrefs. The key UI is shown only when at least one key is
        // held.
        KeysNumber = PlayerPrefs.GetInt("KeysWithPlayer"); //chave

        if(KeysNumber>0)
        {
            MUI.Keys.SetActive(true);
            MUI.KeysNumber = KeysNumber;
            MUI.KeysText.text = MUI.KeysNumber.ToString();
        }


    }

    /// <summary>
    /// Each frame runs in a fixed order: death, freeze, shock, swimming, win, merchant,
    /// drop-through, golden form, death trigger, ground checks, hurt flicker, landing reset, casts,
    /// input, attacks and jump requests. The ground flags computed mid-frame feed the landing,
    /// attack and jump checks that follow them.
    /// </summary>
    void Update()
    {
        if(AttackID==1)
            Achievements.SetAchievement("AX_MAN");
        if(AttackID==2)
            Achievements.SetAchievement("ARROW_MAN");
        // Freeze is cleared so it cannot hold the death animation. The death sequence then
        // advances every frame.
        if (IsDead)
        {
            Freezed = false;
            DeathAnim();
            Achievements.SetAchievement("DEAD");
        }

        // Animator speed, gravity and velocity are zeroed every frame. When the freeze ends,
        // gravity is restored to 10 and the tint to white.
        if (Freezed) //congelado
        {
            Anim.speed = 0;     //pausa as animaçoes
            Body.gravityScale = 0; //desativa a gravidade
            FreezedTime += Time.deltaTime;
            Body.velocity = new Vector2(0, 0);
            Anim.GetComponent<SpriteRenderer>().material.color = (new Color(0, 0, 1, 1));
            if (FreezedTime > MaxFreezedTime)
            {
                Anim.GetComponent<SpriteRenderer>().material.color = (new Color(1, 1, 1, 1));
                FreezedTime = 0;
                Freezed = false;
                Body.gravityScale = 10;
                Anim.speed = 1;
            }
        }

        // A nonzero timer means a shock cast is in progress. The first call comes from the cast
        // itself, and Update continues it each frame.
        if (TimeShockSpell != 0 && !Talking && !InMercant && !Freezed) //ficar parado pra usar golpes como um naruto
        {
            ActiveShockSpell();
        }

        // Drain example: full oxygen 1 minus 1/20 per second reaches 0 after 20 s. Once empty, a
        // life is lost only while TimeDamage is 0, so the hurt flicker sets the interval between
        // losses (about 2 s with 10 cycles).
        if (InWater && !Talking && !InMercant && !Freezed)  //nadando
        {
            if (Oxigen > 0)
            {
                Oxigen -= Time.deltaTime / 20f;
            }
            
            Anim.speed = 0.5f;
            OxigenMoldure.SetActive(true);
            OxigenBar.transform.parent.localScale = new Vector3(Oxigen, 1, 1);

            if (Oxigen <= 0 && TimeDamage == 0)
            {
                Life--;
                TimeDamage = 0.001f;
                MUI.ConfigureLife(Life);
            }
        }

        if (!InWater && !Freezed) //corrigir velocidade
        {
            Anim.speed = 1;
        }

        if (Win)
        {
            WinTime += Time.deltaTime;
            if (WinTime > 0.32f)
            {
                Anim.SetInteger("Winning", 2);
            }
        }

        // In the merchant, attack, jump, golden and related animator layers 1 to 5 are zeroed and
        // walking stops.
        if (InMercant && !Freezed)
        {
            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(3, 0);
            Anim.SetLayerWeight(4, 0);
            Anim.SetLayerWeight(5, 0);
            Anim.SetInteger("Walk", 0);
        }

        // Drop-through: the current platform, and the sky platform when FP.Near is set, move to
        // layer 14 so the player falls through. The timer below puts them back.
        if (SwipeDown && !InMercant && !Freezed)    //SE ESTIVER EM CIMA DA PLATAFORMA
        {
            Achievements.Slide++;
            Achievements.SetStat("SLIDE",Achievements.Slide);

            if (Platform)   //desativa a platafrma pra cair
            {
                Platform.layer = 14;
            }

            TempoDisable = 0.001f;
            PlatformOff = Platform;
            SwipeDown = false;

            if(FP.Near && !InMercant)    //DESATIVA O COLLIDER DE PLATAFORMAS DE CEU
            {
                FP.gameObject.layer = 14;
            }
        }

        if (TempoDisable != 0)  //ativa a plataforma after desativa
        {
            TempoDisable += Time.deltaTime;
            // FP is returned to layer 8 whether or not this drop disabled it.
            if ((!InWater && TempoDisable >= 0.3f) || (InWater && TempoDisable >= 0.8f))
            {
                // The platform the drop disabled, kept even if Platform is cleared meanwhile, and
                // the sky platform are both restored.
                if(PlatformOff)
                    PlatformOff.layer = 8;
                FP.gameObject.layer = 8;
                TempoDisable = 0;
            }
        }
        if (TransformingGold)
        {
            TransformGold();
        }
        // Only TransformStage == 3 counts as the form being fully active. It is reached only at the end of
        // TransformGold.
        if (IsGoldenForm && TransformStage == 3)
        {
            Damage = 3;
            TimeBrilho += Time.deltaTime;
            if (TimeBrilho > 0.1f + Random.Range(0.0f, 0.1f))
            {
                Destroy(Instantiate(Brilho, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y + Random.Range(-2, 2), transform.position.z), transform.rotation), 0.2f);
                TimeBrilho = 0;
            }
            TimeGolden += Time.deltaTime;
            if (TimeGolden > MaxTimeGolden - 2)
            {
                UnGold();
            }
            if (TimeGolden > MaxTimeGolden)
            {
                print("MaxTimeGolden " + MaxTimeGolden);
                gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                TimeGolden = 0;
                TimeUnGold = 0;
                Damage = 1;
                Anim.SetLayerWeight(5, 0);
                Anim.SetLayerWeight(4, 0);
                Anim.SetLayerWeight(3, 0);
                TransformStage = 0;
                TimeBrilho = 0;
                IsGoldenForm = false;
            }
        }

        // Runs once, because IsDead blocks re-entry. An interstitial is requested unless TempReAds
        // is set, creating the "AdsObj" holder if none exists. Each known camera is told the
        // player died, and the object is destroyed after 2 s.
        if (Life <= 0 && IsDead == false)
        {

            if (!MUI.SL.TempReAds)
            {
                if (!GameObject.Find("AdsObj"))
                {
                    var nobj = Instantiate(new GameObject(), transform.position, transform.rotation);
                    nobj.name = "AdsObj";
                    nobj.AddComponent<AdmobScript>();
                }
                GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestInterstitial();

            }

            if (GameObject.Find("Main Camera"))    //tirando a camera dp player quando ele morrer
                GameObject.Find("Main Camera").GetComponent<CameraPos>().IsDead = true;

            if (GameObject.Find("Main CameraMountain"))    //tirando a camera dp player quando ele morrer
                GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().IsDead = true;

            if (GameObject.Find("Main CameraFortress"))    //tirando a camera dp player quando ele morrer
                GameObject.Find("Main CameraFortress").GetComponent<CameraPos>().IsDead = true;

            IsDead = true;
            Destroy(gameObject, 2);
        }
        //TACKING GROUND
        GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));
        GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground"));

        if (!GroundA)
        {
            GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Arrow"));
        }
        if (!GroundB)
        {
            GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Arrow"));
        }

        // A nonzero "Jump" animator value means the player was airborne, so finding ground here
        // plays the landing sound.
        if (Anim.GetInteger("Jump") != 0)
        {
            if (GroundA || GroundB)
            {
                PSM.PlaySFX(3);
            }
        }

        //DAMAGING
        if (TimeDamage > 0 && !IsDead)
        {
            TackingDamage();
        }

        // The reset is skipped while rising, so the step a jump launches from the ground (positive
        // y velocity) does not cancel it. Layer resets wait until any cast animation has ended.
        if (GroundA || GroundB)
        {
            if (Body.velocity.y <= 0)
            {
                JumpNumber = 0;
                CanDoubleJump = false;
                DoubleJump = false;
                TimeJump = 0;
                Jump = false;


                //Resetando os layers de Ataque e Pulo
                if (TimeFireball == 0)
                {
                    if (IsGoldenForm)
                    {
                        Anim.SetLayerWeight(3, 1);
                    }
                    Anim.SetLayerWeight(2, 0);
                    Anim.SetLayerWeight(5, 0);
                    Anim.SetInteger("Jump", 0);
                }
            }
        }

        if (!InMercant && !Freezed)
        {

            // GERENCIAR O FIREBALL
            if (IceBurstTime != 0)
            {
                IceBurstTime += Time.deltaTime;
                if (IceBurstTime > 0.3f)
                {
                    IceBurstTime = 0;
                    IceBurst.SetActive(false);
                    IceBurst.transform.parent = Anim.transform;
                    IceBurst.transform.localPosition = new Vector3(1.85f, -1.4f, 0.05f);
                    IceBurst.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            // Casting sets the cast timer and uses one mana. The spell is chosen by SpellID, and
            // ShootFireBall is cleared only when a cast happens.
            if (ShootFireBall && ManaIndex > 0 && TimeFireball == 0)
            {
                Anim.SetInteger("Attack", 2);
                TimeFireball = 0.0001f;
                Anim.SetLayerWeight(1, 1);
                Anim.SetLayerWeight(2, 0);
                Anim.SetLayerWeight(5, 0);
                ManaIndex--;
                MUI.ConsumeMana(ManaIndex);
                if (SpellID == 0)
                {
                    PSM.PlaySFX(2);
                    Instantiate(FireBall, transform.position, transform.rotation);
                }
                if (SpellID == 1)
                {
                    PSM.PlaySFX(5);
                    IceBurst.transform.parent = null;
                    IceBurstTime = 0.0001f;
                    IceBurst.SetActive(true);
                    IceBurst.GetComponentInChildren<Animator>().Play("IceBurst", 0, 0);
                }
                if (SpellID == 2)
                {
                    ActiveShockSpell();
                    PSM.PlaySFX(4);
                }

                ShootFireBall = false;
            }
            // The cast pose lasts 0.25 s, after which the attack parameter and layer 1 are
            // cleared.
            if (TimeFireball != 0)
            {
                TimeFireball += Time.deltaTime;
                if (TimeFireball > 0.25f)
                {
                    TimeFireball = 0;
                    Anim.SetInteger("Attack", 0);
                    Anim.SetLayerWeight(1, 0);
                }
            }


            //APLICAÇÃO DO MOVIMENTO
            if (Input.GetAxis("Horizontal") == 0)
            {
                Move = false;
            }
            else
            {
                Move = true;
            }
            // Touch flags survive only while the keyboard axis does not contradict them. Axis 0
            // clears both, a positive axis keeps only TouchRight, and a negative axis keeps only
            // TouchLeft.
            if (Input.GetAxis("Horizontal") > 0)
            {
                TouchLeft = false;
            }
            else
            {
                TouchRight = false;
            }
            if (Input.GetAxis("Horizontal") < 0)
            {
                TouchRight = false;
            }
            else
            {
                TouchLeft = false;
            }
            if (TouchLeft || TouchRight)
            {
                Move = true;
            }
            else
            {
                Anim.SetInteger("Walk", 0);
                Move = false;
            }

            if (TouchAttack)
            {
                // An attack starts when none is running, or when an air attack is still running
                // and GroundA is now true. The bow uses one arrow per start.
                if(TimeAttack == 0 || (AirAttacking && GroundA))
                {
                    if(AttackID==2)
                    {
                        NArrow--;
                        MUI.ConfigureNArrow(NArrow);
                    }
                    AirAttacking = false;
                    TouchAttack = false;
                    TimeAttack = 0.00001f;
                    Anim.SetInteger("Attack", 0);
                    if (IsGoldenForm)
                    {
                        Anim.SetLayerWeight(4, 1);
                    }
                    else
                    {
                        Anim.SetLayerWeight(1, 1);
                    }
                }
            }


            // Each frame, the current ground state chooses between air and ground handling.
            // Start-of-attack setup runs only on the seed frame.
            if (TimeAttack != 0)
            {
                if (GroundA == false && GroundB == false)
                {
                    AirAttack();
                }
                else
                {
                    AttackFunction();
                }
            }

            // A double jump needs a jump press while CanDoubleJump is set (the jump step sets it)
            // and JumpNumber of at least 1.
            if (TouchJump && CanDoubleJump && JumpNumber >= 1)  //aplicação do double jump
            {
                JumpNumber++;
                DoubleJump = true;
            }

            // A normal jump is refused while the down arrow is held. The jump animation layer is
            // switched only when no held-jump time has accumulated.
            if (TouchJump && !Jump && JumpNumber == 0 && !Input.GetKey(KeyCode.DownArrow)) //aplicação do jump normal
            {
                if (TimePressedJump == 0)
                {
                    TimeJump = 0.001f;
                }
                if (TimePressedJump == 0)
                {
                    //Aplicação do jump no sprite da animação
                    if (IsGoldenForm && TimeGolden > 0)
                    {
                        Anim.SetLayerWeight(5, 1);
                    }
                    else
                    {
                        Anim.SetLayerWeight(2, 1);
                    }

                }
                Jump = true;


            }

        }
        // TimeJump counts for 0.15 s after a jump start and then returns to 0.
        if (TimeJump > 0)   //corrigindo delay do jump
        {
            TimeJump += Time.deltaTime;
            if (TimeJump >= 0.15f)
            {
                TimeJump = 0;
            }
        }
    }

    /// <summary>
    /// Hurt flicker, one cycle per 0.2 s: red for the first 0.1 s, then transparent red until the
    /// cycle restarts. With MaxFlickDamage 10 it ends after about 2 s with the sprite back to
    /// white. The SPIKE stat grows on every call.
    /// </summary>
    private void TackingDamage() //aplica o dano
    {
        Achievements.Spike++;
        Achievements.SetStat("SPIKE", Achievements.Spike);
        // The sound plays only on the exact drowning seed 0.001. Later cycles restart at 0.0001,
        // so it is not repeated.
        if (TimeDamage == 0.001f)
        {
            PSM.PlaySFX(6);
        }
        TimeDamage += Time.deltaTime;
        if (TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        if (TimeDamage >= 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
        }

        if (TimeDamage >= 0.2f)
        {
            NFlickDamage++;
            TimeDamage = 0.0001f;
        }

        if (NFlickDamage >= MaxFlickDamage)
        {
            NFlickDamage = 0;
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

    }

    /// <summary>
    /// Physics step: movement is applied only when no attack is running and the player is neither
    /// in the merchant nor frozen.
    /// </summary>
    void FixedUpdate()
    {

        //VERIFICA A DISTANCIA DA PLATAFORMA
        if (InPlatform && Vector3.Distance(gameObject.transform.position, Platform.transform.position) > 3)
        {
            InPlatform = false;
            gameObject.transform.parent = null;
            Platform = null;
        }
        //VERIFICA O MOVIMENTO PARA EXECUTAR O Move
        if (Move == true || TouchRight || TouchLeft)
        {
            if (TimeAttack == 0 && !InMercant && !Freezed)
            {
                // On a platform, arrow keys and touch both steer. In water or on a rolling stone
                // the transform moves 5 units/s directly, otherwise velocity is ±15.
                if (InPlatform)
                {
                    if (Input.GetKey(KeyCode.RightArrow) || TouchRight)
                    {
                        Anim.gameObject.transform.localScale = new Vector2(1, 1);
                        if (InWater)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x + (5 * Time.deltaTime), transform.position.y, transform.position.z);
                        }
                        if (InRollingStone)
                        {

                            gameObject.transform.position = new Vector3(gameObject.transform.position.x + (5 * Time.deltaTime), transform.position.y, transform.position.z);
                        }
                        if (!InRollingStone && !InWater)
                        {
                            Body.velocity = new Vector2((Velocity * 1.5f), Body.velocity.y);
                        }
                    }
                    if (Input.GetKey(KeyCode.LeftArrow) || TouchLeft)
                    {
                        if (InRollingStone)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x - (5 * Time.deltaTime), transform.position.y, transform.position.z);
                        }
                        if (InWater)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x - (5 * Time.deltaTime), transform.position.y, transform.position.z);
                        }
                        if (!InRollingStone && !InWater)
                        {
                            Body.velocity = new Vector2((-Velocity * 1.5f), Body.velocity.y);
                        }
                        Anim.gameObject.transform.localScale = new Vector2(-1, 1);
                    }
                }
                else
                {


                    // Off platforms only the touch flags steer. On a rolling stone the player
                    // takes the stone's velocity only when the stone moves opposite to the pressed
                    // direction (stone Velocity below 0 while pressing right).
                    if ((TouchRight))
                    {

                        Anim.gameObject.transform.localScale = new Vector2(1, 1);
                        if (InRollingStone)
                        {
                            if(RS)
                            {
                                if (RS.Velocity < 0)
                                {
                                    Body.velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x, Body.velocity.y);
                                }
                            }
                            
                            Anim.SetInteger("Walk", 1);
                        }
                        else
                        {
                            Body.velocity = new Vector2(Velocity, Body.velocity.y);
                        }
                    }
                    if ((TouchLeft))
                    {

                        Anim.gameObject.transform.localScale = new Vector2(-1, 1);
                        if (InRollingStone)
                        {
                            if(RS)
                            {
                                if (RS.Velocity > 0)
                                {
                                    Body.velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x, Body.velocity.y);
                                }
                            }
                            
                            Anim.SetInteger("Walk", 1);
                        }
                        else
                        {
                            Body.velocity = new Vector2(-Velocity, Body.velocity.y);
                        }
                    }
                }

                // Both feet must touch ground for the walk animation. Otherwise the airborne layer
                // (5 golden, 2 normal) is raised.
                if (GroundA && GroundB)
                {
                    Anim.SetInteger("Walk", 1);
                }
                else
                {
                    if (IsGoldenForm)
                    {
                        Anim.SetLayerWeight(5, 1);
                    }
                    else
                    {
                        Anim.SetLayerWeight(2, 1);
                    }
                }
            }
        }
        //VERIFICA SE O PULO NÃO É FALSO/ANANÁS
        if (Jump == false)
        {
            Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y);
        }
        // Jump step: the launch impulse is 33, or 7.5 in water. It is applied unless the player is
        // airborne and still rising. Example: walking off a ledge with y velocity -1 still
        // launches, but y +5 in mid-air does not.
        if (Jump)
        {

            Anim.SetInteger("Jump", 0);
            if (TimePressedJump == 0)
            {
                PSM.PlaySFX(1);
            }

            if (TimePressedJump == 0)
            {
                Achievements.Jumps++;
                Achievements.SetStat("JUMPS",Achievements.Jumps);
                if (GroundA || GroundB || (Body.velocity.y <= 0 && GroundA == false && GroundB == false))
                {
                    if (InWater)
                    {
                        Body.velocity = new Vector2(Body.velocity.x, 7.5f);
                    }
                    else
                    {
                        Body.velocity = new Vector2(Body.velocity.x, 33);

                    }
                }
            }

            // Holding jump adds JumpForce per step for the first 0.2 s, so a longer press gives a
            // higher jump.
            if (GroundA == false && GroundB == false && TimePressedJump < 0.2f)
            {
                Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y + JumpForce);
            }

            TimePressedJump += Time.deltaTime;
            CanDoubleJump = true;
        }

        // The double jump first zeroes vertical speed, so the new 33 (or 7.5 in water) impulse is
        // not added to leftover rise or fall speed.
        if (DoubleJump && CanDoubleJump)    //o pulo do continuar pulando
        {
            if (TimePressedJump == 0)
            {
                PSM.PlaySFX(1);
                Body.velocity = new Vector2(Body.velocity.x, 0);
            }

            Anim.SetInteger("Jump", 0);

            if (Body.velocity.y <= 0 && TimePressedJump == 0)
            {
                Body.velocity = new Vector2(Body.velocity.x, 0);
                if (InWater)
                {
                    Body.velocity = new Vector2(Body.velocity.x, 7.5f);
                }
                else
                {
                    Body.velocity = new Vector2(Body.velocity.x, 33);
                }
            }

            TimePressedJump = TimePressedJump + Time.deltaTime;
        }

        // Falling means y velocity below -0.2. The fall clip starts only while "Jump" is 0, and
        // setting "Jump" to 1 stops it restarting on each step.
        if (Body.velocity.y < -0.2f && TimeFireball == 0) //Falling
        {
            if (Anim.GetInteger("Jump") == 0)
            {
                //Aplicação do FAlling no sprite da animação
                if (IsGoldenForm)
                {
                    Anim.Play("Golden_Falling", 5, 0);
                }
                else
                {
                    Anim.Play("Falling", 2, 0);
                }
            }

            if (IsGoldenForm && TimeGolden > 0) //Libera o uso do falling
            {
                Anim.SetLayerWeight(5, 1);
            }
            else
            {
                Anim.SetLayerWeight(2, 1);
            }
            Anim.SetInteger("Jump", 1);
        }





        // With no steering input, horizontal speed is zeroed, except on a rolling stone where the
        // current velocity is kept.
        if (Move == false && TouchRight == false && TouchLeft == false)//verifica se o player parou de se mecher
        {
            if (!InRollingStone)
            {
                Body.velocity = new Vector2(0, Body.velocity.y);
            }
            else
            {
                Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y);
            }

        }

    }
    /// <summary>
    /// Ground attack, advanced once per frame. Axe on land: hitbox on from 0.15 s to 0.27 s, attack
    /// over at 0.75 s. Club: hitbox on at once, 0.27 s long (0.54 s in water). Bow: one arrow at
    /// 0.15 s.
    /// </summary>
    private void AttackFunction()   //ataque
    {
        // The seed check runs before the timer advances, so the setup block matches only on the
        // attack's first frame.
        if (TimeAttack == 0.00001f)
        {
            PSM.PlaySFX(0);

            if (AttackID == 0) //Porrete
            {
                ColliderAttack.SetActive(true);
                Damage = 1;

                if (InWater)
                {
                    MaxTimeAttack = 0.54f;
                }
                else
                {
                    MaxTimeAttack = 0.27f;
                }

                if (BasicAttackAnim == 0)
                {
                    Anim.Play("Attack", 1, 0);
                }
                if (BasicAttackAnim == 1)
                {
                    Anim.Play("AttackB", 1, 0);
                }

                if (BasicAttackAnim == 0)
                {
                    BasicAttackAnim = 1;
                }
                else
                {
                    BasicAttackAnim = 0;
                }
                Anim.SetInteger("Attack", 1);
            }
            if (AttackID == 1) //Machado
            {
                Damage = 2;
                if (InWater)
                {
                    MaxTimeAttack = 1.5f;
                }
                else
                {
                    MaxTimeAttack = 0.75f;

                }

                Anim.Play("AttackAx", 1, 0);
                Anim.SetInteger("Attack", 3);
            }
            if (AttackID == 2) //Arco e flecha
            {
                Damage = 1;
                MaxTimeAttack = 0.27f;
                Anim.Play("AttackArrow", 1, 0);
                Anim.SetInteger("Attack", 3);
            }
        }

        // Horizontal speed is zeroed on every attack frame, rooting the player in place.
        Body.velocity = new Vector2(0, Body.velocity.y);


        TimeAttack = TimeAttack + Time.deltaTime;
        if (TimeAttack >= 0.15f && AttackID == 1)
        {
            ColliderAttack.SetActive(true);
        }
        if (TimeAttack >= 0.27f)
        {
            ColliderAttack.SetActive(false);
        }

        if (AttackID == 2 && TimeAttack >= 0.15f && ShooterArrow == 0)
        {
            ShooterArrow = 1;
            // The arrow copies the animator's x scale, so it faces the same way as the player.
            Instantiate(Arrow, transform.position, transform.rotation).transform.localScale = Anim.transform.localScale;


        }

        // On finish the hitbox and attack layers 1 (normal) and 4 (golden) are cleared, and the
        // timer returns to 0 so a new attack may start.
        if (TimeAttack >= MaxTimeAttack)    //resetando os valores e flags depois do ataque
        {
            ShooterArrow = 0;
            ColliderAttack.SetActive(false);
            Anim.SetInteger("Attack", 0);
            TimeAttack = 0;
            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(4, 0);

        }
    }

    /// <summary>
    /// Air attack: the hitbox turns on at once for every weapon. Club and axe lengths are 0.54 s
    /// and 0.75 s (1.5 s axe in water), and the bow fires at 0.1 s.
    /// </summary>
    private void AirAttack()
    {
        if (TimeAttack == 0.00001f)
        {
            AirAttacking = true;
            PSM.PlaySFX(0);
            ColliderAttack.SetActive(true);
            Anim.SetInteger("Attack", 1);
            if (AttackID == 0) //Porrete
            {
                ColliderAttack.SetActive(true);
                Damage = 1;

                if (InWater)
                {
                    MaxTimeAttack = 0.54f;
                }
                else
                {
                    MaxTimeAttack = 0.54f;
                }

                Anim.Play("AttackAir", 1, 0);
            }
            if (AttackID == 1) //Machado
            {
                Damage = 2;
                if (InWater)
                {
                    MaxTimeAttack = 1.5f;
                }
                else
                {

                    MaxTimeAttack = 0.75f;

                }

                Anim.Play("AttackAx", 1, 0);

            }
            if (AttackID == 2) //Arco e flecha
            {
                Damage = 1;
                MaxTimeAttack = 0.27f;
                Anim.Play("AttackArrow", 1, 0);
                Anim.SetInteger("Attack", 3);
            }
        }

        if (AttackID == 2 && TimeAttack >= 0.1f && ShooterArrow == 0)
        {
            ShooterArrow = 1;
            Instantiate(Arrow, transform.position, transform.rotation).transform.localScale = Anim.transform.localScale;


        }

        if (TimeAttack >= 0.27f)
        {
            ColliderAttack.SetActive(false);
        }

        // Jump layers 2 and 5 are held at 0 during the swing. When it ends, the airborne layer is
        // raised again so the fall pose returns.
        TimeAttack += Time.deltaTime;
        Anim.SetLayerWeight(5, 0);
        Anim.SetLayerWeight(2, 0);

        if (TimeAttack >= MaxTimeAttack)     //resetando os valores e flags do ataque aereo
        {
            AirAttacking = false;
            ShooterArrow = 0;

            ColliderAttack.SetActive(false);
            Anim.SetInteger("Attack", 0);
            TimeAttack = 0;
            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(4, 0);
            if (IsGoldenForm)
            {
                Anim.SetLayerWeight(5, 1);
            }
            else
            {
                Anim.SetLayerWeight(2, 1);
            }
        }
    }
    //COLISÃO


    void OnCollisionEnter2D(Collision2D coll)
    {
        // Touching a platform parents the player to it so they ride along, and counts both feet as
        // grounded.
        if (coll.gameObject.tag == "Platform")
        {
            GroundA = true;
            GroundB = true;
            gameObject.transform.parent = coll.gameObject.transform;
            InPlatform = true;
            Platform = gameObject.transform.parent.gameObject;
        }
    }

    private void OnCollisionStay2D(Collision2D coll)  //COLIDE CONSTANTEMENTE ENQUANTO ESTÁ COLIDINDO
    {
        // Repeated on every contact step, so grounding and parenting stay refreshed while standing
        // on the platform.
        if (coll.gameObject.tag == "Platform")
        {
            GroundA = true;//DEIXA O PLAYER FICAR EM CIMA DA PLATAFORMA
            GroundB = true;
            gameObject.transform.parent = coll.gameObject.transform;
            InPlatform = true;
            Platform = gameObject.transform.parent.gameObject;
        }

    }
    void OnCollisionExit2D(Collision2D other)
    {
        // Leaving unparents the player and clears any inherited rotation. Platform itself stays
        // set, so the drop-through and distance checks can still use it.
        if (other.gameObject.tag == "Platform")// QUANDO SAI DA PLATAFORMA
        {
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            InPlatform = false;
            gameObject.transform.parent = null;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)  //rollingstone
    {
        // A rolling stone trigger switches walking to the stone-following mode in FixedUpdate.
        if (coll.gameObject.tag == "RollingStone")
        {
            InRollingStone = true;
        }
    }
    private void OnTriggerExit2D(Collider2D coll)  //rollingstone
    {
        if (coll.gameObject.tag == "RollingStone")
        {
            InRollingStone = false;
            transform.parent = null;
        }
        // Leaving water restores land values (gravity 10, JumpForce 1, speed 10, full oxygen) and
        // sets y velocity to 30 to lift the player out.
        if (coll.gameObject.tag == "Water")  //agua
        {
            print("saiu agua");
            OxigenMoldure.SetActive(false);
            Oxigen = 1;
            BE.gameObject.SetActive(false);
            Body.gravityScale = 10;
            JumpForce = 1;
            InWater = false;
            Velocity = 10;
            Body.velocity = new Vector2(Body.velocity.x, 30);
        }
    }
    /// <summary>
    /// Death sequence: 0.4 s of flicker through four 0.1 s color phases, then white. Between 0.5 s
    /// and 1 s, touching ground switches to the ground death clip and sets DeathTime to 10, so none
    /// of these windows matches again.
    /// </summary>
    private void DeathAnim()
    {
        if (DeathTime >= 0 && DeathTime < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
        }
        if (DeathTime >= 0.1f && DeathTime < 0.2f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        if (DeathTime >= 0.2f && DeathTime < 0.3f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        if (DeathTime >= 0.3f && DeathTime < 0.4f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        Anim.SetLayerWeight(7, 1);
        // First-frame setup clears steering, hurt flicker and blink state, and restores the normal
        // material before the air death clip starts.
        if (DeathTime == 0)
        {
            PSM.PlaySFX(6);
            TouchLeft = false;
            TouchRight = false;
            TimeDamage = 0;
            BlinkN = 0;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
            Anim.Play("PlayerDeathAir", 7, 0);
        }
        DeathTime += Time.deltaTime;

        if (DeathTime >= 0.5f && DeathTime < 1)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            if (GroundA || GroundB)
            {
                Anim.Play("PlayerDeath", 7, 0);
                DeathTime = 10;
            }
        }
    }
    /// <summary>
    /// TimeUnGold runs at double speed, so one 0.5 cycle takes 0.25 s of real time: about 0.125 s
    /// half-transparent, then 0.125 s opaque. Across the last 2 s of golden form that is about 8
    /// flickers.
    /// </summary>
    private void UnGold()
    {
        TimeUnGold += Time.deltaTime * 2;
        if (TimeUnGold > 0 && TimeUnGold < 0.25f)
        {
            gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
        }
        if (TimeUnGold > 0.25f)
        {
            gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            if (TimeUnGold > 0.5f)
            {
                TimeUnGold = 0;
            }
        }
    }

    /// <summary>
    /// The golden transform sequence runs on unscaled time. TransformStage moves through 0→1→2→3 at roughly 0.5
    /// s, 1 s and 1.5 s. The golden form becomes active (Update needs TransformStage == 3) only when the
    /// sequence finishes, and then it uses up one Golden charge.
    /// </summary>
    private void TransformGold()//transformar em golden
    {
        // The GOLD stat grows on every frame of the sequence, not once per transformation.
        Achievements.Gold++;
        Achievements.SetStat("GOLD",Achievements.Gold);

        if (TouchRight)
        {
            TouchRight = false;
        }
        if (TouchLeft)
        {
            TouchLeft = false;
        }

        Talking = true; // P SO PAUSAR O GAME


        // The first frame resets the golden duration, forces the club weapon and starts the UI
        // weapon blink. It also sets TouchJump, so Update's later jump check in the same frame
        // makes the player hop if JumpNumber is 0.
        if (TimeTransform == 0)
        {
            MaxTimeGolden = 7.5f;
            if (MUI.GetComponent<SaveLoad>().TempGoldenTLimit == 1)
            {
                MaxTimeGolden += MaxTimeGolden / 2;
            }
            AttackID = 0;
            MUI.AtualWeapon = 0;
            MUI.NBlinkChange = 4;
            MUI.TimeChangeWeapon = 0.0001f;
            PSM.PlaySFX(7);//verifica o audio do player golden
            Anim.SetLayerWeight(7, 1);
            Anim.SetInteger("Transforming", 0);
            TouchJump = true; //jump aumenta dnv(melhoria p transincao mais fluida)

            if (!TransformEffect.gameObject.activeSelf && TransformStage == 0)
            {
                TransformEffect.SetActive(true);
                TransformEffect.transform.GetChild(1).transform.localScale = new Vector3(2, 2, 1);
                TransformEffect.transform.GetChild(0).transform.localScale = new Vector3(4, 4, 1);
            }
            TransformStage = 0;


        }
        else //a caida na tela inicial
        {
            // After the first frame, jump state is cleared every frame and JumpNumber keeps
            // climbing, so once it passes 1 the double jump is denied.
            Anim.SetLayerWeight(7, 1);
            TimePressedJump = 0; // libera jump
            JumpNumber++;
            TouchJump = false;
            Jump = false;
            if (JumpNumber > 1)
            {
                CanDoubleJump = false;
            }
        }

        // After 0.25 s position is frozen, holding the player at the top of the hop for the
        // effect.
        if (TimeTransform > 0.25f && TransformStage == 0)
        {
            Anim.SetInteger("Transforming", 1);
            Body.constraints = RigidbodyConstraints2D.FreezePosition;
        }

        if (TimeTransform > 0.5f && TimeTransform < 1.5f)
        {
            if (TransformStage == 0)
            {

                TransformStage++;
            }
            // Between 1 s and 1.5 s stage 1 becomes 2: the burst sound plays and the Boom effect
            // spawns for 0.23 s.
            if (TimeTransform > 1 && TransformStage == 1)
            {
                Anim.SetInteger("Transforming", 2);
                PSM.PlaySFX(8);
                Destroy(Instantiate(Boom, transform.position, transform.rotation), 0.23f);
                TransformStage++;
                TransformEffect.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
                Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
            }
            Anim.SetInteger("Jump", 0);
        }

        if (TimeTransform > 0.25f && TimeTransform < 1f)
        {
            BlinkSprite(); //blink
        }


        // Unscaled time keeps the sequence advancing even while Time.timeScale is 0. The end sets
        // it back to 1.
        TimeTransform += Time.unscaledDeltaTime; //verificação do tempo de queda e anim

        if (TimeTransform > 1.5f && TransformStage == 2)
        {
            Anim.SetInteger("Transforming", 0);
            Anim.SetLayerWeight(7, 0);
            // Assigning FreezeRotation replaces all constraint flags, so position becomes free and
            // only rotation stays locked.
            Body.constraints = RigidbodyConstraints2D.None;
            Body.constraints = RigidbodyConstraints2D.FreezeRotation;// desbloqueio
            TransformEffect.transform.GetChild(0).transform.localScale = new Vector3(4, 4, 1);
            TransformEffect.SetActive(false);
            TimeTransform = 0;
            TransformStage++;
            IsGoldenForm = true;
            TransformingGold = false;
            Golden--;
            MUI.ConfigureGolden(Golden);
            IsGoldenForm = true;
            Body.velocity = new Vector2(0, 0);
            Talking = false;
            Time.timeScale = 1;

        }
    }

    List<string>Conquistas=new List<string>();

    /// <summary>
    /// Called once by a shock cast and then every frame while TimeShockSpell is nonzero. Only the
    /// first bolt is shown and animated. The player is pinned in place, volume is halved every
    /// frame after 1.8 s, and at 2 s everything is hidden and the timer returns to 0.
    /// </summary>
    public void ActiveShockSpell()
    {
        BlinkSprite();
        if (TouchRight)
        {
            TouchRight = false;
        }
        if (TouchLeft)
        {
            TouchLeft = false;
        }
        if (TimeShockSpell == 0)  // SE NÃO TIVER ESTADO ATIVO
        {
            Anim.SetLayerWeight(7, 1);
            Anim.SetInteger("Transforming", 1);

            foreach (var item in Shocks)
            {
                item.SetActive(false);
            }
        }

        // The bolt angle is flipped by tenths of a second. Example: t = 0.23 rounds to 0.2, giving
        // 2 (even), so a random 0 to 90 degree angle is applied when the angle is 0. t = 0.31
        // gives 3 (odd), which resets it to 0.
        if ((System.Math.Round(TimeShockSpell, 1)*10) % 2 == 0 && Shocks[0].transform.localEulerAngles.z==0)
        {
            Shocks[0].transform.localEulerAngles = new Vector3(0, 0, Random.value*90);
        }
        if ((System.Math.Round(TimeShockSpell, 1) * 10) % 2 != 0 && Shocks[0].transform.localEulerAngles.z != 0)
        {
            Shocks[0].transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        TimeShockSpell += Time.deltaTime;

        if (Shocks[0].activeSelf==false)  //PRIMEIRO RAIO EM CIMA
        {
            Shocks[0].SetActive(true);
            Shocks[0].GetComponent<Animator>().Play("ShockSpell", 0, 0);
            Shocks[0].SetActive(true);
            ShockEffect.SetActive(true);
            Body.velocity = new Vector3(0, 0,0);
            ShockPosition = transform.position; //freeza o personagem
        }
        if (TimeShockSpell > 0.09f)
        {
            transform.position = ShockPosition;
        }

        if (TimeShockSpell > 1.8f)
        {
            GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume / 2;
        }

        if (TimeShockSpell > 2f)    // DESATIVANDO OS SPRITES
        {
            foreach (var item in Shocks)
            {
                item.SetActive(false);         
                GetComponent<AudioSource>().Stop();
            }
            ShockEffect.SetActive(false);
            Anim.SetLayerWeight(7, 0);
            Anim.SetInteger("Transforming", 0);
            Talking = false;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
            TimeShockSpell = 0;
        }
    }

    /// <summary>
    /// The sprite material alternates between WhiteMaterial and NormalMaterial every 0.05 s of
    /// unscaled time. Within a single call the second check cannot fire right after the first,
    /// because TimeBlink was just reset.
    /// </summary>
    private void BlinkSprite()
    {
        TimeBlink += Time.unscaledDeltaTime;
        if (TimeBlink >= 0.05f && BlinkN == 0)
        {
            BlinkN = 1;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = WhiteMaterial;
        }
        if (TimeBlink >= 0.05f && BlinkN == 1)
        {
            BlinkN = 0;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
        }
    }
}
