/*
 * Shows the child sprite only while a Player-tagged collider stays in this trigger. While shown,
 * the first child bobs between 0.5 units above and 0.5 units below its starting height.
 */
using UnityEngine;

public class BallonAnim : MonoBehaviour
{
    private GameObject Ballon;
    /// <summary>
    /// 1 while moving up, 0 while moving down.
    /// </summary>
    private int Rising;
    private float YStart;
    private bool PlayerPresence;
    private SpriteRenderer SR;
    void Start()
    {
        Ballon = transform.GetChild(0).gameObject;
        YStart = Ballon.transform.localPosition.y;
        SR = GetComponentInChildren<SpriteRenderer>();
        SR.enabled = false;
        Rising = 1;
    }

    /// <summary>
    /// Moves at 2 units per second, so a full 2-unit cycle takes about a second. When the upward
    /// step passes the top, Rising flips and the downward branch also runs in the same step.
    /// </summary>
    void FixedUpdate()
    {
        if (SR.enabled)
        {
            if (Rising == 1)
            {
                Ballon.transform.localPosition = new Vector3(Ballon.transform.localPosition.x,
                    Ballon.transform.localPosition.y + Time.deltaTime * 2f, 0);
                if (Ballon.transform.localPosition.y > YStart + 0.5f)
                    Rising = 0;
            }
            if (Rising == 0)
            {
                Ballon.transform.localPosition = new Vector3(Ballon.transform.localPosition.x,
                    Ballon.transform.localPosition.y - Time.deltaTime * 2f, 0);
                if (Ballon.transform.localPosition.y < YStart - 0.5f)
                    Rising = 1;
            }
        }
    }

    /// <summary>
    /// Only Player-tagged colliders show or hide the sprite; bobbing pauses while hidden.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
    
    if(other.gameObject.tag == "Player"){

      SR.enabled = true;

    }
  }
   private void OnTriggerExit2D(Collider2D other) {
    
    if(other.gameObject.tag == "Player"){

      SR.enabled = false;

    }
  }
}
