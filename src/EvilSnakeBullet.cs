/*
 * Draws a fading trail behind a snake fire ball using the Tails objects. From 0.1 to 0.3 s of each
 * cycle, the current tail is moved onto the ball every frame and detached from it. At 0.3 s the
 * previous tail is hidden and the index advances, wrapping from 8 to 0. Touching Ground spawns a
 * burst effect and destroys the ball, and OnDestroy then destroys every tail.
 */
using UnityEngine;

public class EvilSnakeBullet : MonoBehaviour
{
    public GameObject[] Tails;
    private int AtualTail;
    private float TimeTail;
    private float MaxTimeTail;

    // Start is called before the first frame update
    void Start()
    {
            transform.GetChild(0).GetComponent<Animator>().SetLayerWeight(1, 1.0f);
            transform.GetChild(0).GetComponent<Animator>().Play("EvilSnakeFireBall", 1, 0);      
    }

    // Update is called once per frame
    void Update()
    {
        TimeTail = TimeTail + Time.deltaTime;

        if(TimeTail > 0.1f)
        {
            Tails[AtualTail].GetComponent<Animator>().SetLayerWeight(1, 1.0f);
            Tails[AtualTail].GetComponent<Animator>().Play("TailSnakeFireBall", 1, 0);
            Tails[AtualTail].transform.position = this.transform.position;
            Tails[AtualTail].SetActive(true);
            Tails[AtualTail].transform.parent = null;

            if(TimeTail > 0.3f)
            {
                // The tail before index 0 is index 8, so Tails needs at least nine entries.
                if (AtualTail > 0)
                {
                    Tails[AtualTail - 1].SetActive(false);
                }
                else
                {
                    Tails[8].SetActive(false);
                }

                AtualTail++;
                if(AtualTail > 8)
                {
                    AtualTail = 0;
                }
                TimeTail = 0;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // BurstEnemyFire is loaded from Resources on each ground hit and given a random
            // rotation.
            Instantiate(Resources.Load("BurstEnemyFire") as GameObject, this.transform.position, new Quaternion(0, 0, Random.value*180, Random.value*180));
            Destroy(this.gameObject);
        }
    }

    private void OnDestroy()
    {
        // The tails were detached with parent = null, so destroying the ball would not remove
        // them; this loop does.
        for(int i = 0; i < Tails.Length; i++)
        {
            Destroy(Tails[i].gameObject);
        }
    }

}
