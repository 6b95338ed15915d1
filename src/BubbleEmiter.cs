/*
 * Releases the Bubbles pool in timed bursts: each round picks a random count, emits the bubbles
 * one by one at random delays with a random size animation, then pauses 2–3 s before the next
 * round.
 */
using UnityEngine;

public class BubbleEmiter : MonoBehaviour {
	/// <summary>
	/// TimeEmission and TimePause count only while non-zero; 0 means stopped, so each is started
	/// with a small non-zero value.
	/// </summary>
	private float TimeStartEmission, TimeEmission, TimePause, TimePauseEmission;
	private int NBubbles, MaxNbubles, BubbleToStart;
	public Transform Center;
	public Transform [] Bubbles;
	int BubbleIndex;

	void Start () {
		TimeStartEmission = Random.Range(1f,2f);
		TimePauseEmission = Random.Range(2f,3f);
		BubbleIndex = 0;
		while (BubbleIndex  < Bubbles.Length) {
			Bubbles[BubbleIndex].gameObject.SetActive(false);
			BubbleIndex++;
		}
		BubbleIndex = 0;
		TimeEmission = 0.0001f;
	}
	
	void Update () {
		if (TimeEmission != 0f) {
			TimeEmission += Time.deltaTime;
			if (TimeEmission > TimeStartEmission) {
				Emite();
			}
		}

		if (TimePause != 0f) {
			TimePause += Time.deltaTime;
			if (TimePause > TimePauseEmission) {
				TimePause = 0f;
				TimeEmission =  0.1f;
			}
		}
	}

	void Emite() {
		if (NBubbles == 0) {
			// Random.Range(1,4) yields 1 to 3, and a round emits MaxNbubles + 1 bubbles (for 3:
			// indices 0 to 3), so Bubbles needs at least four entries.
			MaxNbubles = Random.Range(1,4);
		}
		Bubbles[BubbleIndex].gameObject.SetActive(true);
		Bubbles[BubbleIndex].localPosition = new Vector3(Random.Range(-0.5f,0.5f),0f,0f);
		Bubbles[BubbleIndex].GetComponent<Rigidbody2D>().velocity = new Vector2(0f,50f * Time.deltaTime);
		int Explosion = Random.Range(0,3);
		// Unparenting lets the bubble rise in world space instead of moving with the emitter.
		Bubbles[BubbleIndex].transform.parent = null;
		Bubbles[BubbleIndex].GetComponent<Bubble>().Center = gameObject.transform.GetChild(0).transform;
		if (Explosion == 0) {
			Bubbles[BubbleIndex].GetComponent<Animator>().Play("SmallBubble",0,0f);
		}

		if (Explosion == 1) {
			Bubbles[BubbleIndex].GetComponent<Animator>().Play("MediumBubble",0,0f);
		}
		if (Explosion == 2) {
			Bubbles[BubbleIndex].GetComponent<Animator>().Play("BigBubble",0,0f);
		}
		BubbleIndex += 1;
		if (NBubbles < MaxNbubles) {
			// Subtracting 0.1–0.5 s pushes the clock back below the start threshold, so the next
			// bubble waits that much longer.
			TimeEmission -= Random.Range(0.1f,0.5f);
			NBubbles += 1;
		}
		else {
			BubbleIndex = 0;
			NBubbles = 0;
			TimeEmission = 0f;
			TimePause = 0.0001f;
		}

	}
		
	public void Relocate() {

	}
}
