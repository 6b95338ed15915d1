using UnityEngine;

public class MonsterKillCounter : MonoBehaviour
{
    private void Start()
    {

    }
    /// <summary>
    /// Each destroyed monster increments the player's kill count, resets its timer and reconfigures
    /// the flame with the new total.
    /// </summary>
    void OnDestroy()
    {
        // A Unity null check: counting only runs when the player (gone at a scene's unload) has a
        // KCounter assigned.
        if (GameObject.FindGameObjectWithTag("Player") && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.KilledMonsters++;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.TimeToKill = 0;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.ConfigureFlame(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.KilledMonsters);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
