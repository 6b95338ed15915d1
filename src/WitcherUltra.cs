using UnityEngine;

//Script responsável pelo comportamento do Cavaleiro
public class WitcherUltra : MonoBehaviour {
	/// <summary>
	/// Behaviour codes read by Update: 0 idle, 1 summon monsters, 2 flame shot, 3 lightning; -10 is
	/// set on death and matches none of them.
	/// </summary>
	private Rigidbody2D Body; //Corpo
	public Animator Anim; //Animador
	public Animator AnimEyes; //Animador dos olhos

	//Comportamento da Morte
	[HideInInspector] public bool Death; //Ta morto?
	private GameObject Player; //Player

	//Comportamento da Tiro
	public Transform ShootPoint; //Ponto que o tiro é instanciado
	public GameObject Bullet; //Prefab da bala
	public GameObject LightningObj; //Prefab do raio
	public GameObject[] Mon; //Monstros possíveis para nascer
	/// <summary>
	/// Stays 2 from Start so the first attack is always the flame shot.
	/// </summary>
	private int Behavior; //Comportamento do cavaleiro
	private bool Idle; //Ta ocioso?
	private bool SpawnMonster; //Começar a spawnar o monstro?
	private bool DirectionalShoot; //Começou o tiro?
	public bool Lightning; //Atirando raios?
	[HideInInspector] public bool NearGrond; //Perto do chão?
	[HideInInspector] public int Direction; //Direção para onde o chefe está olhando

	//Tempos
	private float TimeIdle; //Tempo ocioso
	private float MaxTimeIdle; //Tempo ocioso maxímo
	private float TimeSpawnMonster; //Tempo do nascimento
	private float TimeLightning; //Tempo do Raio
	private float TimeDirectionalShoot; //Tempo do tiro
	private float MaxTimeDirectionalShoot; //Tempo máximo do tiro
	private float TimeTeleport; //Tempo do Teleporte
	private float TimeFlutuate; //Tempo da flutuação
	[HideInInspector]  public float TimeDamage; //Tempo do Dano

	//Variáveis numéricas
	private int NShoot; //Número atual de tiros dado
	private int i, f; //Variáveis utilitárias da iteração for
	private int NexBehavior; //Próximo comportamento
	private int NextLocation; //Próxima posição

	//Adicionais da Mira
	private Quaternion Rotacao; //Rotação da Mira
	public GameObject P; //Player Dnv
	private GameObject Emission; //Emissor do tiro de fogo
	
	//Adicional do Teleporte
	public Transform[] Locations; //Localizações possíveis
	public GameObject TeleportEffect; //Prefab do efeito do teleporte

	//Comportamento da Morte
	public GameObject DeathBurst; //Prefab da explosão da morte
	
	//Adicional do Nascimento do Monstro
	private Vector3 SpawnPosition; //Posição do nascimento do monstro
	public GameObject Spawner; //Instanciador de Monstro

	//Novos Ataques
	private Vector3 InitialPosition;
	private bool CanWalk; //Pode andar?
	private int WalkPass; //Passos
	private float WalkTime; //Tempo andando
	private float XVelocityWalk; //Velocidade headcrabeana
	private float TimeCounterAttack; //Tempo do ataque em comtraposição aos tiros
	private float TimeDying; //Tempo morrendo
	private int KDying; //Parecer que ta explodindo

	//Adicional do Desbloqueio do Portão
	public MetalDoor DoorToOpen; //Porta a ser aberta

	//Adicional do Som
	public AudioSource ASource; //Fonte do som
	public AudioClip[] SoundHit; //Som do acerto

	///<summary>Função do start do Witcher, retorna;</summary>
	private void Start() {
		//Nova física
		CanWalk = true;
		XVelocityWalk = 4f;

		//Emissor
		Emission = transform.Find("Sprites/FlameEmission").gameObject;
		ShootPoint = Emission.transform.Find("StartPoint");
		ShootPoint.GetComponent<SpriteRenderer>().enabled = false;

		//Gerais
		MaxTimeDirectionalShoot = 1.25f;
		MaxTimeIdle = 2f;
		WalkTime = 1.5f;
		InitialPosition = transform.position;
		AnimEyes = transform.Find("Sprites/Eyes").GetComponent<Animator>();
		Anim = transform.Find("Sprites").GetComponent<Animator>();
		Body = GetComponent<Rigidbody2D>();
		Behavior = 2;
		P = GameObject.Find("Player");
		Anim = GetComponentInChildren<Animator>();
		f = 1;
		SpawnPosition = new Vector3(47f, -96.84f, 0f);
		ASource = GetComponent<AudioSource>();
	}

