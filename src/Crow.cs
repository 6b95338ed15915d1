using UnityEngine;

//Script responsável pelo comportamento dos Corvos
public class Crow : MonoBehaviour {
    private bool PlayerDetected; //Verfica se o Corvo detectou se o player chegou perto
    public bool Death; //Ta morto?
    private float Tempo; //Tempo do movimento parabolico
    public float VeloX; //Velocidade X
    public float VeloY; //Velocidade Y

    public GameObject Burst;

    //Novo ataque
	[HideInInspector] public bool Frozed; //Ta congelado?
	private float FrozedTime; //Tempo congelado
	[HideInInspector] public float MaxFrozedTime; //Máximo de tempo congelado

	//Novo Som
	public AudioClip SoundDeath; //Som da morte
	public AudioClip[] SoundHit; //Som de acerto

	///<summary>Função do start do Corvo, retorna;</summary>
	void Start(){
		Tempo = 0.5f;
	}

	///<summary>Função do update do Corvo, retorna;</summary>
	void Update(){
		if(Frozed){
			// Untagging the body stops it counting as an enemy attack while frozen; the thaw below
			// restores the tag.
			transform.Find("Body").gameObject.tag = "Untagged";
			this.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(0f, 0.72f, 1f, 1f);
			this.gameObject.GetComponent<Animator>().speed = 0f;
			this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			FrozedTime += Time.deltaTime;

			//Efeito tremendo
			if (FrozedTime > MaxFrozedTime - 1){
				// In the last second the position rounded to 0.1 s flips left or right each tenth,
				// so the crow shakes before thawing.
				if ((System.Math.Round(FrozedTime, 1) * 10) % 2 == 0){
					transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
				}else{
					transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
				}
			}

			//Quando tempo termina
			if (FrozedTime > MaxFrozedTime){
				FrozedTime = 0f;
				this.gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				transform.Find("Body").gameObject.tag = "EnemyAttack";
				this.gameObject.GetComponent<Animator>().speed = 1f;
				// Scale x sets the flight direction: a positive scale flies to negative x.
				this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-VeloX * this.gameObject.transform.localScale.x * Time.deltaTime, this.gameObject.GetComponent<Rigidbody2D>().velocity.y);
				Frozed = false;
			}
		}
        if(PlayerDetected && !Death && !Frozed){
            // Velocities are multiplied by deltaTime, so VeloX and VeloY must be set large to
            // reach usable speeds.
            this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-VeloX * this.gameObject.transform.localScale.x * Time.deltaTime, this.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            Tempo += Time.deltaTime;
            // A 2 s cycle: 0 to 1 s goes down, 1 to 2 s goes up; Tempo starts at 0.5 so the first
            // dive is half as long.
            if(Tempo < 1f){
                this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(this.gameObject.GetComponent<Rigidbody2D>().velocity.x, -VeloY * Time.deltaTime);
            }
            if(Tempo > 1f){
                this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(this.gameObject.GetComponent<Rigidbody2D>().velocity.x, VeloY * Time.deltaTime);
            }
            if(Tempo > 2f){
                Tempo = 0f;
            }
        }
    }

	///<summary>Se o Corvo detectar o Player, retorna;</summary>
	private void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.tag == "Player"){
            // Once the crow notices the player it lives at most 10 more seconds.
            Destroy(this.gameObject, 10f);
            PlayerDetected = true;
        }
    }
}
