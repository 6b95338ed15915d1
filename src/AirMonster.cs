using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Flying enemy that patrols between walls at a held altitude, then dives at the player once it has
/// seen the player after 1.5 s of flight.
/// </summary>
public class AirMonster : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;
    public bool Stoped;//Stopea el movimiento de Vuelo/Ataque
    [HideInInspector]
    public bool Flight;//Activa el movimiento de Vuelo
    float TimeFlight;
    bool Attack;//Activa el movimiento de Ataque
    [HideInInspector]
    public bool Death;//Activa la animacion de Muerte
    GameObject Player;
    public GameObject ColliderAttack;//Determina su Collider de Daño
    public GameObject Burst;//Particula de daño
    bool PlayerPresence;//Confirma presencia del jugador en su area
    float TimeAttack;//Tiempo de ataque del Eco
    public float YMultiplier;//Descenso en ataque
    int Direction;//Direccion Horizontal
    public int InitialDirection;//Direccion Horizontal Inicial
    public GroundChecker GC;//Checker del Eco
    bool IdealAltitude;//Confirma alturar espectativa del Eco
    bool GroundA;//Choque de suelo en punto A
    bool GroundB;//Choque de suelo en punto B
    public Transform FloorCheck;//Boxcast A
    public Transform FloorCheck2;//Boxcast B
    Vector3 StartPosition;//Posicion de inicio
    [HideInInspector]
    public bool Frozed;//Bola de Hielo
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit; 

    void Start()
    {
        GC = transform.Find("Sprites/GroundChecker").GetComponent<GroundChecker>();// Busca el Checker
        Player = GameObject.FindGameObjectWithTag("Player");// Busca el player      
        ColliderAttack.SetActive(false);//Desactiva la reaccion de Daño inicial
        if (InitialDirection == 0)//Si su Direccion incial es "0" asigna la izquierda de manera automatica
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        else// Si su direccion inicial es diferente a "0" gira en 1,1
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
        if (Stoped)// Si tiene la propiedad de atraco, mira hacia la izquierda
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }
    private void Update()
    {
        //El eco puede recibir efecto de "Frozed" o "Hielo" (Efecto estandarizado a todos los monstruos)
        if (Frozed)
        {
            //Desactiva sus Tags
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            //Agarra su SpirteRenderer
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            //Desactiva los movimientos
            Flight = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            //En efecto de agitarse y estar a punto de terminar el efecto
            if (FrozedTime > MaxFrozedTime - 1)
            {
                // Rounding to tenths and multiplying by 10 gives a step count, for example 4.3 s
                // gives 43, which is odd, so it moves right. It shifts every tenth of a second,
                // which makes it shake during the last second of the freeze.
                if (System.Math.Round(FrozedTime, 1)*10 % 2 == 0)
                {
                    //Se mueve a la izquierda
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    //Se mueve a la derecha
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            // Thawing restores the tag and colour and resumes the patrol (unless Stoped) with a
            // fresh attack timer.
            if (FrozedTime > MaxFrozedTime)
            {
                //Inicia su movimiento
                FrozedTime = 0;
                //Regresa las caracteristicas iniciales de su SpriteRenderer
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                //Reactiva su Tag "EnemyAttack"
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Flight = !Stoped;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        //Guarda una posicion de inicio
        if (StartPosition.x == 0 && IdealAltitude)
        {
            // An x of exactly 0 counts as not yet recorded, so the start position is taken once
            // the enemy has reached its altitude.
            StartPosition = transform.localPosition;
        }
        //Hace el ckeo de los BoxCast Para ir de un lado a otro de manera aparentemente aleatoria
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            // Ground and EnemyWall are tested as separate layers, and a hit on either counts.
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
        //Establece muerte del enemigo
        if (Death)
        {
            // Flight (set by BodyAirMonster), Attack or Frozed still being set marks the first
            // frame of death. All are cleared below, so the burst, the sound and the loot happen
            // only once during the 0.25 s before destruction.
            if (Flight || Attack || Frozed)//Destruye las barras si entro en contacto con el jugador
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);//Instancia una particula de daño
                // The death sound plays on its own object so it keeps playing after this enemy is
                // destroyed.
                GameObject dummysound = new GameObject();
                dummysound.AddComponent<AudioSource>();
                dummysound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                dummysound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(dummysound, 2);
                gameObject.GetComponent<LootSpawn>().Spawn();
                Flight = false;
                Attack = false;
                Frozed = false;
            }
            Anim.SetLayerWeight(1, 0);//Activa la layer de muerte
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);//Destruye el objeto
        }
        if (!IdealAltitude)//va a la altura espectateiva
        {
            GoToIdealPosition();
        }
        if (!PlayerPresence && !Death && !Stoped && !Attack && !Frozed)//Coloca su despeje si no hay jugador presente
        {
            Flight = true;
        }
        // A dive starts only while airborne and after at least 1.5 s of patrol. TimeFlight goes
        // back to 0 after every dive.
        if (PlayerPresence && !Death && !Stoped && !GC.InGround && TimeFlight > 1.5f && !Frozed)//Coloca su ataque si el jugador esta presente
        {
            Flight = false;
            Attack = true;
        }
    }
    private void FixedUpdate()
    {
        //Realiza Funcion de despejandose
        if (Flight && IdealAltitude)
        {
            TimeFlight += Time.deltaTime;
            if (GroundA)//Activa cambiar de direccion dependiendo del base cast
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,  1);
                Direction = 1;
            }
            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2( 1,  1);
            }
            // Speed is scaled by deltaTime. With a 0.02 s step, 50 * 0.02 gives 1 unit per second.
            Body.velocity = new Vector2(50 * Direction * Time.deltaTime, Body.velocity.y);//Dependiente del tiempo
            // Climbs back at the same rate when it sags more than 0.5 below its start height.
            if (transform.localPosition.y < StartPosition.y - .5f)
            {
                Body.velocity = new Vector2(Body.velocity.x, 50 * Time.deltaTime);
            }
        }
        //Realiza funcion de ataque
        if (Attack)
        {
            // A TimeAttack of 0 marks the first attack step: the enemy faces the player and the
            // dive curve starts again from -1.
            if (TimeAttack == 0)//Antes de iniciar el ataque
            {
                Anim.SetInteger("Attack", 1);
                YMultiplier = -1;
                if (Player.transform.position.x >= gameObject.transform.position.x)//Encara al player
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                    Direction = 1;
                }
                else
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
            }
            TimeAttack += Time.deltaTime;//cuenta el tiempo
            if (TimeAttack > 0)//desde que inicio el ataque
            {
                Anim.SetLayerWeight(1, 1);//Inicia animacion
                if (TimeAttack < .5f)//Efecto de anticipacion
                {
                    // Anticipation: for the first 0.5 s it rises slowly before diving.
                    Body.velocity = new Vector2(0, 2);
                    Anim.SetInteger("Attack", 0);
                }
                else//Acaba efecto de anticipacion
                {
                    Anim.SetInteger("Attack", 1);
                    // YMultiplier grows from -1 to 1 by deltaTime, so vertical speed moves from -8
                    // to +8 over about 2 s. The enemy dives down and then swoops back up, and the
                    // dive ends when YMultiplier reaches 1.
                    Body.velocity = new Vector2(5 * Direction, YMultiplier * 8 );//Ataque dependiente de tiempo
                    YMultiplier +=  Time.deltaTime;
                    if (YMultiplier >= 1)//Dependiendo su resultado, finaliza el vuelo y regresa todo a su estado default
                    {
                        Body.velocity = new Vector2(Body.velocity.x, 0);
                        Anim.SetLayerWeight(1, 0);
                        TimeFlight = 0;
                        Flight = true;
                        // Clearing PlayerPresence means a new trigger contact is needed before the
                        // next dive.
                        PlayerPresence = false;
                        Attack = false;
                        TimeAttack = 0;
                    }
                }
            }      
        }
    }
    //Motor que corrige alturas
    private void GoToIdealPosition()
    {
        // Pushes the enemy up 2 units per frame while it touches ground. The first frame without
        // ground fixes its altitude for good.
        if (GC.InGround && !IdealAltitude)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        }
        else
        {
            IdealAltitude = true;
        }
    }
    //Revisa si el player entro en contacto con su area
    private void OnTriggerStay2D(Collider2D other)
    {
        // Contact is ignored until 1.5 s of flight, which gives the enemy a pause between dives.
        if(other.gameObject.tag == "Player" && TimeFlight > 1.5f)
        {
            PlayerPresence = true;
        }
    }
}
