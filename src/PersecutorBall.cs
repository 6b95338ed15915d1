/*
 * Homing ball that turns toward the Player-tagged object and moves forward along its own up axis,
 * dropping a cycling trail of Tails. It is destroyed after TimeDoDestroy seconds (5 by default) or
 * when no player exists, and its tails are destroyed with it.
 */
using UnityEngine;

public class PersecutorBall : MonoBehaviour {
	public GameObject P;
	public float Velo;
	private float rot;
	private Quaternion Rotacao;
	private GameObject Sprites;
	public float TimeDoDestroy;
	public GameObject [] Tails;
	private float TimeTail; 
	private int AtualTail;
	void Start () {		
		P = GameObject.FindGameObjectWithTag("Player");
		if (TimeDoDestroy == 0f) {
			TimeDoDestroy = 5f;
		}
		Destroy(gameObject,TimeDoDestroy);
		Sprites = transform.Find("Ball").gameObject;
		for (int i = 0; i < Tails.Length; i++) {
			Tails[i].gameObject.SetActive(true);
		}
	}
	
	void Update () {
		TimeTail += Time.deltaTime;
		// From 0.2 s on, the current tail is moved to the ball every frame; at 0.3 s it is left
		// behind and the previous one is hidden.
		if (TimeTail > 0.2f) {
			Tails[AtualTail].GetComponent<Animator>().Play("PersecutorBallTail",0,0f);
			Tails[AtualTail].transform.position = transform.position;
			Tails[AtualTail].SetActive(true);
			Tails[AtualTail].transform.parent = null;
			if (TimeTail > 0.3f) {
				if (AtualTail > 0) {
					Tails[AtualTail - 1].SetActive(false);
				}
				else {
					// Index 8 is hard-coded as the last tail, so Tails needs at least nine entries
					// and the cycle runs from 0 to 8.
					Tails[8].SetActive(false);
				}
				AtualTail += 1;
				if (AtualTail > 8) {
					AtualTail = 0;
				}
				TimeTail = 0f;
			}
		}
		Sprites.transform.eulerAngles = new Vector3(0f,0f,Sprites.transform.eulerAngles.z + 500f * Time.deltaTime);
		if (P) {
			float Angle = Mathf.Atan2(P.transform.position.y - transform.position.y, P.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
			// The 90° offset aligns local up with the target; a player straight to the right gives
			// atan2 = 0°, so a rotation of -90° points up along +x.
			Rotacao = Quaternion.Euler(0f,0f,Angle - 90f);    
            // A Slerp factor of 2 times deltaTime turns the ball gradually, so it curves toward
            // the player instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, Rotacao, 2f * Time.deltaTime);         
			transform.Translate(0f, Velo * Time.deltaTime, 0f);
		}
		if (!P && GameObject.FindGameObjectWithTag("Player")) {
			P = GameObject.FindGameObjectWithTag("Player").gameObject;
		}
		if (!P && !GameObject.FindGameObjectWithTag("Player")) {
			Destroy(gameObject);
		}
	}

	void OnDestroy() {
		for (int i = 0; i < Tails.Length; i++) {
			// Tails were unparented when placed, so they would outlive the ball unless destroyed
			// here.
			Destroy(Tails[i].gameObject);
		}
	}
}
