/*
 * Keeps TDF.PlayerPresence true while a Player-tagged collider stays in this trigger, and clears
 * it when that collider leaves.
 */
using UnityEngine;

public class TDemonFoiceSensor : MonoBehaviour
{
    public TriDemonFoice TDF;
    
    void Start()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            TDF.PlayerPresence = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            TDF.PlayerPresence = false;
        }
    }
}
