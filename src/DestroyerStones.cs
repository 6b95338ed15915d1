/*
 * Destroys any object whose name contains "RollingStone" while that object stays inside this
 * trigger.
 */
using UnityEngine;

public class DestroyerStones : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D other) 
    {
        if(other.gameObject.name.Contains("RollingStone"))
        {
            Destroy(other.gameObject);
        }
    }

}
