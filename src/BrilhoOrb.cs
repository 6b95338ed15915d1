/*
 * Once this object has been active for 0.13 s and Orb is set, it parks itself at the Orb's local
 * origin and deactivates; Tempo restarts so the next activation lasts as long.
 */
using UnityEngine;

public class BrilhoOrb : MonoBehaviour {
    private float Tempo;
	public GameObject Orb;	
	void Start () {
	}
	
	void Update () {
		Tempo += Time.deltaTime;
        if (Tempo > 0.13f && Orb) {
            Tempo = 0f;
            transform.parent = Orb.transform;
            transform.localPosition = new Vector3(0f, 0f, 0f);
            gameObject.SetActive(false);
        }
	}
}
