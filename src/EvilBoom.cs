/*
 * After 0.5 s, turns off child 0's box collider, sets that child's Animator "Animation" to 1, and
 * destroys itself 0.16 s later.
 */
using UnityEngine;

public class EvilBoom : MonoBehaviour
{
    private float TimeToDestroy;
    private float MaxTimeToDestroy;

    private void Start()
    {
        MaxTimeToDestroy = 0.5f;
    }
    private void Update()
    {
        TimeToDestroy += Time.deltaTime;
        if(TimeToDestroy > MaxTimeToDestroy)
        {
            // The enabled check lets this run once, so the Destroy is not scheduled again every
            // frame.
            if (transform.GetChild(0).GetComponent<BoxCollider2D>().enabled) {
                transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                transform.GetChild(0).GetComponent<Animator>().SetInteger("Animation",1);
                Destroy(this.gameObject,0.16f);
            }
        }
    }
}