	///<summary>Função do update do Witcher, retorna;</summary>
	private void Update() {
		//Comportamento da Morte
		if (Death) {
			//Execução única
			if (TimeDying == 0) {
				// Runs on the first dying frame only, since Dying sets TimeDying above 0 right
				// away.
				Idle = false;
				Behavior = -10;
				CanWalk = false;
				SpawnMonster = false;
				DirectionalShoot = false;
				Lightning = false;
				TimeDamage = 0f;
				if (GameObject.FindGameObjectWithTag("EnemyTag")) {
					// Removes just one object with that tag per call.
					Destroy(GameObject.FindGameObjectWithTag("EnemyTag"));
				}
				if (GameObject.Find("Player")) {
					// Turns off the player's hurtbox so nothing can hurt them during the death
					// animation.
					P.transform.Find("Idle/Body").GetComponent<BoxCollider2D>().enabled = false;
				}
				GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
				print("caraca");
			}
			Dying();
			return;
		}

		//Rotação dos Olhos e Asas
		if (P) {
			if (P.transform.localPosition.y >= -88f) {
				if (P.transform.localPosition.x >= transform.position.x + 4f) {
					AnimEyes.SetInteger("Eye", 2);
				}
				if (P.transform.localPosition.x < transform.position.x - 4f) {
					AnimEyes.SetInteger("Eye", -2);
				}
				if (P.transform.localPosition.x < transform.position.x + 4f && P.transform.localPosition.x >= transform.position.x - 4f) {
					AnimEyes.SetInteger("Eye", 3);
				}
			}
			else {
				if (P.transform.localPosition.x >= transform.position.x + 4f) {
					AnimEyes.SetInteger("Eye", 1);
				}
				if (P.transform.localPosition.x < transform.position.x - 4f) {
					AnimEyes.SetInteger("Eye", -1);
				}
				if (P.transform.localPosition.x < transform.position.x + 4f && P.transform.localPosition.x >= transform.position.x - 4f) {
					AnimEyes.SetInteger("Eye", 0);
				}
			}
		}

		//Caso esteja vivo
		if (P) {
			//Nova Física
			if (CanWalk) {
				Walking();
			}
			else {
				// Any value other than 4 means CounterAttack has doubled the speed (4 to 8) and
				// the knockback is still running; at 4 the boss just stands still.
				if (XVelocityWalk != 4f) {
					CounterAttack();
				}
				else {
					Body.velocity = new Vector2(0f, 0f);
				}
			}

			//Dano
			if (TimeDamage > 0f) {
				TackingDamage();
			}

			//Momentos de cada comportamento
			if (Behavior == 0) {
				Idle = true;
			}
			if (Behavior == 1) {
				SpawnMonster = true;
			}
			if (Behavior == 2) {
				DirectionalShoot = true;
			}
			if (Behavior == 3) {
				Lightning = true;
			}

		}
		//Se não...
		else {
			Body.velocity = new Vector2(0, 0);
			Lightning = false;
			DirectionalShoot = false;
			SpawnMonster = false;
		}
	}

	///<summary>Voltar após ser atacado pelo player, retorna;</summary>
	private void CounterAttack() {
		if (TimeCounterAttack == 0) {
			//Impossibilita ataques
			transform.position = new Vector3(transform.position.x, InitialPosition.y, 1f);
			Lightning = false;
			NShoot = 0;
			TimeSpawnMonster = 0f;
			SpawnMonster = false;
			ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
			Emission.GetComponent<FlameEmission>().CanEmit = false;
			DirectionalShoot = false;
			if (TimeLightning < 2.5f) {
				TimeLightning = 2.5f;
			}

			//Impossibilita andar
			CanWalk = false;
			// Doubling marks the knockback as running for Update; the 0.35 s timeout below puts it
			// back to 4.
			XVelocityWalk *= 2f;

			//Impulso para o lado contrário do player
			if (transform.position.x < P.transform.position.x) {
				Body.velocity = new Vector2(-15f, Body.velocity.y);
				// Hard arena bounds: if pushing 8 units left would pass x 34, or right would pass
				// x 63, push the other way instead.
				if (transform.position.x - 8f < 34f) {
					Body.velocity = new Vector2(15f, Body.velocity.y);
				}
			}
			if (transform.position.x > P.transform.position.x) {
				Body.velocity = new Vector2(15f, Body.velocity.y);
				if (transform.position.x + 8f > 63f) {
					Body.velocity = new Vector2(-15f, Body.velocity.y);
				}
			}

			//Se afasta do Y do base
			if (transform.position.y > InitialPosition.y) {
				Body.velocity = new Vector2(Body.velocity.x, 1f);
			}
		}
		MaxTimeIdle = 2f;
		TimeCounterAttack += Time.deltaTime;
		// About 0.35 s of knockback at 15 units/s before walking resumes.
		if (TimeCounterAttack > 0.35f) {
			XVelocityWalk = 4f;
			TimeCounterAttack = 0f;
			Body.velocity = new Vector2(0, 0);
			CanWalk = true;
		}
	}

