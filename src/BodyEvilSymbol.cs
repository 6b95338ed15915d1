/*
 * Both paths lead to the same break sequence. The trigger path reacts to a "FireBall" or
 * "PlayerAttack" contact while ES is not yet Destroyed. The Update path, which runs only when a
 * "CheckPoint" object exists, catches ES already flagged Destroyed while this collider is still
 * on. Disabling the box collider is what keeps either path from running twice. Only the trigger
 * paths add to the totem stat. The fireball path does not shake the camera.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Breakable body of a totem; destroying it flags the linked EvilSymbol, plays its sound, shakes
/// the camera, collects special item 0 and counts the totem stat.
/// </summary>
public class BodyEvilSymbol : MonoBehaviour
{
    public EvilSymbol ES;

    // Update is called once per frame
    public void Update()
    {
        if(GameObject.Find("CheckPoint") != null)
        {
            // The trigger path switches the collider off itself. So Destroyed being true with the
            // collider still on means the flag was set by other code, and the effects are replayed
            // here without counting a totem.
            if(ES.Destroyed == true && GetComponent<BoxCollider2D>().enabled == true)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
                ES.Destroyed = true;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
                ES.BaloonDestroy.SetActive(false);
                ES.Anim.SetBool("Destroy", true);
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Checking Destroyed keeps the stay callback from repeating the break while the projectile
        // keeps overlapping.
        if(other.gameObject.tag == "FireBall" && ES.Destroyed == false)
        {
            ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
            ES.Destroyed = true;
            GetComponent<BoxCollider2D>().enabled = false;
            // The static counter is incremented first, and its new total is then pushed as the
            // "TOTEMS" stat.
            Achievements.Totems += 1;
            Achievements.SetStat("TOTEMS", Achievements.Totems);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
            ES.BaloonDestroy.SetActive(false);
            ES.Anim.SetBool("Destroy", true);
        }

        // Melee hits add a camera shake on top of the fireball sequence.
        if (other.gameObject.tag == "PlayerAttack" && ES.Destroyed == false)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
            ES.Destroyed = true;
            GetComponent<BoxCollider2D>().enabled = false;
            Achievements.Totems += 1;
            Achievements.SetStat("TOTEMS", Achievements.Totems);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
            ES.BaloonDestroy.SetActive(false);
            ES.Anim.SetBool("Destroy", true);
        }
    }

}
