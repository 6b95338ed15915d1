/*
 * Restores the referenced player's Oxigen to 1 when it leaves Water.
 */
using UnityEngine;
public class OxigenCollider : MonoBehaviour
{
    public Player P; 
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Water")
        {
            P.Oxigen = 1;
        }
    }
}
