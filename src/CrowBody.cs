using UnityEngine;

//Pequeno script em cada corpo do Corvo para definir sua morte ou congelamento
public class CrowBody : MonoBehaviour{
	public Crow C; //Crow Principal

	///<summary>Função do start do CrowBody, retorna;</summary>
	void Start(){

	}

	///<summary>Função do Update do CrowBody, retorna;</summary>
	void Update(){

	}

	///<summary>Função se ele encotrar outro objeto, retorna;</summary>
	private void OnTriggerStay2D(Collider2D other) {
		//Paro no tempo!
		if(other.gameObject.tag == "IceBurst"){
			// How long the crow stays frozen comes from the player, found by tag.
			C.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
			C.Frozed = true;
		}
		if(other.gameObject.tag == "FireBall"){
			// Sound, burst and loot happen only on the first lethal contact; OnTriggerStay2D fires
			// every physics step while overlapping.
			if(!C.Death){
				// Each sound gets its own object so it still plays after the crow is destroyed; it
				// is removed after 2 s.
				GameObject Sound = new GameObject();
				Sound.AddComponent<AudioSource>();
				Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				Sound.GetComponent<AudioSource>().PlayOneShot(C.SoundDeath);
				Destroy(Sound, 2f);
				Instantiate(C.Burst, transform.position, transform.rotation);
				C.gameObject.GetComponent<LootSpawn>().Spawn();
				C.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			// The fireball is used up even when the crow is already dead.
			other.GetComponent<FireBall>().DestroyEffect();
			Destroy(other.gameObject);
			Destroy(C.gameObject, 0.25f);
			if(!C.Death){
				C.Death = true;
			}
		}
		if(other.gameObject.tag == "PlayerAttack"){
			if(!C.Death){
				GameObject Sound = new GameObject();
				Sound.AddComponent<AudioSource>();
				Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				Sound.GetComponent<AudioSource>().PlayOneShot(C.SoundDeath);
				Destroy(Sound, 2f);
				Instantiate(C.Burst, transform.position, transform.rotation);
				C.gameObject.GetComponent<LootSpawn>().Spawn();
				C.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			C.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			Destroy(C.gameObject, 0.1f);
			C.Death = true;
		}
	}
}
