/*
 * Runs a fixed pool of flame objects: it launches each pool entry once in order every
 * FrequenceFlame seconds, then only relaunches flames handed back through ReplaceFlame. Each
 * returned flame also shows ImpactEffect at its position for 0.25 s. Emission happens only while
 * CanEmit is set, and TypeFlame selects the animator layer used for color.
 */
using UnityEngine;

public class FlameEmission : MonoBehaviour {
	public int TypeFlame;
	public GameObject [] Flame;
	private float TimeToActive, TimeToRecover, TimeBurst;
	public float TimeLife;
	private int NextFlame, ReturnSlot, RelaunchSlot;
	public bool MakeImpact;
	public float FrequenceFlame;
	public GameObject ImpactEffect;
	private Transform StartPoint;
	public GameObject[] FlamesToReactive;
	public bool CanEmit, ToRight, ToLeft;
	// Use this for initialization
	void Start () {
		StartPoint = transform.Find("StartPoint").transform;
		MakeImpact = true;
		ImpactEffect = transform.Find("ImpactEffect").gameObject;
		ImpactEffect.SetActive(false);
		// Only the first pool entry is deactivated here, so Flame must have at least one element.
		Flame[0].SetActive(false);
		StartPoint = transform.Find("StartPoint").transform;
		// Ring buffer of returned flames, as long as the pool; ReturnSlot writes, RelaunchSlot reads.
		FlamesToReactive = new GameObject[Flame.Length];
		if (TypeFlame == 1) {
			StartPoint.GetComponent<Animator>().SetLayerWeight(1, 1f);
		}
        if (TypeFlame == 2) {
			StartPoint.GetComponent<Animator>().SetLayerWeight(2, 1f);
		}
		if (FrequenceFlame == 0f) {
			FrequenceFlame = 0.075f;
		}
	}

	// Update is called once per frame
	void Update () {
        // TimeBurst is started with a tiny value in ReplaceFlame and hides the impact effect once
        // it passes 0.25 s.
        if (TimeBurst != 0f) {
            TimeBurst += Time.deltaTime;
            if (TimeBurst > 0.25f) {
                TimeBurst = 0f;
                ImpactEffect.SetActive(false);
            }
        }
		// The timer keeps counting while CanEmit is false, so the first flame after re-enabling
		// comes out at once.
		TimeToActive += Time.deltaTime;
		if (TimeToActive > FrequenceFlame && CanEmit) {
			// NextFlame is never reset, so each pool object is launched this way only once; all
			// later launches come from FlamesToReactive.
			if (NextFlame < Flame.Length) {
				Flame[NextFlame].SetActive(true);
				Flame[NextFlame].transform.localPosition = StartPoint.localPosition;
				SetVelocity(Flame[NextFlame]);
				NextFlame++;
			}
			else {
				// An empty slot stalls emission until that slot is filled, since RelaunchSlot only
				// advances on a relaunch, which empties the slot.
				if (FlamesToReactive[RelaunchSlot] != null) {
					SetVelocity(FlamesToReactive[RelaunchSlot]);
					FlamesToReactive[RelaunchSlot] = null;
					RelaunchSlot++;
					if (RelaunchSlot >= FlamesToReactive.Length) {RelaunchSlot = 0;}
				}
			}
			TimeToActive = 0f;
		}
	}

	private void SetVelocity(GameObject F) {
		if (TimeLife != 0f) {
			F.GetComponent<Flame>().TimeLifeMax = TimeLife;
		}
		F.SetActive(true);
		// Starting the animations at a random point in the first half keeps flames from flickering
		// in step.
		F.GetComponent<Animator>().Play("NormalFlame",1,Random.Range(0f,0.5f));
     	F.GetComponent<Animator>().Play("PurpleFlame",0,Random.Range(0f,0.5f));
		F.transform.localRotation = StartPoint.localRotation;
		if (TypeFlame == 0) {
			F.GetComponent<Animator>().SetLayerWeight(1, 0f);
		}
		if (TypeFlame == 1) {
			F.GetComponent<Animator>().SetLayerWeight(1, 1f);
		}
		if (TypeFlame == 2) {
			F.GetComponent<Animator>().Play("FlameRed",2,Random.Range(0f,0.5f));
			F.GetComponent<Animator>().SetLayerWeight(2, 1f);
		}
		F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
		// Velocity is zeroed first; if both flags are set, ToRight wins because it is assigned
		// last; with neither, an 800 force along the flame's right axis, copied from StartPoint's
		// rotation, sends it in that direction.
		if (ToLeft) {
			F.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f,0f);
		}
		if (ToRight) {
			F.GetComponent<Rigidbody2D>().velocity = new Vector2(20f,0f);
		}
		if (!ToRight && !ToLeft) {
		F.GetComponent<Rigidbody2D>().AddForce(F.transform.right * 800f);
		}
		F.GetComponent<Flame>().FE = this;
		// Unparenting lets the flame fly in world space independent of the emitter.
		F.transform.parent = null;
	}

	 public void ReplaceFlame(GameObject F) {
		// The flame is reparented before its local position is read, so the impact effect lands at
		// the flame's spot in emitter space.
		F.transform.parent = gameObject.transform;
        F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        FlamesToReactive[ReturnSlot] = F;
		ReturnSlot += 1;
		// With four flames, returns fill slots 0, 1, 2, 3 and then 0 again.
		if (ReturnSlot >= Flame.Length) {ReturnSlot = 0;}
        TimeBurst = 0.001f;
        ImpactEffect.transform.localPosition = F.transform.localPosition;
        ImpactEffect.transform.eulerAngles = new Vector3(0f,0f,Random.Range(0,360));
		MakeImpact = true;
		if (TypeFlame == 1) {
			ImpactEffect.GetComponent<Animator>().SetLayerWeight(1, 1f);
		}
		else {
			ImpactEffect.GetComponent<Animator>().SetLayerWeight(1, 0f);
		}
        // The parked flame waits near StartPoint, within 0.3 units on x and y, inactive until it
        // is relaunched.
        F.transform.localPosition = new Vector3(StartPoint.localPosition.x + Random.Range(-0.3f,0.3f),StartPoint.localPosition.y + Random.Range(-0.3f,0.3f),StartPoint.localPosition.z);
       	F.SetActive(false);
    }

}
