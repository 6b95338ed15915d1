using UnityEngine;

/// <summary>
/// Sits on a rolling stone and carries the player standing on it.
/// </summary>
public class SensorRollingStone : MonoBehaviour
{
    public Player P;
    RollingStone RS;

    void Start()
    {
        RS = GetComponentInParent<RollingStone>();
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D other) 
    {
        if(other.gameObject.tag == "Player")
        {
            P.RS = RS;
            // Parenting the player to the sensor makes it follow the stone.
            other.gameObject.transform.parent = gameObject.transform;

            // The player is pushed 10 units faster than the stone in its rolling direction unless
            // he holds the other way (TouchLeft, TouchRight: the held direction, set by PlayerBtns),
            // where Player keeps him at the stone's own speed.
            if(RS.Velocity > 0 && !P.TouchLeft)
                other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x + 10 , other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            if(RS.Velocity < 0 && !P.TouchRight)
                other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x - 10 , other.gameObject.GetComponent<Rigidbody2D>().velocity.y);

        }
    }
}
