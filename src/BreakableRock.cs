/*
 * Breaks a rock when a player attack with AttackID 1 touches it while its box collider is enabled.
 * A break plays a random break sound from a temporary object, removes the rock and spawns Burst at
 * its place. Destroit does the same break without sound or checks.
 */
using UnityEngine;

public class BreakableRock : MonoBehaviour
{
    public GameObject Burst;
    private Player P;
    public BoxCollider2D[] CollidersToDisable;
    public AudioClip[] BreakSounds;
    public AudioSource ASource;

    private void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (CollidersToDisable.Length == 0)
        {
            // An empty array becomes one slot holding null.
            CollidersToDisable = new BoxCollider2D[1];
        }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerAttack" && P.AttackID == 1 && GetComponent<BoxCollider2D>().enabled)
        {
            // The sound plays from its own object because this one is destroyed this frame; that
            // object is removed 1 s later.
            GameObject NewAud = new GameObject();
            NewAud.transform.SetPositionAndRotation(transform.position, transform.rotation);
            NewAud.AddComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // The integer Random.Range excludes 3, so index 0, 1 or 2 is picked and BreakSounds
            // needs at least three clips.
            NewAud.GetComponent<AudioSource>().PlayOneShot(BreakSounds[Random.Range(0,3)]);
            // Turning the collider off makes any further trigger this frame fail the enabled
            // check, so the rock breaks only once.
            GetComponent<BoxCollider2D>().enabled = false;
            Destroy(this.gameObject);
            Destroy(NewAud,1);
            Instantiate(Burst, transform.position, transform.rotation);
        }
    }
    public void Destroit()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        Destroy(this.gameObject);
        Instantiate(Burst, transform.position, transform.rotation);
    }
}
