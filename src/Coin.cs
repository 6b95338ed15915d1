using UnityEngine;
using TMPro;

/// <summary>
/// Drops a pickup that is flung out with a random push and always destroyed after 5 s. Plain coins
/// are collected on contact with the player. Collection reloads the save slot, adds CoinValue to
/// TempCoin, updates the coin text, saves, and adds to the "COINS" stat. Orbs wait a random 0.5–1
/// s, then home in on the player with growing turn rate and thrust. Within 2 units of the sampled
/// player position, an orb applies its life, mana or golden effect, capped by the saved upgrade
/// flags, and destroys itself.
/// </summary>
public class Coin : MonoBehaviour
{

    public bool IsOrb;
    public bool LifeOrb;
    public bool ManaOrb;
    public bool GoldenOrb;

    public Rigidbody2D Body;

    public float RandX;
    public float RandY;
    public int Value;

    float TimeToGo;
    float MaxTimeToGo;

    public Canvas C;
    public RectTransform RectCoin;
    public Camera Cam;

    public Vector3 FinalPos;

    Quaternion Rotacao;
    float VelocidadeRotacao;
    float VelocidadePerseguicao;
    float TempoReleaseBrilho;
    public GameObject[] Brilhos;
    public int AtualBrilho;

    SaveLoad SL;
    int CoinValue;

    // Start is called before the first frame update
    void Start()
    {
        // Per-orb delay before homing starts, from 0.5 to 1 s.
        MaxTimeToGo = Random.Range(0.5f, 1f);
        VelocidadePerseguicao = 30;
        VelocidadeRotacao = 0.02f;
        Cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        RectCoin = GameObject.Find("Canvas").transform.Find("Coins").GetComponent<RectTransform>();
        RandX = Random.Range(-2f, 2f);
        RandY = Random.Range(0.5f, 1.5f);
        Body = gameObject.GetComponent<Rigidbody2D>();
        // A single push: for example, RandX = 1 and RandY = 1 give a force of (300, 300). The
        // vertical part is always upward.
        Body.AddForce(new Vector2(300 * RandX, 300 * RandY));
        Destroy(gameObject, 5);

        SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
        // Base value is 4. When TempCoinDrop is 1, integer halving adds 4/2 = 2, giving 6.
        CoinValue = 4;
        if(SL.TempCoinDrop == 1)
        {
            CoinValue += CoinValue/2;
        }
       
       
    }

    void SetBrilho()
    {

        TempoReleaseBrilho += Time.deltaTime;

        if (TempoReleaseBrilho > 0.2f)
        {
            Brilhos[AtualBrilho].SetActive(true);
            Brilhos[AtualBrilho].GetComponent<Animator>().Play("Orb", 0, 0f);
            Brilhos[AtualBrilho].GetComponent<BrilhoOrb>().Orb = gameObject;
            Brilhos[AtualBrilho].transform.parent = null;
            TempoReleaseBrilho = 0;
            AtualBrilho += 1;
            if(AtualBrilho >= Brilhos.Length)
            {
                AtualBrilho = 0;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (IsOrb == true)
        {
            TimeToGo += Time.deltaTime;
            // After the delay, GoOrb runs every frame. Turning off the collider and gravity means
            // the orb is steered only by thrust, and it can no longer be collected through
            // OnTriggerStay2D.
            if(TimeToGo >= MaxTimeToGo)
            {
                GoOrb();
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().gravityScale = 0;
                
            }

            // Collected, once homing has begun, within 2 units of the player's last sampled position.
            if(TimeToGo >= MaxTimeToGo && Vector2.Distance(transform.position, FinalPos) < 2)
            {
            
                {
                    if(LifeOrb == true)
                    {
                        // Life is capped at 3, or 4 when TempLife is 1. The orb is still consumed
                        // when the player is already at the cap.
                        if(GameObject.Find("Canvas").GetComponent<SaveLoad>().TempLife == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life < 3)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life);
                        }
                        if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempLife == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life < 4)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life);
                        }
                        print("ueh");
                    }

                    if (ManaOrb == true)
                    {
                        // Mana follows the same 3 or 4 cap on ManaIndex, using TempMana, and
                        // passes the new index to ConsumeMana.
                        if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempMana == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex < 3)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex);
                        }
                        if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempMana == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex < 4)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex);
                        }
                    }

                    if (GoldenOrb == true)
                    {
                        // Golden is capped at 1, or 2 when TempGolden is 1.
                        if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempGolden == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden < 1)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden);
                        }
                        if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempGolden == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden < 2)
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden += 1;
                            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden);
                        }
                    }

                    // Reparenting all Brilhos under the orb means they are destroyed together with
                    // it.
                    for(int i = 0; i < Brilhos.Length; i++)
                    {
                        Brilhos[i].transform.parent = this.gameObject.transform;
                    }

                    Destroy(this.gameObject);
                }
        }
        }
    }

    void GoOrb()
    {
        // The target is resampled on each call, so the orb follows a moving player.
        FinalPos = GameObject.FindGameObjectWithTag("Player").transform.localPosition;
        // Heading angle in degrees. For example, a target at (3, 3) relative to the orb gives 45°.
        float angle = Mathf.Atan2(FinalPos.y - transform.position.y, FinalPos.x - transform.position.x) * Mathf.Rad2Deg;
        Rotacao = Quaternion.Euler(0, 0, angle);
        // The Lerp factor starts at 0.02 and grows by 10 per second. Lerp clamps it at 1, after
        // which the rotation snaps to the target direction.
        VelocidadeRotacao += Time.deltaTime * 10;
        transform.rotation = Quaternion.Lerp(transform.rotation, Rotacao, VelocidadeRotacao);
        // Thrust starts at 30 and grows by 6 per second along transform.right, which is the
        // heading set just above.
        VelocidadePerseguicao += Time.deltaTime * 6;
        Body.AddForce(transform.right * VelocidadePerseguicao);
    }

    void OnTriggerStay2D(Collider2D other)
    {

        if(other.gameObject.tag == "Player")
        {
            if (IsOrb == false)
            {
                // The slot is reloaded before adding, so TempCoin is current, and saved right
                // after so the coin persists.
                SL.LoadFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                Instantiate(Resources.Load("GetCoinEffect") as GameObject, transform.position, new Quaternion(0, 0, UnityEngine.Random.value * 180, UnityEngine.Random.value * 180));
                SL.TempCoin = GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin + CoinValue;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
                SL.SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                Achievements.Coins += CoinValue;
                Achievements.SetStat("COINS", Achievements.Coins);
                // Destroy takes effect at the end of the frame, so the collider is switched off to
                // stop another stay callback adding the coin twice.
                GetComponent<BoxCollider2D>().enabled = false;
                Destroy(this.gameObject);
            }
            
        }
        
    }
}
