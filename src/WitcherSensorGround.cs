/*
 * Reports to the parent Witcher whether this trigger touches anything tagged Ground, setting
 * NearGrond while touching and clearing it on exit.
 */
using UnityEngine;

public class WitcherSensorGround : MonoBehaviour
{
	private void Start()
	{
		W = transform.parent.GetComponent<Witcher>();
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag == "Ground")
		{
			W.NearGrond = true;
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Ground")
		{
			W.NearGrond = false;
		}
	}

	private Witcher W;
}
