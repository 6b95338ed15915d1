/*
 * Short-lived burst that removes itself after 0.26 s and plays its explosion clip once, on the
 * first physics step where its sprite is visible to a camera.
 */
using UnityEngine;

public class BurstAcidBall : MonoBehaviour {

	public AudioClip SoundExplosion;
	public AudioSource ASource;
	private bool SoundPlayed;

	void Start () {
		Destroy(gameObject,0.26f);
	}
	
	void FixedUpdate () {
		if (GetComponent<SpriteRenderer>().isVisible) {
			if (!SoundPlayed) {
				SoundPlayed = true;
				ASource.enabled = true;
				ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
				ASource.PlayOneShot(SoundExplosion);
			}
		}
	}
}
