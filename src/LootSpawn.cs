/*
 * Drops loot for a killed enemy. Spawn counts the kill in Achievements and in the Canvas
 * ManagerUI, throws one gold coin and rolls once for an orb. SpecialSpawn throws coins on a timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LootSpawn : MonoBehaviour {

    int CoinDropIncrease;
    int ItemDropIncrease;

    bool InBoss;
    float SpecialSpawnTime;
    SaveLoad SL;
    void Start () {
        CoinDropIncrease = PlayerPrefs.GetInt("CoinDrop");
        ItemDropIncrease = PlayerPrefs.GetInt("ItemDrop");

        SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
    }

    public void SpecialSpawn()
    {
        // When called every frame, this drops a coin while the timer is at zero, then again each
        // time the timer passes 0.1 s and resets.
        if (SpecialSpawnTime == 0)
        {
            SpawnCoins();
        }

        SpecialSpawnTime += Time.deltaTime;

        if (SpecialSpawnTime >= 0.1f)
        {
            SpecialSpawnTime = 0;
        }
    }

    public void Spawn()
    {
        Achievements.Kills += 1;
        Achievements.SetStat("KILLS", Achievements.Kills);
        SpawnCoins();
        SpawnItens();

        if (GameObject.Find("Canvas"))
        {
            GameObject.Find("Canvas").GetComponent<ManagerUI>().NKilledMonster += 1;
        }

    }

    void SpawnCoins()
    {       
        GameObject g = Instantiate(Resources.Load("GoldCoin") as GameObject, transform.position, transform.rotation);
        // Integer Random.Range excludes its maximum, so the x velocity is -1 or 0 and the y
        // velocity is 1.
        g.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1, 1), Random.Range(1, 2));
    }

    void SpawnItens()
    {
        // The roll maps to orbs: below 0.01 gives LifeOrb, 0.01 to 0.02 gives ManaOrb, 0.02 to
        // 0.03 gives GoldenOrb, and anything higher gives nothing. A TempItemDrop of 1 narrows the
        // roll to the range 0 to 0.5, which raises each orb's chance from 1% to 2%.
        float ItemArc = Random.Range(0f, 1f);
        if (SL.TempItemDrop == 1)
        {
            ItemArc = Random.Range(0f, 0.5f);
        }

        if (ItemArc < 0.01f)
        {
           // In scenes Level_A_001 and Level_A_002 the LifeOrb band drops nothing.
           if (SceneManager.GetActiveScene().name != "Level_A_001" && SceneManager.GetActiveScene().name != "Level_A_002")
            {
                Instantiate(Resources.Load("LifeOrb") as GameObject, transform.position, transform.rotation);
            } 

        }

        if (ItemArc >= 0.01f && ItemArc < 0.02f)
        {
            Instantiate(Resources.Load("ManaOrb") as GameObject, transform.position, transform.rotation);
        }

        if (ItemArc >= 0.02f && ItemArc < 0.03f)
        {
            if (SceneManager.GetActiveScene().name != "Level_A_001" && SceneManager.GetActiveScene().name != "Level_A_002")
            {
                Instantiate(Resources.Load("GoldenOrb") as GameObject, transform.position, transform.rotation);
            }
        }

    }

    
}
