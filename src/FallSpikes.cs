/*
 * Drops a hazard after a warning once the player touches its trigger. While Fall is set, the
 * sprite shows WhiteMaterial for the first 0.1 s, then NormalMaterial. Until MaxTimeToFall (0.5 s
 * when left at 0), the object shakes sideways. After that it snaps back to XOriginal and gets a
 * gravity scale of 7. TimeToFall only grows once started, so the trigger's zero check starts the
 * sequence once.
 */
using UnityEngine;

public class FallSpikes : MonoBehaviour
{

    public bool Fall;
    public float TimeToFall;
    public float MaxTimeToFall;
    float ShakeTime;

    float XOriginal;

    int ShakeDirection;

    public GameObject Sprite;
    public Material WhiteMaterial;
    public Material NormalMaterial;


    // Start is called before the first frame update
    void Start()
    {
        // The child "Sprites" is used only when no Sprite was assigned; its current material is
        // kept as NormalMaterial.
        if (transform.Find("Sprites") != null)
        {
            if (Sprite == null)
            {
                Sprite = transform.Find("Sprites").gameObject;
            }
        }
        NormalMaterial = Sprite.GetComponent<SpriteRenderer>().material;
        // Starting at 0.125, half the 0.25 flip threshold, makes the first swing half as long,
        // which keeps the shake centred. At 10 units per second and 0.025 s per full swing, the
        // object moves +0.125, then −0.25, then +0.25, so it oscillates between XOriginal − 0.125
        // and + 0.125.
        ShakeTime = 0.125f;
        ShakeDirection = 1;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        XOriginal = transform.position.x;

        if(MaxTimeToFall == 0)
        {
            MaxTimeToFall = 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Fall == true)
        {

            if(TimeToFall < 0.1f)
            {
                Sprite.GetComponent<SpriteRenderer>().material = WhiteMaterial;
            }
            else
            {
                Sprite.GetComponent<SpriteRenderer>().material = NormalMaterial;
            }
            TimeToFall += Time.deltaTime;
            if(TimeToFall > MaxTimeToFall)
            {
                // The x position is reset every frame once the fall begins, removing any shake
                // offset.
                transform.position = new Vector3(XOriginal, transform.position.y, transform.position.z);
                GetComponent<Rigidbody2D>().gravityScale = 7;
            }
            if(TimeToFall < MaxTimeToFall)
            {
                   ShakeTime += Time.deltaTime * 10;
                   if (ShakeTime > 0.25f)
                   {
                       ShakeDirection *= -1;
                       ShakeTime = 0;
                   }

                   if (ShakeDirection == 1)
                   {
                       transform.position = new Vector3(transform.position.x + Time.deltaTime * 10, transform.position.y, transform.position.z);
                   }

                   if (ShakeDirection == -1)
                   {
                       transform.position = new Vector3(transform.position.x - Time.deltaTime * 10, transform.position.y, transform.position.z);
                   }
            }
         
        }
        
    }

    void OnTriggerStay2D(Collider2D other)
    {

        if(other.gameObject.tag == "Player")
        {
            // TimeToFall is zero only before the first Update after Fall is set, so the player can
            // start the fall only once.
            if (TimeToFall == 0)
            {
                Fall = true;
                print("q?");
            }

        }

    }
}
