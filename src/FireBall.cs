using UnityEngine;

/// <summary>
/// The hero's fireball. It flies straight the way the hero faces and bursts on the enemy bodies
/// that call DestroyEffect, or on ground; if it hits nothing it is removed after two seconds.
/// </summary>
public class FireBall : MonoBehaviour
{
    void Start()
    {
        // The hero's sprite (Player.Anim) is flipped with localScale.x, so its sign is the
        // direction; the ball is flipped the same way.
        float Direction = 1;
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Anim.transform.localScale.x < 0)
        {
            Direction = -1;
        }
        transform.localScale = new Vector3(transform.localScale.x * Direction, transform.localScale.y, transform.localScale.z);
        Rigidbody2D Body = GetComponent<Rigidbody2D>();
        Body.gravityScale = 0;
        Body.velocity = new Vector2(20f * Direction, 0f);
        Destroy(gameObject, 2);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            DestroyEffect();
        }
    }

    /// <summary>
    /// Removes the ball (the body it hits makes its own burst); its collider is switched off at
    /// once so it hits nothing else before it is gone.
    /// </summary>
    public void DestroyEffect()
    {
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        Destroy(gameObject);
    }
}