	///<summary>Função Fixed Update do cavaleiro, retorna;</summary>
	private void FixedUpdate() {
		//Caso esteja vivo...
		if (!Death) {
			//Se estiver Ocioso...
			if (Idle) {
				TimeIdle += Time.deltaTime;
				if (TimeIdle > 1f) {
					Idle = false;
					TimeIdle = 0f;
					Behavior = 1;
				}
			}

			//Se comecou a invocar monstros...
			if (SpawnMonster) {

				//Caso o player não esteja ativo nacena...
				if (!P) return;

				TimeSpawnMonster += Time.deltaTime;
				if (TimeSpawnMonster > 1f) {
					// With two or more enemies alive the spawn is skipped, but the round still
					// counts toward the two attempts.
					if (GameObject.FindGameObjectsWithTag("EnemyTag").Length < 2) {
						GameObject SpawnObj = Instantiate(Spawner, SpawnPosition, this.transform.rotation);

						SpawnObj.GetComponent<MonsterSpawner>().IDMonster = 0;
						SpawnObj.GetComponent<MonsterSpawner>().Monster[0] = Mon[Random.Range(0, Mon.Length)];
						TimeSpawnMonster = 0f;
						NShoot += 1;
					}
					else {
						TimeSpawnMonster = 0f;
						NShoot += 1;
					}

					if (NShoot >= 2) {
						NShoot = 0;
						TimeSpawnMonster = 0f;
						SpawnMonster = false;

						//Muda o comportamento para o tiro
						Behavior = 2;
					}
				}
				else if (P && TimeSpawnMonster >= 0.9f) {
					SpawnPosition = new Vector3(96f, -96.84f, 0f);
					// Keeps rerolling the spawn x within 78 to 113 until it is at least 7 units
					// from the player; the loop has no other exit.
					while (Vector2.Distance(SpawnPosition, P.transform.position) < 7f) {
						SpawnPosition = new Vector3(Random.Range(78, 114), -96.84f, 0f);
					}
				}
			}

			//Se comecou a atirar em direção do Player...
			if (DirectionalShoot) {

				//Caso o player não esteja ativo o chefe não atira
				if (!P) return;

				ShootPoint.GetComponent<SpriteRenderer>().enabled = true;
				// Angle in degrees from the shoot point to the player, used as the Z rotation of
				// the aim.
				float angle = Mathf.Atan2(P.transform.position.y - ShootPoint.transform.position.y, P.transform.position.x - ShootPoint.transform.position.x) * Mathf.Rad2Deg;
				TimeDirectionalShoot += Time.deltaTime;

				// The first second is aim-up time; flame emits only from 1 s until
				// MaxTimeDirectionalShoot (1.25 s normally, 2 s after taking damage).
				if (TimeDirectionalShoot >= 1f && TimeDirectionalShoot < MaxTimeDirectionalShoot) {
					Rotacao = Quaternion.Euler(0f, 0f, angle);
					// A Slerp factor above 1 is clamped to 1, so the aim snaps straight onto the
					// player.
					ShootPoint.transform.rotation = Quaternion.Slerp(ShootPoint.transform.rotation, Rotacao, 40f);
					Emission.GetComponent<FlameEmission>().CanEmit = true;
					Emission.SetActive(true);
				}

				if (TimeDirectionalShoot >= MaxTimeDirectionalShoot) {
					ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
					Emission.GetComponent<FlameEmission>().CanEmit = false;
					MaxTimeDirectionalShoot = 1.25f;
					TimeDirectionalShoot = 0f;
					DirectionalShoot = false;
					// Random.Range(1, 4) on ints gives 1, 2 or 3, so after an attack the boss
					// never picks 0 (idle).
					Behavior = Mathf.FloorToInt(Random.Range(1, 4));
				}
			}

			//Se comecou a atirar raios...
			if (Lightning) {

				//Caso o player não esteja ativo o chefe não atira
				if (!P) return;
				TimeLightning += Time.deltaTime;
				if (TimeLightning > 2.5f) {
					SpawnPosition = new Vector3(P.transform.position.x, -99.25f, 0f);
					GameObject SpawnObj = Instantiate(LightningObj, SpawnPosition, this.transform.rotation);
					NShoot += 1;
					TimeLightning = 0f;
					SpawnObj.transform.position = SpawnPosition;
				}

				// Two bolts per round, 2.5 s apart, each dropped at the player's current x.
				if (NShoot > 1) {
					NShoot = 0;
					TimeLightning = 0f;
					Lightning = false;
					XVelocityWalk = 4f;
					MaxTimeIdle = 2f;
					Behavior = Mathf.FloorToInt(Random.Range(1, 4));
				}
			}
		}
	}

