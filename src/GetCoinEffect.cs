/*
 * Coin pickup effect: plays one random clip from Sound at the saved SFX volume, hides its sprite
 * after 0.26 s and destroys itself at 0.9 s.
 */
using UnityEngine;

public class GetCoinEffect : MonoBehaviour {
	float Tempo;
	public AudioClip[] Sound;
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
		GetComponent<AudioSource>().PlayOneShot(Sound[Random.Range(0,Sound.Length)]);
		Destroy(gameObject,0.9f);
	}
	
	void FixedUpdate () {
		Tempo += Time.deltaTime;
		if (Tempo > 0.26f) {
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
