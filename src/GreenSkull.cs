/*
 * Flies a skull enemy by writing Rigidbody2D velocity every frame. It chases the player while
 * within 20 units and otherwise heads back to where it spawned. A freeze set by GreenSkullBody
 * halts and tints it. A Death flag, also set by GreenSkullBody, plays the death effects once and
 * destroys the object. Approximate is set once in Start and serves as the once-only guard for
 * those death effects.
 */
using System;
using UnityEngine;

public class GreenSkull : MonoBehaviour
{
    public GameObject Burst;
    GameObject Player;

    bool Approximate;
    [HideInInspector]
    public bool Death;
    Rigidbody2D Body;
    Animator Anim;

    int Direction;

    Vector3 OriginalPositoion;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    // Use this for initialization
    void Start()
    {
        Direction = 1;
        Approximate = true;
        Body = GetComponent<Rigidbody2D>();
        // Found by object name rather than tag. The chase block skips while this reference is
        // missing or destroyed.
        Player = GameObject.Find("Player");

        Anim = GetComponentInChildren<Animator>();

        OriginalPositoion = gameObject.transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        if(Frozed)
        {
            // The Body object is untagged while frozen and gets its EnemyAttack tag back on thaw.
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Anim.speed = 0;

            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;

            // In the final second of the freeze, the skull shifts 0.05 units per frame, left on
            // even rounded tenths and right on odd ones, which makes a shake.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if ((Math.Round(FrozedTime, 1) * 10) % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }

            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Anim.speed = 1;

                Frozed = false;
            }

        }
        
        if (Death)
        {
            // Cleared on the first death frame, so the bar reset, burst, loot and sound happen
            // once, while velocity is zeroed and destroy is requested on every frame until
            // removal.
            if(Approximate)
            {
                _ = Player.GetComponent<Player>().InBattleCounter;
                Approximate = false;

                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;

                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);

                Instantiate(Burst, transform.position, transform.rotation);

                GetComponent<LootSpawn>().Spawn();

                GameObject Sound = new GameObject();
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);
            }

            Body.velocity = new Vector2(0, 0);

            Destroy(gameObject, 0.25f);
        }

        if (Death == false && Player && Frozed == false)
        {
            // The Sprites child gets x scale -1 when the player is to the right and 1 otherwise,
            // including when they share the same x.
            if (Player.transform.position.x > gameObject.transform.position.x)
            {
                transform.Find("Sprites").transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.Find("Sprites").transform.localScale = new Vector3(1, 1, 1);
            }

            // The two distance checks split at exactly 20 units, so each frame runs exactly one of
            // chase or return.
            if (Approximate == true && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 20)
            {
                ApproximateFunction();
            }

            if (Approximate == true && Vector3.Distance(gameObject.transform.position, Player.transform.position) >= 20)
            {
                GoToOriginalLocation();
            }

        }
    }

    /// <summary>
    /// Moves at 1.5 units/s toward the player. Horizontal speed is never zero. Example: with the
    /// skull at x 5, a player anywhere below x 5.1, including 5.05, makes it move left. Vertical
    /// speed is -1.5 above the player, 1.5 below, and 0 only at equal y.
    /// </summary>
    void ApproximateFunction()
    {
        if (Player.transform.position.x < gameObject.transform.position.x + 0.1f)
        {
            Body.velocity = new Vector2(-1.5f, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(1.5f, Body.velocity.y);
        }

        if (gameObject.transform.position.y > Player.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -1.5f);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 0);
        }

        if (gameObject.transform.position.y < Player.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, 1.5f);
        }
    }

    /// <summary>
    /// Heads for the spawn point at 1.5 units/s on each axis. Neither component is ever zero, so at
    /// the spawn point the skull keeps crossing back and forth. Equal x moves it left and equal y
    /// moves it up.
    /// </summary>
    void GoToOriginalLocation()
    {
        if (OriginalPositoion.x > gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(1.5f, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(-1.5f, Body.velocity.y);
        }

        if (OriginalPositoion.y < gameObject.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -1.5f);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 1.5f);
        }

    }

}
