/*
 * One pooled flame shot: it arms its collider after a short delay and, when it expires or touches
 * the player, the ground or a platform, returns itself to the emitter that launched it.
 */
using UnityEngine;

public class Flame : MonoBehaviour {
	public FlameEmission FE;
	public FlameEmiterFBoss FEFB;
	private Animator Anim;
	private float TimePlatform, TimeLife;
	public float TimeLifeMax;

	void Start () {
		// An unset TimeLifeMax defaults to 1.5 s; FlameEmission.SetVelocity may override it with
		// its own TimeLife.
		if (TimeLifeMax == 0f) {TimeLifeMax = 1.5f;}
		GetComponent<BoxCollider2D>().enabled = false;
		Anim = GetComponent<Animator>();
	}
	void Update () {
       	TimeLife += Time.deltaTime;
		// The collider stays off for the first 0.1 s, so a fresh flame cannot hit anything next to
		// its start point.
		if (TimeLife >= 0.1f) {
			GetComponent<BoxCollider2D>().enabled = true;
		}
		if (TimeLife > TimeLifeMax) {
			GetComponent<BoxCollider2D>().enabled = false;
			if (FEFB) {
				FEFB.MakeImpact = false;
				FEFB.ReplaceFlame(gameObject);
			}
			if (FE) {
				FE.MakeImpact = false;
				FE.ReplaceFlame(gameObject);
			}
       		TimePlatform = 0f;
        	TimeLife = 0f;
		}
		// A non-zero TimePlatform means a platform was touched; the flame goes back 0.015 s later.
		if (TimePlatform != 0f) {
			TimePlatform += Time.deltaTime;
			if (TimePlatform > 0.015f) {
				if (FEFB) {
					FEFB.MakeImpact = false;
					FEFB.ReplaceFlame(gameObject);
				}
				if (FE) {
				FE.ReplaceFlame(gameObject);
				}
       			TimePlatform = 0f;
        		TimeLife = 0f;
			}
		}
	}

    void OnTriggerStay2D(Collider2D other) {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Ground") {
		// The FEFB owner gets the flame back only on Ground, and FindGround is set as well; the FE
		// owner gets it back on Player or Ground.
		if (FEFB && other.gameObject.tag == "Ground") {
	        	FEFB.ReplaceFlame(gameObject);
       			FEFB.FindGround = true;
		}
		if (FE) {
	        	FE.ReplaceFlame(gameObject);
		}
       		// Zeroing both timers means the next launch starts a full lifetime.
       		TimePlatform = 0f;
        	TimeLife = 0f;            
			GetComponent<BoxCollider2D>().enabled = false;
        }
        if (other.gameObject.tag == "Platform") {
            	TimePlatform = 0.0001f;
        	TimeLife = 0f;
			GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
