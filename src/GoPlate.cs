/*
 * Ends a level when a collider tagged Player enters this trigger. It may first request an
 * interstitial ad through an AdmobScript on an object named AdsObj. Then, depending on the active
 * scene's build index, it raises the weapon or spell tier in the Canvas's SaveLoad and saves to
 * the slot given by PlayerPrefsManager. Finally it stops player input and switches the Player's
 * Animator and flags into the win state. Every lookup goes through GameObject.Find, so objects
 * named Canvas and Player must exist in the scene when the trigger fires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoPlate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SendAnalytics(int LevelComplete)
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The ad request is skipped when the save's TempReAds flag is true; ManagerUI and
            // SaveLoad sit on the same Canvas object, so this reads the Canvas's SaveLoad.
            if (!
                    GameObject.Find("Canvas")
                    .GetComponent<ManagerUI>()
                    .GetComponent<SaveLoad>()
                    .TempReAds
                )
            {
                // A new AdsObj is created only when none exists, so repeated wins reuse one
                // AdmobScript. The name set below must match the Find that follows it.
                if (!GameObject.Find("AdsObj"))
                {
                    GameObject Ads = new GameObject();

                    Ads.name = "AdsObj";
                    Ads.AddComponent<AdmobScript>();

                }
                GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestInterstitial();
            }

            // Each unlock checks the previous tier first, so replaying a level never lowers or
            // repeats a grant; the change is saved at once to the slot in use.
            if (SceneManager.GetActiveScene().buildIndex == 1 && GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell == -1)
            {
                GameObject
               .Find("Canvas")
               .GetComponent<SaveLoad>()
               .TempMana = 0;
                GameObject
             .Find("Canvas")
             .GetComponent<SaveLoad>()
             .TempSpell = 0;

                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);

            }
            if (SceneManager.GetActiveScene().buildIndex == 11 && GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon == 0)
            {
                GameObject
              .Find("Canvas")
              .GetComponent<SaveLoad>()
              .TempWeapon = 1;

                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);

            }
            if (SceneManager.GetActiveScene().buildIndex == 16 && GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell == 0)
            {
                GameObject
              .Find("Canvas")
              .GetComponent<SaveLoad>()
              .TempSpell = 1;

                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);

            }
            // Weapon tiers step from 0 to 1 at index 11 and from 1 to 2 here. Reaching index 22
            // with TempWeapon still 0 leaves it at 0.
            if (SceneManager.GetActiveScene().buildIndex == 22 && GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon == 1)
            {
                GameObject
              .Find("Canvas")
              .GetComponent<SaveLoad>()
              .TempWeapon = 2;

                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);

            }
            // Unlike the other checks, this one uses <= 1, so a TempSpell of 0 or -1 also jumps
            // straight to 2.
            if (SceneManager.GetActiveScene().buildIndex == 27 && GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell <= 1)
            {
                GameObject
              .Find("Canvas")
              .GetComponent<SaveLoad>()
              .TempSpell = 2;

                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);

            }
            // The weight of layer 6 is dropped to 0 here and raised to 1 only after the Winning
            // parameter is set below.
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6, 0);

            // Both arrow-up handlers run before the PlayerBtns component is disabled.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().LeftArrowUP();
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().RightArrowUP();
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().enabled = false;


            GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning", 1);
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6, 1);
            // Win on the Player component and LevelCompleted on ManagerUI are set last, after the
            // save and the input shutdown.
            GameObject.Find("Player").GetComponentInChildren<Player>().Win = true;

            GameObject.Find("Canvas").GetComponent<ManagerUI>().LevelCompleted = true;

        }
    }

}
