/*
 * Tracks whether this trigger overlaps anything tagged Ground or on layer 12. Leaving any such
 * object clears InGround until the next stay event sets it again.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour {

    public bool InGround;
    // Use this for initialization
    void Start () {
		
	}

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Ground" || other.gameObject.layer == 12)
        {
            InGround = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground" || other.gameObject.layer == 12)
        {
            InGround = false;
        }
    }

}