	///<summary>Andar pelo mapa com headcrabs, retorna;</summary>
	private void Walking() {
		// WalkTime equals exactly 1.5 only at the start of a step, so the direction is chosen once
		// per hop.
		if (WalkTime == 1.5f) {
			float RandomValue = Random.value;
			if (transform.position.x > P.transform.position.x) {
				Body.velocity = new Vector2(XVelocityWalk, Body.velocity.y);
				if (transform.position.x > 106f) {
					Body.velocity = new Vector2(-XVelocityWalk, Body.velocity.y); ;
				}
			}
			if (transform.position.x < P.transform.position.x) {
				Body.velocity = new Vector2(-XVelocityWalk, Body.velocity.y);
				if (transform.position.x < 86f) {
					Body.velocity = new Vector2(XVelocityWalk, Body.velocity.y); ;
				}
			}
		}
		// WalkTime drops 5 per second and doubles as the vertical speed: from 1.5 it rises for 0.3
		// s, then falls until it is back below the start height.
		WalkTime -= Time.deltaTime * 5f;
		Body.velocity = new Vector2(Body.velocity.x, WalkTime);

		//Anima os braços
		if (WalkTime < -0.95f) {
			Anim.SetLayerWeight(1, 1f);
			Anim.SetInteger("Walk", 1);
		}

		// A hop ends only when falling and below the starting Y, so the boss lands near the same
		// height every step.
		if (WalkTime < 0 && transform.position.y < InitialPosition.y) {
			Anim.SetLayerWeight(1, 0f);
			Anim.SetInteger("Walk", 0);
			Body.velocity = new Vector2(Body.velocity.x, 0f);
			WalkTime = 1.5f;
		}
	}

	///<summary>Reage ao dano, retorna;</summary>
	private void TackingDamage() {
		// Runs once per hit only when the hitter sets TimeDamage to exactly 0.00001; after the
		// first frame adds deltaTime it never matches again, so the knockback and sound are not
		// repeated.
		if (TimeDamage == 0.00001f) {
			CounterAttack();

			//Som
			ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
			ASource.PlayOneShot(SoundHit[Random.Range(0, 3)]);
		}
			
		Anim.SetLayerWeight(2, 1f);
		TimeDamage += Time.deltaTime;
		if (TimeDamage >= 0f && TimeDamage < 0.1f) {
			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 0.0f, 0.0f, 1f);
		}
		if (TimeDamage >= 0.1f) {
			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
		// After 2 s the hit ends and the fight restarts on a slower flame shot: aim starts at 0.5
		// s and firing lasts until 2 s.
		if (TimeDamage >= 2f) {
			Anim.SetLayerWeight(2, 0f);
			TimeDamage = 0f;
			Lightning = false;
			NShoot = 0;
			TimeSpawnMonster = 0f;
			SpawnMonster = false;
			ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
			Emission.GetComponent<FlameEmission>().CanEmit = false;
			DirectionalShoot = false;
			TimeDirectionalShoot = 0.5f;
			MaxTimeDirectionalShoot = 2f;
			Behavior = 2;
		}
	}

	///<summary>Morrendo :C, retorna;</summary>
	private void Dying() {
		// Called on every dying frame, not once.
		DoorToOpen.OpedDoor();
		if (TimeDying == 0) {
			//Som
			ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
			ASource.PlayOneShot(SoundHit[3]);
			Emission.SetActive(false);
			Body.gravityScale = 1;
			
			Anim.SetLayerWeight(2, 1f);
			Anim.Play("WitcherBigDying", 2, 0f);
		}
		// Dying resets TimeDying to exactly 0.0001 each 0.2 s cycle, so this gives one small
		// random sideways push per flash.
		if (TimeDying == 0.0001f) {
			Body.velocity = new Vector2(Random.Range(-1f, 1f), Body.velocity.y);
		}

		TimeDying += Time.deltaTime;
		if (TimeDying >= 0f && TimeDying < 0.1f) {
			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 0.0f, 0.0f, 1f);
		}
		if (TimeDying >= 0.1f) {
			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
		if (TimeDying >= 0.2f) {
			TimeDying = 0.0001f;
			KDying += 1;
			
		}
		// 20 flashes of 0.2 s each, about 4 s, before the camera is told the boss is beaten.
		if (KDying >= 20) {
			GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().DefeatBoss = true;
			Destroy(this.gameObject);
		}
	}
}
