using UnityEngine;

/// <summary>
/// Sky platform the hero can drop through. Near is true while the hero stands on it; Player then
/// moves it to the pass-through layer for a moment.
/// </summary>
public class FalsePlataform : MonoBehaviour
{
    public bool Near;

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Near = true;
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Near = false;
        }
    }
}
