using UnityEngine;

/// <summary>
/// Spins and shrinks a ring sprite from scale 4.
/// </summary>
public class CircleGoldenTransform : MonoBehaviour {
	GameObject Sprite;
	float VeloScale;
	int ScaleState; 
	// Use this for initialization
	void Start () {
		Sprite = transform.GetChild(0).gameObject;
		VeloScale = 8f;
		Sprite.transform.localScale = new Vector3(4f,4f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks by VeloScale-5 = 3 units per second, from 4 to zero in about 1.33 seconds; scale
		// keeps falling below zero.
		Sprite.transform.localScale = new Vector3(Sprite.transform.localScale.x - (VeloScale - 5) * Time.deltaTime, Sprite.transform.localScale.y - (VeloScale - 5) * Time.deltaTime, 1f);
		Sprite.transform.eulerAngles = new Vector3(0f,0f,Sprite.transform.eulerAngles.z + 1000f * Time.deltaTime);
		// ScaleState only flips between 0 and 1 by scale thresholds and affects nothing else.
		if (ScaleState == 0) {
			if (Sprite.transform.localScale.x > 1f) {
				ScaleState = 1;
			}

		}
		if (ScaleState == 1) {
			if (Sprite.transform.localScale.x < 0.5f) {
				ScaleState = 0;
			}
		}
	}
}
