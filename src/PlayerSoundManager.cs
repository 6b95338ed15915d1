/*
 * Plays player sound effects chosen by an integer code, rereading the saved SFX volume before each
 * sound.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

	public AudioClip [] SwordAir;
	public AudioClip[] JumpVoice;
	public AudioClip[] Fireball;
	public AudioClip[] JumpFall;
	public AudioClip ShockSpell;
	public AudioClip ColdAir;
	public AudioClip[] DamageSound;
	public AudioClip[] TransformSound;

	private AudioSource ASource;
	void Start () {
		ASource = GetComponent<AudioSource>();
		ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
	}
	
	void SetSfxVolume() {
		ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
	}

	/// <summary>
	/// Codes 0 to 8 map to sword, jump voice, fireball, landing, shock, cold, damage, to-human and
	/// to-form sounds; any other value plays nothing.
	/// </summary>
	public void PlaySFX (int i) {
		ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
		//Sword
		if (i == 0) {
			// Random.Range(0,3) picks 0 to 2, so SwordAir, JumpVoice and JumpFall each need three
			// clips; Fireball needs two, and TransformSound needs two for codes 7 and 8.
			ASource.PlayOneShot(SwordAir[Random.Range(0,3)]);
		}

		//Jump Voice
		if (i == 1) {
			// The jump voice plays on only about 40% of jumps.
			if (Random.value < 0.4f) {
				ASource.PlayOneShot(JumpVoice[Random.Range(0,3)]);
			}
		}

		//FireBall			
		if (i == 2) {
			ASource.PlayOneShot(Fireball[Random.Range(0, 2)]);
		}

		//JumpFalll
		if (i == 3) {
			// Landing, shock and cold sounds are skipped while this source is still playing
			// anything, so they never overlap another clip on it.
			if (!ASource.isPlaying) {
				ASource.PlayOneShot(JumpFall[Random.Range(0, 3)]);
			}
		}

		//ShockSpell
		if (i == 4) {
			if (!ASource.isPlaying) {
				ASource.PlayOneShot(ShockSpell);
			}
		}

		//Cold
		if (i == 5) {
			if (!ASource.isPlaying) {
				ASource.PlayOneShot(ColdAir);
			}
		}

		//DamageSound
		if (i == 6) {
				ASource.PlayOneShot(DamageSound[Random.Range(0, DamageSound.Length)]);
		}

		//ToHumanSound
		if (i == 7) {
				ASource.PlayOneShot(TransformSound[0]);
		}

		//ToFormSound
		if (i == 8) {
				ASource.PlayOneShot(TransformSound[1]);
		}


		

	}
}
