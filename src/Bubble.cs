/*
 * Pooled bubble that starts inactive and, after a random 1–2 s or when it leaves a Water trigger,
 * goes back under Center, stops and deactivates.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

	private float Timer, TimeOver;
	public Transform Center;

	void Start () {
		// TimeOver is drawn only once, so every reuse of this bubble lives the same length.
		TimeOver = Random.Range(1f,2f);
		gameObject.SetActive(false);
	}

	void Update () {
		Timer += Time.deltaTime;
		if (Timer > TimeOver) {
			transform.parent = Center;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
			transform.position = new Vector3(0f,0f,0f);
			gameObject.SetActive(false);
			// Clearing Timer lets the next activation count its lifetime from zero.
			Timer = 0f;
		}
	}

	void OnTriggerExit2D(Collider2D coll) {
		if(coll.gameObject.tag == "Water") {
			transform.parent = Center;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
			transform.position = new Vector3(0f,0f,0f);
			gameObject.SetActive(false);
			Timer = 0f;
		}
	}
}
