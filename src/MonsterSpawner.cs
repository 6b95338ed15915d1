/*
 * Plays TeleportSound on Start and then spawns one monster. The object destroys itself after
 * TimeSpawn seconds, defaulting to 2 when left at 0. Halfway through, it instantiates
 * Monster[IDMonster] and adds MonsterKillCounter in every scene except "BossB". While it overlaps
 * "Ground", it nudges itself upward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterSpawner : MonoBehaviour
{

    public GameObject[] Monster;
    public int IDMonster;
    GameObject P;

    float Tempo;
    public float TimeSpawn;

    bool Spawned;
    public AudioSource ASource;
    public AudioClip TeleportSound;
    void Start()
    {
        ASource = GetComponent<AudioSource>();
        P = GameObject.Find("Player");
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        if (TimeSpawn == 0)
        {
            TimeSpawn = 2;
        }
        // A small positive start value lets the timer in Update run; Spawn sets Tempo to 0, which
        // stops the counting.
        Tempo = 0.001f;
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        ASource.PlayOneShot(TeleportSound);
        Destroy(gameObject, TimeSpawn);
    }




    // Update is called once per frame
    void Update()
    {

        if(Tempo > 0)
        {
            Tempo += Time.deltaTime;
        }

        // Spawns at half the lifetime, e.g. TimeSpawn 2 spawns at about 1 second; Spawned keeps it
        // to a single spawn.
        if (Tempo > TimeSpawn - TimeSpawn/2 && Spawned == false)
        {



            Spawn();
        }
    }

    void Spawn()
    {
        Spawned = true;
        // The monster is spawned upright, matching the zero rotation forced on the spawner at
        // Start.
        GameObject BabyMonster = Instantiate(Monster[IDMonster], transform.position, Quaternion.Euler(0, 0, 0));
        if(SceneManager.GetActiveScene().name != "BossB")
        {
            BabyMonster.AddComponent(typeof(MonsterKillCounter));
        }

        Tempo = 0;
    }

    void OnTriggerStay2D(Collider2D other)
    {

        

        if (other.tag == "Ground")
        {
            // While inside ground, the spawner lifts 1 unit per physics step; entering the ground
            // lifts only 0.1. It keeps rising until it no longer overlaps.
            transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Ground")
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);

        }

    }


}
