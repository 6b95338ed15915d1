/*
 * Fires a projectile that flies horizontally, is removed shortly after hitting an enemy, and turns
 * into a standable platform when it strikes a layer 8 object that is not another arrow.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public Collider2D ColliderGround;
	public Collider2D ColliderAttack;
	public Collider2D ColliderSensor;

	void Start () {
		// Speed is 50 times localScale.x, so a mirrored arrow with scale x = -1 flies left at -50;
		// it is destroyed after 4 s if nothing stops it.
		GetComponent<Rigidbody2D>().velocity = new Vector2(50f * transform.localScale.x, 0f);
		Destroy(gameObject,4);
	}

	void OnTriggerEnter2D (Collider2D coll) {	
		if (coll.gameObject.tag == "EnemyTag" && ColliderAttack.enabled) {
			Destroy(gameObject,0.1f);
		}		

		// Stopping it, enabling the ground and sensor colliders and retagging it as Platform on
		// layer 15 lets the player stand on it, and later enemy hits no longer remove it because
		// the attack collider is off.
		if (coll.gameObject.layer == 8 && !coll.gameObject.name.Contains("Arrow")) {
			ColliderSensor.enabled = true;
			ColliderAttack.enabled = false;
			ColliderGround.enabled = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			gameObject.tag = "Platform";
			gameObject.layer = 15;
		}
	}

	void OnDestroy () {
		// A child named Player is detached and has InPlatform cleared first, because Unity
		// destroys children along with their parent.
		if (gameObject.transform.Find("Player")) {
			gameObject.transform.Find("Player").GetComponent<Player>().InPlatform = false;
			gameObject.transform.Find("Player").transform.parent = null;
		}
	}
}
