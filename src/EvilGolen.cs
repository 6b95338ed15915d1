/*
 * Runs the golem boss fight as a frame-driven cycle. AttackNum picks the pattern (0 head saws, 1
 * arm shots, 2 laser), and TimeAttack and NShoot time each pattern. The laser pattern ends by
 * setting IsTired, so Tired rests the boss for 3 s before the cycle restarts at pattern 0.
 * BodyEvilGolen sets Death and TimeDamage from outside. Once Death is set, Update opens the linked
 * door, hides the boss life bar and destroys the boss after 2 s, while TimeDamage drives a 0.1 s
 * red flash apart from the attack cycle.
 */
using UnityEngine;

public class EvilGolen : MonoBehaviour
{

    private Transform ShooterHead;
    private Transform ShooterA;
    private Transform ShooterB;
    public GameObject Bullet;
    public GameObject KickingBullet;
    public GameObject LaserA;
    public GameObject LaserB;
    public Animator Anim;
    public int AttackNum;
    private float TimeAttack;
    public bool CanAttack;
    public bool IsTired;
    private float TimeTired;
    public bool Death;
    public float TimeDamage;
    private int NShoot;
    private GameObject NewBullet;
    public GameObject MetalDoorToOpen;

    // Start is called before the first frame update
    void Start()
    {
        // Start depends on a fixed hierarchy: child 0 holds the Animator and ShooterHead, and its
        // child 1 holds Shooter and ShooterB. If a name is missing, Find returns null and the
        // following .gameObject throws.
        ShooterA = transform.GetChild(0).GetChild(1).transform.Find("Shooter").gameObject.transform;
        ShooterB = transform.GetChild(0).GetChild(1).transform.Find("ShooterB").gameObject.transform;
        ShooterHead = transform.GetChild(0).transform.Find("ShooterHead").gameObject.transform;
        CanAttack = true;
        Anim = transform.GetChild(0).GetComponent<Animator>();
        // The boss life bar appears as soon as the boss starts.
        GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Death == false)
        {
            if (CanAttack)
            {
                Attack();
            }
            if (IsTired)
            {
                Tired();
            }
        }
        else
        {
            // This branch runs on every frame after Death, repeating the door call and the delayed
            // Destroy until the object is removed 2 s after the first call.
            MetalDoorToOpen.GetComponent<MetalDoor>().OpedDoor();
            GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(false);
            Destroy(this.gameObject, 2);
        }
        // The flash check sits outside the Death branch, so a hit landing at death still finishes
        // its flash.
        if (TimeDamage != 0)
        {
            Damage();
        }
    }

    /// <summary>
    /// TimeDamage starts at the 0.00001 set by a body hit. The sprite stays red until the sum
    /// passes 0.1, then TimeDamage returns to 0 and the colour to white, which stops Update from
    /// calling Damage.
    /// </summary>
    private void Damage()
    {
        this.TimeDamage = this.TimeDamage + Time.deltaTime;
        if (this.TimeDamage >= 0 && this.TimeDamage < 0.1)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        if (this.TimeDamage >= 0.1f)
        {
            this.TimeDamage = 0f;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Runs every frame while IsTired, holding animation state 1 and blocking attacks. Once the
    /// rest passes 3 s, it sets AttackNum to 0 so Attack restarts with the saw pattern.
    /// </summary>
    private void Tired()
    {
        CanAttack = false;
        TimeTired = TimeTired + Time.deltaTime;
        Anim.SetInteger("GolenAnim", 1);
        if (TimeTired > 3)
        {
            TimeTired = 0;
            IsTired = false;
            AttackNum = 0;
            CanAttack = true;
        }
    }

    private void Attack()
    {
        Anim.SetInteger("GolenAnim", 0);

        //Ataque de serras da cabeça
        if (AttackNum == 0)
        {
            TimeAttack = TimeAttack + Time.deltaTime;
            if (TimeAttack > 1)
            {
                // Even NShoot fires from ShooterA after 1 s, odd NShoot from ShooterB after 2 s; six
                // shots give NShoot = 6 and end the pattern.
                if (NShoot == 0 || NShoot == 2 || NShoot == 4)
                {
                    NShoot++;
                    // Multiplying by the identity quaternion (0,0,0,1) leaves the shooter's
                    // rotation unchanged.
                    NewBullet = Instantiate(Bullet, ShooterA.position, ShooterA.rotation * new Quaternion (0,0,0,1));
                    // The bullet takes the body sprite's scale negated, so it is mirrored relative
                    // to the boss's facing.
                    NewBullet.transform.localScale = transform.GetChild(0).gameObject.transform.localScale * -1;
                }
            }
            if (TimeAttack > 2)
            {
                if (NShoot == 1 || NShoot == 3 || NShoot == 5)
                {
                    NewBullet = Instantiate(Bullet, ShooterB.position, ShooterB.rotation * new Quaternion(0, 0, 0, 1));  
                    NewBullet.transform.localScale = transform.GetChild(0).gameObject.transform.localScale * -1;
                    NShoot++;
                    // Restarting the timer here makes each ShooterA/ShooterB pair take about 2 s.
                    TimeAttack = 0.001f;
                }
            }

            // After the sixth shot the pattern switches to the arm shots on this same frame, with
            // TimeAttack at 0.
            if (NShoot > 5)
            {
                AttackNum = 1;
                NShoot = 0;
                TimeAttack = 0;
            }
        }

        //Ataque com os braços
        if (AttackNum == 1)
        {
            // Shots fire only on frames where TimeAttack holds exactly 0.5f, which happens only on
            // the frame right after the reset to 0.5f below. The first shot therefore waits until
            // TimeAttack first climbs from 0 past 1, about 1 s; later shots come about every 0.5
            // s.
            if (TimeAttack >= 0.5 || NShoot == 0)
            {
                if (NShoot == 0 && TimeAttack == 0.5f)
                {
                    NewBullet = Instantiate(KickingBullet, ShooterHead.position, ShooterA.rotation * new Quaternion(0, 0, 0, 1));
                    // Velocity is what a 1/60 s frame gave (the game runs at 60 frames a second),
                    // whatever the frame rate; the x factors 600, 400, 200 spread the three shots at
                    // different ranges.
                    NewBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-600 / 60f * Random.Range(0.95f, 1.05f), 600 / 60f);
                }
                if (NShoot == 1 && TimeAttack == 0.5f)
                {
                    NewBullet = Instantiate(KickingBullet, ShooterHead.position, ShooterA.rotation * new Quaternion(0, 0, 0, 1));
                    NewBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-400 / 60f * Random.Range(0.95f, 1.05f), 600 / 60f);
                }
                if (NShoot == 2 && TimeAttack == 0.5f)
                {
                    NewBullet = Instantiate(KickingBullet, ShooterHead.position, ShooterA.rotation * new Quaternion(0, 0, 0, 1));
                    NewBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-200 / 60f * Random.Range(0.95f, 1.05f), 600 / 60f);
                }
                // NShoot advances once per 0.5f frame, so values 0, 1 and 2 select the three x
                // factors in order.
                if (TimeAttack == 0.5f)
                {
                    NShoot++;
                }
            }

            TimeAttack = TimeAttack + Time.deltaTime;
            // After the third shot NShoot is 3, so the next pass over 1 s moves to the laser.
            // TimeAttack is still set to 0.5f, and the laser pattern counts on from there.
            if (TimeAttack > 1)
            {
                if (NShoot == 3)
                {
                    AttackNum = 2;
                    NShoot = 0;
                }
                TimeAttack = 0.5f;
            }
        }

        //Laseres
        if (AttackNum == 2)
        {
            // Laser timeline from the 0.5 start: LaserA shows on the next frame, GolenLaser is 1
            // between 1 and 1.32 s and 2 from 1.32 s, and at 2 s the laser resets, hides and the
            // boss becomes tired.
            if (TimeAttack > 0.5)
            {
                LaserA.SetActive(true);

                if (TimeAttack > 1 && TimeAttack < 1.32f)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 1);
                }

                if (TimeAttack >= 1.32f)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 2);
                }

                if(TimeAttack > 2)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 0);
                    LaserA.SetActive(false);
                    TimeAttack = 0;
                    AttackNum = 0;
                    // Attack stops running from the next frame, and Tired restores CanAttack after
                    // its rest.
                    CanAttack = false;
                    IsTired = true;
                }
            }
            TimeAttack = TimeAttack + Time.deltaTime;
        }
    }
}
