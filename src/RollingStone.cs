/*
 * A stone that rolls at a set horizontal speed and plays the animation for its direction. A
 * Velocity of zero defaults to 5. Positive speeds play "RollingStone" and negative ones play
 * "RollingStoneB". While Roll is set, Update overwrites the x velocity every frame and keeps y, so
 * gravity still applies.
 */
using UnityEngine;

public class RollingStone : MonoBehaviour
{
    public GameObject Tutorial;
    public bool ShowTutorial;
    public bool Roll;
    public float Velocity;

    void Start()
    {
        // A spawner that sets ShowTutorial right after Instantiate is seen here, because Start
        // runs later.
        if(!ShowTutorial)
        {
            Tutorial.SetActive(false);
        }

        if(Velocity == 0)
            Velocity = 5;

        if (Velocity > 0)
        {
            GetComponentInChildren<Animator>().Play("RollingStone",0,0);
        }
        else
        {
            GetComponentInChildren<Animator>().Play("RollingStoneB", 0, 0);
        }
    }

    void Update()
    {
        if(Roll)
            GetComponent<Rigidbody2D>().velocity = new Vector2(Velocity,GetComponent<Rigidbody2D>().velocity.y);
    }
}
