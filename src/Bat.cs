using UnityEngine;

/// <summary>
/// Controla mi migo batman
/// </summary>
public class Bat : MonoBehaviour
{
    public GameObject Burst;//Particulas de ataque
    GameObject Player;
    bool Approximate;//Acerca en estado default al player
    bool Attack;//Controla ataque de mounstruo
    bool Away;//Se aleja del jugador
    bool CanShoot;//Dispara
    [HideInInspector]
    public bool Death;//Activa muerte
    Rigidbody2D Body;//Rigidbody
    Animator Anim;//Animator
    Transform ShooterPoint;//Posicion de disparo
    float TimeAttack;//Tiempo de anticipacion en ataque
    float MinTimeMove;//Tiempo minimo para empezar a acercarse al player
    float MinTimeAway;//Tiempo minimo al estar lejos del player
    Vector3 OriginalPositoion;//Vector de posicion original
    public GameObject MagicBall;//Munición
    int Direction;//Direccion en X
    [HideInInspector]
    public bool Frozed;//Bola de Hielo
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit; 
    void Start()
    {
        Direction = 1;
        ShooterPoint = transform.Find("Sprites/Shooter");//Busca el shooter principal
        Approximate = true;//Activa aproximacion
        Body = GetComponent<Rigidbody2D>();
        // The player is found by name here. Every later use is guarded by the Player check, so the
        // bat stays idle if no object has that name.
        Player = GameObject.Find("Player");
        Anim = GetComponentInChildren<Animator>();//Agarra su Animator
        OriginalPositoion = gameObject.transform.position;//Guarda su posicion original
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
            Away = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            //En efecto de agitarse y estar a punto de terminar el efecto
            if (FrozedTime > MaxFrozedTime - 1)
            {
                // Same shake as the other monsters: even tenths of a second shift left and odd
                // tenths shift right during the last second of the freeze.
                if (System.Math.Round(FrozedTime, 1) * 10 % 2 == 0)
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
            if (FrozedTime > MaxFrozedTime)
            {
                //Inicia su movimiento
                FrozedTime = 0;
                //Regresa las caracteristicas iniciales de su SpriteRenderer
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                //Reactiva su Tag "EnemyAttack"
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                // After thawing, the bat first retreats and only then goes back to approaching.
                Away = true;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        if (Death)
        {//Muerte del murcielago
            Body.velocity = new Vector2(0, 0);
            // Any of the three states, or Frozed, being set marks the first frame of death. All
            // are cleared, so the burst, the sound and the loot run once while Destroy waits
            // 0.25 s.
            if (Attack || Away || Approximate || Frozed)//Destruye las barras si entro en contacto con el jugador
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);//Instancia una particula de daño
                GameObject dummysound = new GameObject();
                dummysound.AddComponent<AudioSource>();
                dummysound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                dummysound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                // The sound object is removed after 2 s, which is long enough for the clip.
                Destroy(dummysound, 2);
                gameObject.GetComponent<LootSpawn>().Spawn();
                Frozed = false;
            }
            Attack = false;
            Away = false;
            Approximate = false;
            Anim.SetLayerWeight(1, 0);//Activa la animacion de muerte
            Destroy(gameObject, 0.25f);//Destruye el objeto
        }
        if (!Death && Player && !Frozed)
        {
            // Faces the player: the sprite x scale is -1 when the player is to the right.
            if (Player.transform.position.x > gameObject.transform.position.x)
            {// vuelve al jugador
                transform.Find("Sprites").transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {// vuelve al jugador
                transform.Find("Sprites").transform.localScale = new Vector3(1, 1, 1);
            }
            if (Away)// Activa funcion de alejamiento del jugador
            {
                AwayFunction();
            }
            if (Attack)// Activa la funcion de ataque
            {
                AttackFunction();
            }
            // The bat approaches within 20 units and goes home beyond 40. Between 20 and 40 it
            // keeps its last velocity.
            if (Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 20)//Estado por default, que se acerca al jugador
            {
                ApproximateFunction();
            }
            if (Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) > 40) // Si no detecta al jugador se regresa a su posicion original
            {
                GoToOriginalLocation();
            }
        }      
    }
    //Funcion de acercamiento
    private void ApproximateFunction()
    {
        MinTimeMove += Time.deltaTime;//Cuenta cuanto tiempo a estado cerca del jugador
        CanShoot = true;//Permite disparar
        Attack = false;//Desactiva el ataque
        TimeAttack = 0;//Resetea la cuenta de ataque
        Anim.SetInteger("Anim", 0);//Ajusta su Animator
        //Dependiendo la distancia de donde sea el jugador, se abalanza sobre el o se regresa hasta tener la distancia correcta.
        //A si mismo, acciona el ataque dependiente de la distancia, la misma se calcula pitagoricamente.
        if (Vector3.Distance(gameObject.transform.position, new Vector3(Player.transform.position.x,Player.transform.position.y,Player.transform.position.z)) <= 8 && MinTimeMove >= 3)
        {
            MinTimeMove = 0;
            Body.velocity = new Vector2(0, 0);
            Attack = true;
            Approximate = false;
            return;
        }
        else if(gameObject.transform.position.x > Player.transform.position.x)
        {
                // Holds about 6 units of horizontal gap: it moves in at speed 2 when farther away
                // and backs off at speed 2 when closer.
                if(Player.transform.position.x + 6 < gameObject.transform.position.x)
                {
                    Body.velocity = new Vector2(-2, Body.velocity.y);
                }
                else
                {
                    Body.velocity = new Vector2(2, Body.velocity.y);
                }             
        }
        else if (gameObject.transform.position.x < Player.transform.position.x)
        {
            if (Player.transform.position.x - 6 < gameObject.transform.position.x)
            {
                Body.velocity = new Vector2(-2, Body.velocity.y);
            }
            else
            {
                Body.velocity = new Vector2(2, Body.velocity.y);
            }
        }
        // The second check overrides the first. Between 0.5 and 4 above the player it climbs, and
        // above 4 it sinks, so it hovers about 4 units over the player.
        if (gameObject.transform.position.y > Player.transform.position.y + .5f)
        {
            Body.velocity = new Vector2(Body.velocity.x, -2);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 0);
        }
        if (gameObject.transform.position.y < Player.transform.position.y + 4)
        {
            Body.velocity = new Vector2(Body.velocity.x, 2);
        }
    }
    private void AwayFunction()//Se aleja del Jugador
    {
        Anim.SetInteger("Anim", 0);
        MinTimeAway += Time.deltaTime;//Cuenta cuanto tiempo a permanecido lejos
        // After 3 s away it returns to approaching, but it still moves away during this frame.
        if (MinTimeAway >= 3)//Si cumple, borra tiempo y regresa el estado de acercarse al jugador
        {
            Away = false;
            MinTimeAway = 0;
            Approximate = true;
        }
        // Retreats from the player at a fixed speed of 2.
        if (Player.transform.position.x < gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(2, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(-2, Body.velocity.y);
        }

    }
    private void AttackFunction()//Funcion de ataque
    {
        Approximate = false;//Desactiva su proximidad
        Anim.SetInteger("Anim", 1);//Coloca el estado de ataque
        TimeAttack += Time.deltaTime;//Acumula tiempo de ataque
        // One shot at 0.5 s. CanShoot blocks any repeat until the attack ends.
        if (TimeAttack >= 0.5f && CanShoot)//Espera medio segundo para realizar el ataque
        {
            CanShoot = false;
            GameObject Mb = Instantiate(MagicBall, ShooterPoint.transform.position,ShooterPoint.transform.rotation);//Instancia el disparo
            // The shot's scale mirrors the sprite flip so it travels toward the player.
            Mb.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;//Ajusta su direccion
        }
        // At 0.85 s the attack ends and the bat retreats, with the shot enabled again for next
        // time.
        if (TimeAttack >= 0.85f)//Espera .85 segundos para irse lejos
        {
            Away = true;
            Approximate = false;
            Attack = false;
            TimeAttack = 0;
            CanShoot = true;
        }
    }
    private void GoToOriginalLocation()//Regresa a su posicion original
    {
        // Each axis moves at a fixed speed of 2 toward the start point, so the bat swings back and
        // forth around it.
        if(OriginalPositoion.x > gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(2, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(-2, Body.velocity.y);
        }
        if(OriginalPositoion.y < gameObject.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -2);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 2);
        }
    }
}
