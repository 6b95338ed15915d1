/*
 * Trigger handlers on the player's body collider turn contacts into effects on the linked Player
 * P. Hazards count only while P is neither in golden form nor turning golden: ice balls freeze P,
 * enemy attacks cost one life, and entering water switches P to water movement. Camera-limit zones
 * set and clear P.CameraLimit in any form.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour {

	public Player P;
	bool InPlatform;
	GameObject Platform;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {

	}

	void OnTriggerStay2D(Collider2D other){
        if (P.IsGoldenForm == false && P.TransformingGold == false)
        {
			if (other.gameObject.name.Contains("IceBall")){
				P.Freezed = true;
			}


			// A hit counts only when both the damage and shock-spell timers are zero, and setting
			// TimeDamage to 0.001 makes it nonzero, so later hits fail this test until it is back
			// at zero.
			if(other.gameObject.tag == "EnemyAttack" && P.TimeDamage == 0 && P.TimeShockSpell == 0){
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                P.Life -= 1;
				P.MUI.ConfigureLife(P.Life);
				P.TimeDamage = 0.001f;
			}


            // During a stay, acid balls are destroyed and shake the camera even when the damage
            // test above failed.
            if (other.gameObject.name == "AcidBall(Clone)" || other.gameObject.name == "BatAcidBall(Clone)"){
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                Destroy(other.gameObject);
            }
		}

		if(other.gameObject.tag == "CameraLimit"){
			P.CameraLimit = true;
		}
    }

	void OnTriggerEnter2D(Collider2D other){

        if (P.IsGoldenForm == false && P.TransformingGold == false)
        {
			if (other.gameObject.name.Contains("IceBall")){
				P.Freezed = true;
			}

			if(other.gameObject.tag == "EnemyAttack" && P.TimeDamage == 0 && P.TimeShockSpell == 0){
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
				P.Life -= 1;
				P.MUI.ConfigureLife(P.Life);
				P.TimeDamage = 0.001f;
                // These projectiles burst and are removed only when they dealt damage.
                if (other.gameObject.name == "AcidBall(Clone)" || other.gameObject.name == "BatAcidBall(Clone)"
                    || other.gameObject.name == "PersecutorBall(Clone)" || other.gameObject.name == "BeetleBullet(Clone)")
                {
                    Instantiate((GameObject)Resources.Load("BurstAcidBall"), transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                    Destroy(other.gameObject);
                }
			}

			if(other.gameObject.tag == "Water"){
				P.OxigenCollider.SetActive(true);
				// On entry, vertical speed is halved, then water gravity, jump force and speed are
				// set, and a splash is shown and removed after 0.3 seconds.
				P.Body.velocity = new Vector2(P.Body.velocity.x, P.Body.velocity.y / 2);
				P.BE.gameObject.SetActive(true);
				P.Body.gravityScale = 1;
				P.JumpForce = 0.37f;
				P.InWater = true;
				P.Velocity = 5;
				Destroy(Instantiate(P.Splash,transform.position,transform.rotation), 0.3f);
			}
		}
	}



    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "CameraLimit")
        {
			P.CameraLimit = false;
        }
    }

}
