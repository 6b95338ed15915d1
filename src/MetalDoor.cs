/*
 * Raises or lowers a door while shrinking or growing its collider, and flashes the door sprite as
 * it moves. OpedDoor and CloseDoor each move one frame's step per call, so they must be called
 * every frame until the door reaches its limit; with StartOpened, Update does this itself after
 * one second. Once fully open, the door marks itself Opened and reports IDDoor to its checkpoints.
 */
using UnityEngine;

public class MetalDoor : MonoBehaviour
{
    public CheckPoint[] CP;//MUST BE 2
    public Lever LeverLinked;
    public int IDDoor;
    public bool PrisionerDoor;
    public bool Opened;
    public GameObject Door;
    GameObject Collider;
    public bool StartOpened;
    float StartOpenedTime;
    float BrightTime;
    SpriteRenderer SpriteDoor;
    public Material NormalMaterial;
    public Material WhiteMaterial;
    bool DoBrightEffect;

    // Start is called before the first frame update
    void Start()
    {
        Collider = transform.Find("Collider").gameObject;
        SpriteDoor = transform.Find("LeverDoor").GetComponent<SpriteRenderer>();
        // The Inspector value is replaced by the sprite's own material, which the flash switches
        // back to.
        NormalMaterial = SpriteDoor.material;
    }

    // Update is called once per frame
    void Update()
    {
        if (StartOpened)
        {
            StartOpenedTime += Time.deltaTime;
            if (StartOpenedTime>1)
            {
                OpedDoor();
            }
        }
        if (DoBrightEffect)
        {
            BrightEffect();
        }
    }
    public void OpedDoor()
    {
        if (Door.transform.localPosition.y <5.16f)
        {
            DoBrightEffect = true;
            // Door and collider change by 25 units per second, so the climb from 0 to 5.16 takes
            // about 0.2 s.
            Collider.transform.localScale = new Vector3(1, Collider.transform.localScale.y - Time.deltaTime * 25, 1);
            Door.transform.localPosition = new Vector3(0, Door.transform.localPosition.y + Time.deltaTime * 25);
        }
        else
        {
            StartOpened = false;
            Opened = true;
            // Both slots are read here, so the array holds two entries; an empty slot is skipped.
            if (CP.Length>0)
            {
                if (CP[0])
                {
                    CP[0].RegisterDoorOpened(IDDoor);
                }
                if (CP[1])
                {
                    CP[1].RegisterDoorOpened(IDDoor);
                }
            }
        }
    }
    public void CloseDoor()
    {
        if (Door.transform.localPosition.y > 0)
        {
            DoBrightEffect = true;
            Collider.transform.localScale = new Vector3(1, Collider.transform.localScale.y + Time.deltaTime * 25, 1);
            Door.transform.localPosition = new Vector3(0, Door.transform.localPosition.y - Time.deltaTime * 25);
        }
        else
        {
            Opened = false;
        } 
    }
    public void BrightEffect()
    {
        BrightTime += Time.deltaTime;
        // White shows from 0 to 0.1 s and from 0.2 to 0.3 s, giving two flashes, then the effect
        // stops after 0.4 s.
        if ((BrightTime>0f && BrightTime<0.1f)|| (BrightTime > 0.2f && BrightTime < 0.3f))
        {
            SpriteDoor.material = WhiteMaterial;
        }
        else
        {
            SpriteDoor.material = NormalMaterial;
        }
        if (BrightTime >0.4f)
        {
            DoBrightEffect = false;
            BrightTime = 0;
        }
    }
}
