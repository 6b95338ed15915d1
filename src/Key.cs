using UnityEngine;

public class Key : MonoBehaviour
{

    public CheckPoint CP;
    public int ID;
    public GameObject burst;

    /// <summary>
    /// Stay rather than Enter, so a player already inside the collider still collects; the collider
    /// turned off at the end stops repeat counts in the physics steps before Destroy takes effect.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            CP.RegisterKeyUsed(ID);
            other.GetComponent<Player>().KeysNumber++;
            GameObject b = Instantiate(burst, transform.position, transform.rotation);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().Keys.SetActive(true);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber++;
            GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysText.text = GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber.ToString();

            // The burst effect is removed after a quarter second.
            Destroy(b, 0.25f);

            // Stat is pushed with the running total, not the increment.
            Achievements.Keys++;
            Achievements.SetStat("KEYS", Achievements.Keys);

            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);
        }

    }
}
