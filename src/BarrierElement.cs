/*
 * Fires a projectile toward the spot where the player stood when it spawned, then destroys its
 * parent object after a fixed lifetime. Start turns child 0 toward the player and pushes the body
 * along that child's right axis. A normal one gets a force of 600 and lasts 2 s; an IsBig one gets
 * 1500 and lasts 4 s. A destructible one breaks into Burst when hit by a player attack with
 * AttackID 1.
 */
using UnityEngine;

public class BarrierElement : MonoBehaviour
{
    public GameObject Burst;
    private GameObject P;
    public bool IsDestructible;
    public Rigidbody2D Body;
    private Quaternion Rotacao;
    private Transform RotationCenter;
    public bool IsBig;

    private void Start()
    {
        Body = GetComponent<Rigidbody2D>();
        RotationCenter = transform.GetChild(0);
        P = GameObject.FindGameObjectWithTag("Player");
        // Atan2 gives the angle from this object to the player; a player straight above gives 90
        // degrees.
        float angulo = Mathf.Atan2(P.transform.position.y - transform.position.y, P.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
        Rotacao = Quaternion.Euler(0, 0, angulo);
        // The Slerp factor is 1200 * deltaTime, which reaches the clamp of 1 once a frame lasts
        // more than about 0.0008 s, so the child normally snaps to the full angle.
        RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 1200 * Time.deltaTime);
        if (!IsBig)
        {
            Body.AddForce(RotationCenter.transform.right * 600);
            Destroy(transform.parent.gameObject, 2);
        }
        else
        {
            Body.AddForce(RotationCenter.transform.right * 1500);
            Destroy(transform.parent.gameObject, 4);
        }
    }
    private void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "PlayerAttack" && P.GetComponent<Player>().AttackID == 1 && IsDestructible)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            // Destroy takes effect at the end of the frame, so the transform is still readable for
            // the Burst spawn below.
            Destroy(this.gameObject);
            Instantiate(Burst, transform.position, transform.rotation);
        }
    }
}
