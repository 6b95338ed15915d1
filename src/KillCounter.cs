using UnityEngine;

/// <summary>
/// A room fight starts when the player stands in the trigger. Monsters spawn on a timer, and kills
/// light flames. Kills also decay when the player takes too long, and the doors open once
/// MaxKillMonsters is reached.
/// </summary>
public class KillCounter : MonoBehaviour
{
    public bool Active;// se ele está ativo(mecanica ativa)
    public GameObject[] Flames;//luzes que tem em cada fogueia

    public GameObject[] Monsters;//monstros
    public GameObject MonsterSpawner;//spawner de monstros
    public Transform[] SpawnPoints;//pos de spawners

    public float FrequenceToSpawn;//frequencia de spawns
    private float TimeToSpawn;// time para spawn

    public int MaxKillMonsters;//maximo de monstros para matar
    public int KilledMonsters;//mosntros mortos

    public float MaxTimeToKill;//tempo maximo para o player matar o monstro
    public float TimeToKill;// time para matar monstro

    public bool OpenDoorOnFinish;//se vai abrir a porta no final
    bool OpeningDoor;
    public GameObject[] Door;

    public GameObject P;//player

    private int SpawnPointIndex;
    private bool Finished;

    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player");
        
        for (int i = 0; i < Flames.Length; i++)
        {
            Flames[i].SetActive(false);
        }
        // A zero set in the Inspector means the default is used: 3 seconds before a kill is lost
        // and 2 seconds between spawns.
        if (MaxTimeToKill == 0)
        {
            MaxTimeToKill = 3;
        }
        if (FrequenceToSpawn == 0)
        {
            FrequenceToSpawn = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Active && !Finished)// mecanica
        {
            TimeToSpawn += Time.deltaTime;
            // The decay timer runs only while at least one kill is counted, so an empty counter
            // never ticks down.
            if (KilledMonsters > 0)
            {
                TimeToKill += Time.deltaTime;
            }
            if (TimeToSpawn > FrequenceToSpawn)
            {

                // A spawn point 5 or more units from the player is sought; after 100 draws that
                // all fall near him (every point near), the last one drawn is taken.
                int Draws = 0;
                do// não spawnar o monstro perto do player
                {
                    SpawnPointIndex = Random.Range(0, SpawnPoints.Length);
                } while (Vector3.Distance(SpawnPoints[SpawnPointIndex].position,P.transform.position)<5 && ++Draws < 100);


                print(Vector3.Distance(SpawnPoints[SpawnPointIndex].position, P.transform.position));//printa a distancia do player para o spawner
                GameObject Spawner = Instantiate(MonsterSpawner, SpawnPoints[SpawnPointIndex].position, SpawnPoints[SpawnPointIndex].rotation);//instancia de spawner
                Spawner.GetComponent<MonsterSpawner>().Monster = Monsters;// passa os monstros para o spawner

                int IDMonster = Random.Range(0, Spawner.GetComponent<MonsterSpawner>().Monster.Length);// pega um inteiro aleatorio
                Spawner.GetComponent<MonsterSpawner>().IDMonster = IDMonster;//ID de qual monstro spawnará

                TimeToSpawn = 0;// tempo para spawnar monstro zerado 
            }
            // Each lapse of MaxTimeToKill costs one kill. With the default 3, holding 2 kills for
            // 6 seconds without the timer being reset drops the count to 0.
            if (TimeToKill > MaxTimeToKill )// caso passe do tempo de MortKill
            {
                if (KilledMonsters > 0)
                {
                    KilledMonsters--;
                }
                TimeToKill = 0;
                ConfigureFlame(KilledMonsters);
            }
            // Finished stops spawning and decay for good. The door opening below keeps running
            // because it is outside this check.
            if (KilledMonsters >= MaxKillMonsters)// para o player matar todos os monstro antes do tempo
            {
                Finished = true;
                if (OpenDoorOnFinish)
                {
                    
                    OpeningDoor = true;
                    
                }
                
            }
        }
        if (OpeningDoor)
        {
            OpenDoorOnFinishFunction();
        }

    }

    /// <summary>
    /// N passes Flames.Length when a monster that appeared before the last kill dies after it; then
    /// every flame is lit. The flames turn blue only once the kill target has been reached.
    /// </summary>
    public void ConfigureFlame(int N)// trocar as fogueiras para azul ou verde
    {
        for (int i = 0; i < Flames.Length; i++)
        {
            Flames[i].SetActive(false);
        }
        for (int i = 0; i < N && i < Flames.Length; i++)
        {
            Flames[i].SetActive(true);
            if (KilledMonsters >= MaxKillMonsters)
            {
                Flames[i].GetComponentInChildren<Animator>().SetInteger("Blue",1);
            }
            else
            {
                Flames[i].GetComponentInChildren<Animator>().SetInteger("Blue", 0);
            }
        }
    }
    void OpenDoorOnFinishFunction()// abre portas
    {
        
        for (int i = 0; i < Door.Length; i++)
        {
            
            Door[i].GetComponent<MetalDoor>().OpedDoor();
            // The component turns itself off only after the last door in the array reports Opened,
            // so until then every door is asked to open each frame.
            if (Door[Door.Length-1].GetComponent<MetalDoor>().Opened)
            {
                this.gameObject.GetComponent<KillCounter>().enabled = false;
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // This runs only while the fight is inactive, so the player is registered once per
        // activation.
        if (other.gameObject.tag == ("Player") && Active==false)
        {
            Active = true;
            other.gameObject.GetComponent<Player>().InBattleCounter = true;
            other.gameObject.GetComponent<Player>().KCounter = this;
        }
    }
}
