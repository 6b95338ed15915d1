/*
 * Tracks whether a symbol is broken and shows a bobbing BaloonDestroy hint while the player stands
 * in its trigger. BodyEvilSymbol reads and sets Destroyed and uses DestroySound, BaloonDestroy and
 * Anim for the break sequence. ConfigureCaptured puts the symbol straight into the broken state.
 * It turns off both colliders, hides the hint and sets the "Destroy" animator flag.
 */
using UnityEngine;

public class EvilSymbol : MonoBehaviour
{
    public int IDRelativeCheckPoint;
    public Sprite Broken;
    public bool Destroyed;
    public GameObject BaloonDestroy;
    int Direction;
    public Animator Anim;
    public AudioClip DestroySound;

    // Start is called before the first frame update
    void Start()
    {
        Direction = 1;
        BaloonDestroy = transform.Find("BaloonDestroy").gameObject;
        BaloonDestroy.SetActive(false);
        Anim = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Looks up BaloonDestroy and Anim itself, so it still works if it is called before Start has
    /// run.
    /// </summary>
    public void ConfigureCaptured()
    {
        if (BaloonDestroy == null)
        {
            BaloonDestroy = transform.Find("BaloonDestroy").gameObject;
        }
        Anim = GetComponentInChildren<Animator>();
        // Disables the collider on the child object holding the Animator, as well as the collider
        // on this object.
        Anim.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        Destroyed = true;
        BaloonDestroy.SetActive(false);
        Anim.SetBool("Destroy", true);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && Destroyed == false)
        {
            BaloonDestroy.SetActive(true);

            // Direction: up until the balloon passes 3, then down until below 1.7.
            if (Direction > 0)
            {
                // The hint rises at 1 unit per second, so one pass between 1.7 and 3 takes about
                // 1.3 s.
                BaloonDestroy.transform.localPosition = new Vector3(0, BaloonDestroy.transform.localPosition.y + Time.deltaTime, 0);
                if (BaloonDestroy.transform.localPosition.y > 3)
                {
                    Direction = -1;
                }
            }

            if (Direction < 0)
            {
                BaloonDestroy.transform.localPosition = new Vector3(0, BaloonDestroy.transform.localPosition.y - Time.deltaTime, 0);
                if (BaloonDestroy.transform.localPosition.y < 1.7f)
                {
                    Direction = 1;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // After the symbol is destroyed, exit no longer touches the hint; ConfigureCaptured and
        // BodyEvilSymbol hide it instead.
        if (other.gameObject.tag == "Player" && Destroyed == false)
        {
            BaloonDestroy.SetActive(false);
        }
    }
}
