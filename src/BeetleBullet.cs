/*
 * Moves a projectile either straight along its facing or in a hopping arc, spins its Sprites
 * child, and removes itself on touching a trigger whose name contains Wall.
 */
using UnityEngine;

public class BeetleBullet : MonoBehaviour
{
    public float Velo;
    public bool Linear;

    // Start is called before the first frame update
    void Start()
    {
        if(Linear)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(15 * gameObject.transform.localScale.x, 0);
        }
        else
        {
            // Arc mode launches upward at 20 and keeps the current x speed. Its horizontal motion
            // comes from the Translate in Update instead.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,20);

        }   
    }

    // Update is called once per frame
    void Update()
    {
        if(!Linear)
        {
            transform.Translate(Velo * Time.deltaTime * gameObject.transform.localScale.x, 0, 0);
        }
        transform.Find("Sprites").transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Wall"))
        {
            Destroy(gameObject);
        }

    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            // Bounce height scales with frame time. At 60 fps this sets about 33 upward.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 2000 * Time.deltaTime);
        }

    }
}
