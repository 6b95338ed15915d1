/*
 * A projectile that launches itself when spawned, turns its collider on after a short delay, and
 * bursts on contact with ground or platforms. Start sets its velocity from the sign of its local
 * scale, with overrides for names containing "Witcher" or "FinalBoss", and schedules destruction
 * after four seconds if nothing else removes it. Update runs two timers: TimeLife re-enables the
 * BoxCollider2D, and TimePlatform, started by a platform hit, removes the ball shortly afterwards.
 * Fire selects which burst prefab appears on impact.
 */
using UnityEngine;

public class AcidBall : MonoBehaviour
{
    public bool NotSetVelocity;
    public bool vertical;
    float TimePlatform;
    public bool Fire;
    float TimeLife;

    void Start()
    {
        // Stays disabled until TimeLife reaches 0.2 seconds in Update, so no trigger fires during
        // the ball's first frames.
        GetComponent<BoxCollider2D>().enabled = false;

        if(!NotSetVelocity)
        {
            // The scale sign sets the direction: localScale.y of 1 gives (0, -10), falling down,
            // and localScale.x of -1 gives (-10, 0), flying left.
            if(vertical)
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, -10 * gameObject.transform.localScale.y);
            else
                GetComponent<Rigidbody2D>().velocity = new Vector2(10 * gameObject.transform.localScale.x, 0);
            // These name checks run after the velocity above and replace it, with a force along
            // -transform.right or a doubled horizontal speed.
            if(gameObject.name.Contains("Witcher"))
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                GetComponent<Rigidbody2D>().AddForce(transform.right * - 500);
            }
            if(gameObject.name.Contains("FinalBoss"))
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                GetComponent<Rigidbody2D>().velocity = new Vector2(20 * gameObject.transform.localScale.x, 0);
            }
        }
        Destroy(gameObject, 4);
    }

    void Update()
    {

        TimeLife += Time.deltaTime;

        if(TimeLife >= 0.2f)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }

        // Zero means idle; a platform hit seeds 0.0001 so this check starts counting.
        if(TimePlatform != 0)
        {
            TimePlatform += Time.deltaTime;
            if(TimePlatform > 0.035f)
            {
                // About 0.035 s after the hit, destruction is scheduled 0.035 s later; resetting
                // to zero stops it being scheduled again on every later frame.
                Destroy(gameObject, 0.035f);
                TimePlatform = 0;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Ground")
        {
            if(Fire)
                Instantiate(Resources.Load("BurstEnemyFire") as GameObject, transform.position, new Quaternion(0, 0, (Random.value * 180), (Random.value * 180)));
            else
                Instantiate(Resources.Load("BurstAcidBall") as GameObject, transform.position, new Quaternion(0, 0, (Random.value * 180), (Random.value * 180)));
            Destroy(gameObject);
        }
        if(other.gameObject.tag == "Platform")
        {

            if(Fire)
                Instantiate(Resources.Load("BurstEnemyFire") as GameObject, transform.position, new Quaternion(0, 0, (Random.value * 180), (Random.value * 180)));
            else
                Instantiate(Resources.Load("BurstAcidBall") as GameObject, transform.position, new Quaternion(0, 0, (Random.value * 180), (Random.value * 180)));
            // Unlike ground, which destroys the ball at once, a platform only starts the short
            // removal timer.
            TimePlatform = 0.0001f;
        }
    }
}
