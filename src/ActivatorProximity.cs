/*
 * A trigger zone that fires level events set in the inspector while the player stays inside it.
 * These events include enabling the tutorial stone spawner, showing the boss life bar, fixing or
 * releasing the camera, activating monsters and random objects, and closing metal doors. After the
 * first contact, PlayerPresence stays true, so Update keeps closing doors every frame even after
 * the player leaves. The zone deactivates or destroys itself when its work is done, but the
 * monster and random-object branches destroy it only when CloseDoor is off.
 */
using UnityEngine;

public class ActivatorProximity : MonoBehaviour
{
    public bool ShowTutorialStone;
    public GameObject StoneSpawner;
    public bool CloseDoor;
    public GameObject[] ObjectToActive;
    public GameObject MonstersGroup;
    public GameObject[] RandomObjects;
    public bool ActiveLifeBoss;
    public bool ActiveMonsters;
    bool WasClosed;
    bool PlayerPresence;

    public Transform PositionSetCamera;
    public bool NormalizeCamera;

    void Start()
    {
        
    }

    void Update()
    {
        if(CloseDoor && PlayerPresence)
        {
            CloseDoorFunction();
        }
    }

    /// <summary>
    /// CloseDoor is called on every door in the array, but only the last entry's Opened flag
    /// decides when the zone deactivates. With three doors, the zone stays active until
    /// ObjectToActive[2] reports not Opened. Every entry needs a MetalDoor component.
    /// </summary>
    void CloseDoorFunction()
    {
        for(int i = 0; i < ObjectToActive.Length; i ++)
        {
            ObjectToActive[i].GetComponent<MetalDoor>().CloseDoor();
            if(!ObjectToActive[ObjectToActive.Length-1].GetComponent<MetalDoor>().Opened)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerStay2D(Collider2D other) 
    {
        if(other.gameObject.tag == "Player")
        {
            // Cleared after the first run, so the spawner is switched into tutorial mode only
            // once.
            if(ShowTutorialStone)
            {
                StoneSpawner.GetComponent<SpawnerRollingStone>().Tutorial = true;
                StoneSpawner.gameObject.SetActive(true);
                ShowTutorialStone = false;
            }

            if(ActiveLifeBoss)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject.SetActive(true);
            }

            PlayerPresence = true;

            // Both camera branches can run in the same frame. NormalizeCamera runs second, so it
            // clears FixedCamera again.
            if(PositionSetCamera)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera = true;
                GameObject.FindGameObjectWithTag("MainCamera").transform.position = PositionSetCamera.position;
            }

            if(NormalizeCamera)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera = false;
            }

            if(CloseDoor)
            {
                CloseDoorFunction();
            }

            // When CloseDoor is set, the zone is kept, because destroying it would stop the
            // door-closing loop in Update.
            if(ActiveMonsters)
            {
                MonstersGroup.SetActive(true);
                ActiveMonsters = false;
                if(!CloseDoor)
                {
                    Destroy(gameObject);
                }
            }

            // An empty array skips this branch. Otherwise every object is activated on each stay
            // frame for as long as the zone exists.
            if(RandomObjects.Length != 0)
            {
                for(int i = 0; i < RandomObjects.Length; i ++)
                {
                    RandomObjects[i].SetActive(true);
                }
                
                if(!CloseDoor)
                {
                    Destroy(gameObject);
                }
            }
            
        }
    }

}
