/*
 * Shoots pooled flames. While Activated, it launches one flame every 0.075 s from StartPoint,
 * taking each entry of Flames in turn. After the whole pool is out, it relaunches flames that came
 * back through ReplaceFlame, in their return order, from the ring FlamesToReactive. Turning
 * Activated off resets the counters, so the next activation starts again from slot 0. A central
 * emitter (neither ToLeft nor ToRight) with FindGround moves its two side emitters to the first
 * flame that returns and activates them. Deactivating the central emitter turns the side emitters
 * off.
 */
using UnityEngine;

public class FlameEmiterFBoss : MonoBehaviour
{
    public int TypeFlame;
    public GameObject[] Flames;
    public GameObject ImpactEffect;
    private Transform StartPoint;
    public GameObject[] FlamesToReactive;
    public AudioSource Asource;
    public AudioClip[] FlameSound;
    public float TimeLife;
    public bool MakeImpact;
    public bool Activated;
    public float TimeActivated;
    int NextFlame; int ReturnSlot; int RelaunchSlot;
    public bool ToRight;
    public bool ToLeft;
    private float TimeToRecover;
    private float TimeBurst;
    public GameObject[] FlameEmiterToSides;
    public Vector3 PosToEmiterSides;
    public bool FindGround;

    private void Start()
    {
        StartPoint = transform.Find("StartPoint").transform;
        MakeImpact = true;
        ImpactEffect = transform.Find("ImpactEffect").gameObject;
        ImpactEffect.SetActive(false);
        Flames[0].SetActive(false);
        StartPoint = transform.Find("StartPoint").transform;
        StartPoint.gameObject.SetActive(false);
        // The reactivation ring is as long as the pool, so ReturnSlot and RelaunchSlot wrap alike.
        FlamesToReactive = new GameObject[Flames.Length];   
        if (TypeFlame == 1)
        {
            StartPoint.GetComponent<Animator>().SetLayerWeight(1,1);
        }
        if (TypeFlame == 2)
        {
            StartPoint.GetComponent<Animator>().SetLayerWeight(2, 1);
        }
    }
    private void Update()
    {

        if (Activated)
        {
            StartPoint.gameObject.SetActive(true);
            TimeActivated += Time.deltaTime;
            // One flame goes out per interval at most; a longer frame still launches only one,
            // because the timer resets to 0.
            if (TimeActivated > 0.075f)
            {
                StartPoint.gameObject.SetActive(true);
                if (NextFlame < Flames.Length)
                {
                    Flames[NextFlame].SetActive(true);
                    Flames[NextFlame].transform.localPosition = StartPoint.localPosition;
                    SetVelocity(Flames[NextFlame]);
                    NextFlame++;
                }
                else if (FlamesToReactive[RelaunchSlot] != null)
                {
                    SetVelocity(FlamesToReactive[RelaunchSlot]);
                    FlamesToReactive[RelaunchSlot] = null;
                    RelaunchSlot++;
                    if (RelaunchSlot >= FlamesToReactive.Length)
                    {
                        RelaunchSlot = 0;
                    }
                }
                TimeActivated = 0;
            }
        }
        else
        {
            StartPoint.gameObject.SetActive(false);
            TimeActivated = 0;
            NextFlame = 0;
            RelaunchSlot = 0;
            ReturnSlot = 0;
            if(!ToLeft && !ToRight)
            {
                // A central emitter needs two entries in FlameEmiterToSides, or this indexing
                // fails.
                FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated = false;
                FlameEmiterToSides[1].GetComponent<FlameEmiterFBoss>().Activated = false;
            }
        }
    }
    private void SetVelocity(GameObject F)
    {
        if (TimeLife != 0)
        {
            // Any nonzero TimeLife gives the flame a TimeLifeMax of 20.
            F.GetComponent<Flame>().TimeLifeMax = 20;
        }
        F.SetActive(true);
        // Each flame starts its clips at a random point in the first half, so flames in the same
        // volley are not in step.
        F.GetComponent<Animator>().Play("NormalFlame", 1, Random.Range(0, 0.5f));
        F.GetComponent<Animator>().Play("PurpleFlame", 0, Random.Range(0, 0.5f));
        F.transform.localRotation = StartPoint.localRotation;
        if (TypeFlame == 0)
        {
            F.GetComponent<Animator>().SetLayerWeight(1,0);
        }
        if (TypeFlame == 1)
        {
            F.GetComponent<Animator>().SetLayerWeight(1, 1);
        }
        if (TypeFlame == 2)
        {
            F.GetComponent<Animator>().Play("FlameRed", 2, Random.Range(0, 0.5f));
            F.GetComponent<Animator>().SetLayerWeight(2, 1);
        }
        // Side emitters send flames horizontally at 20 units/s, with an integer vertical speed of
        // 0 or 1. The central emitter pushes the flame along its right axis, which matches
        // StartPoint's rotation.
        F.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        if (ToLeft)
        {
            F.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, Random.Range(0, 2));
        }
        if (ToRight)
        {
            F.GetComponent<Rigidbody2D>().velocity = new Vector2(20, Random.Range(0, 2));
        }
        if(!ToRight && !ToLeft)
        {
            F.GetComponent<Rigidbody2D>().AddForce(F.transform.right * 800);
        }      
        F.GetComponent<Flame>().FEFB = this;
        // Once unparented, the flame flies in world space; ReplaceFlame parents it again.
        F.transform.parent = null;
    }
    public void ReplaceFlame(GameObject F)
    {

        // The side emitters are only moved while side emitter 0 is inactive, so they take one
        // place per activation. That place is 1 unit above the returning flame.
        if (FindGround && !ToRight && !ToLeft && !FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated)
        {
            PosToEmiterSides = new Vector3(F.transform.position.x, F.transform.position.y + 1, 0);
            FlameEmiterToSides[0].transform.position = PosToEmiterSides;
            FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated = true;
            FlameEmiterToSides[1].transform.position = PosToEmiterSides;
            FlameEmiterToSides[1].GetComponent<FlameEmiterFBoss>().Activated = true;
        }
        // The flame is parented before its localPosition is read or set, so the impact point and
        // the new start point are in this emitter's space.
        F.transform.parent = this.gameObject.transform;
        F.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        FlamesToReactive[ReturnSlot] = F;
        ReturnSlot++;
        // The ring keeps returns in arrival order and wraps at the pool size.
        if (ReturnSlot >= Flames.Length)
        {
            ReturnSlot = 0;
        }
        TimeBurst = 0.001f;
        ImpactEffect.transform.localPosition = F.transform.localPosition;
        // The integer Random.Range gives the impact effect a whole-degree spin from 0 to 359.
        ImpactEffect.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        MakeImpact = true;
        if (TypeFlame == 1)
        {
            ImpactEffect.GetComponent<Animator>().SetLayerWeight(1,1);
        }
        else
        {
            ImpactEffect.GetComponent<Animator>().SetLayerWeight(1, 0);
        }
        // The flame is hidden next to StartPoint, within 0.3 units on each axis, until it is
        // relaunched.
        F.transform.localPosition = new Vector3(StartPoint.localPosition.x + Random.Range(-0.3f, 0.3f), StartPoint.localPosition.y + Random.Range(-0.3f, 0.3f), StartPoint.localPosition.z);
        F.SetActive(false);
    }
}
