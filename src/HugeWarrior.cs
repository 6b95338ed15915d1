/*
 * Drives a stationary enemy that turns to face the player and swings when the player stays in its
 * trigger. OnTriggerStay2D arms a presence timer in PresenceTime. Update counts that timer up and,
 * after half a second, starts an attack. FixedUpdate then runs the attack through its timeline in
 * TimeAttack. Update also handles freezing, which halts animation and attack until MaxFrozedTime
 * passes, and death, which plays effects once and destroys the object. Defense is true while idle
 * and drops partway into each swing.
 */
using UnityEngine;

public class HugeWarrior : MonoBehaviour {

    public Animator Anim;
    public Rigidbody2D Body;
    [HideInInspector]
    public bool Defense;

    private bool Attack;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    private bool PlayerPresence;
    /// <summary>
    /// Zero means no pending attack; any nonzero value makes Update count it up in seconds.
    /// </summary>
    public float PresenceTime;

    private float TimeAttack;
    private int Direction;

    [HideInInspector]
    public bool Frozed;
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    void Start () {

        Defense = true;
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
    }

    // Update is called once per frame
    void Update () {

        if (Frozed)
        {
            // The Body child loses its EnemyAttack tag while frozen and gets it back on thaw.
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1f, 1f);

            Attack = false;
            ColliderAttack.SetActive(false);

            Anim.speed = 0;
            Body.velocity = new Vector2(0,0); 
            FrozedTime += Time.deltaTime;

            // During the last second of the freeze the object jitters. FrozedTime is rounded to
            // tenths and multiplied by ten: an even result steps left and an odd one steps right.
            // For example, 2.04 gives 20 and steps left, while 2.12 gives 21 and steps right.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (((System.Math.Round(FrozedTime, 1) * 10) % 2) == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f , transform.position.y, transform.position.z);
                }
            }
            
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";

                // Clearing TimeAttack makes the next swing run its timeline from zero.
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false; 
            }

        }

        if (Death)
        {
            // The LifePoint child is destroyed at the end of this block, so its presence marks the
            // first death frame and keeps burst, sound, loot and bar reset to one run.
            if (transform.Find("LifePoint"))
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, this.transform.position, this.transform.rotation);
                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);

                gameObject.GetComponent<LootSpawn>().Spawn();
                Destroy(transform.Find("LifePoint").gameObject);
            }

            Defense = false;
            Attack = false;

            Anim.SetLayerWeight(1, 0); 
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0,0); 

            Destroy(this.gameObject, 0.25f);
        }

        // Counting pauses while attacking, frozen or dead. Past 0.5 s the swing starts with
        // TimeAttack at 0.001, and PresenceTime returns to zero so the trigger can arm it again.
        if (PresenceTime != 0 && !Attack && !Death && !Frozed)
        {
            PresenceTime += Time.deltaTime;
            if (PresenceTime > 0.5f)
            {           
                PresenceTime = 0;
                Attack = true;
                TimeAttack = 0.001f;
            }
        }

    }

    private void FixedUpdate()
    {
        // Between swings the enemy faces the player, using an x scale of -1 when the player is to
        // its right.
        if (!Attack && Player && !Frozed)
        {
            Defense = true;
            Anim.SetInteger("Animation", 0);

            if (Player.transform.position.x > gameObject.transform.position.x)
            {
                gameObject.transform.localScale = new Vector3(-1, 1, 1);
            } else
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        if (Attack)
        {
            TimeAttack += Time.deltaTime;
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetInteger("Animation", 1);

            // Swing timeline in seconds: Defense drops at 0.2, the hit collider is live from 1.0
            // to 1.1, and the swing ends at 1.8.
            if (TimeAttack >= 0.2f)
            {
                Defense = false;
            }

            if (TimeAttack >= 1)
            {
                ColliderAttack.SetActive(true);
            }

            if (TimeAttack >= 1.1f)
            {
                ColliderAttack.SetActive(false);
            }

            if (TimeAttack >= 1.8f)
            {
                Attack = false;               
                TimeAttack = 0.0f;
                PlayerPresence = false;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // It only arms when the timer is at zero, so staying in the trigger does not restart the
        // half-second count.
        if (other.gameObject.tag == "Player" && PresenceTime == 0)
        {
            PlayerPresence = true;
            PresenceTime = 0.0001f;
        }
    }
}
