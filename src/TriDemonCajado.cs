/*
 * Controls one of three demon bosses as a flyer that alternates between drifting among waypoints
 * and shooting at the player. It flees when hit or while the player is in golden form. Update
 * picks GoAway, IdleFunction or AttackFunction from the WasAttacked, Idle and Attack flags; GoAway
 * runs first and, when it ends, hands over to Idle or Attack. BossNumber starts at 3 and drops
 * when a sibling dies, so survivors turn faster and fire more shots.
 */
using UnityEngine;

public class TriDemonCajado : MonoBehaviour
{
	public GameObject P;
	public Animator Anim;
	public Rigidbody2D Body;
	public float TempoAttack;
	private int AttackN;
	private bool Attack;
	public GameObject CommonBullet;
	public bool PlayerPresence;
	private Transform ShootPoint, RotationCenter;
	private bool Idle;
	public float TempoIdle;
	private Quaternion Rotacao;
	public Transform Target;
	private int IdleN;
	public Transform[] WayPointsFuga, WayPoints;
	private Transform FinalTransform;
	public GameObject Burst;
	public bool Death;
	public float TimeDamage;
	public bool WasAttacked;
	private float GoAwayTime;
	public int BossNumber;
	void Start()
	{
		RotationCenter = transform.Find("RotationCenter");
		BossNumber = 3;
		Body = GetComponent<Rigidbody2D>();
		P = GameObject.FindGameObjectWithTag("Player");
		Anim = transform.Find("Sprite").GetComponent<Animator>();
		ShootPoint = transform.Find("Sprite/ShootPoint").transform;
		ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
		// GetComponentsInChildren also returns the WayPoints object's own transform, so that
		// transform can be picked as a target.
		WayPoints = GameObject.Find("MiniBoss/WayPoints").GetComponentsInChildren<Transform>();
		Idle = true;

		GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
	}

	/// <summary>
	/// A waypoint qualifies for fleeing when it lies outside a box 20 units each way in x and 10 in
	/// y around the player, and is also more than 6 units away in x. With the player at (0, 0),
	/// (25, 0) qualifies but (5, 12) does not. If none qualify, Random.Range(0, 0) gives 0, and the
	/// choice is replaced by any waypoint.
	/// </summary>
	public Transform GetTarget()
	{
		int numFugaP = 0;
		WayPointsFuga = new Transform[WayPoints.Length];
		for (int i = 0; i < WayPoints.Length; i++)
		{
			if (WayPoints[i].position.y > P.transform.position.y + 10 || WayPoints[i].position.y < P.transform.position.y - 10 || WayPoints[i].position.x > P.transform.position.x + 20 || WayPoints[i].position.x < P.transform.position.x - 20)
			{
				if (WayPoints[i].position.x > P.transform.position.x + 6 || WayPoints[i].position.x < P.transform.position.x - 6)
				{
					WayPointsFuga[numFugaP] = WayPoints[i];
					numFugaP++;
				}
			}
		}
		Transform Alvo = WayPointsFuga[Random.Range(0, numFugaP)];
		if (numFugaP == 0)
		{
			Alvo = WayPoints[Random.Range(0, WayPoints.Length)];
		}
		return Alvo;
	}
	private void GoAway()
	{
		if (!Target)
		{
			Target = GetTarget();
		}
		// While the player is golden, the timer is wound back at 0.5, so the flight restarts and
		// never reaches its 0.75 end.
		if (P.GetComponent<Player>().IsGoldenForm && GoAwayTime >= 0.5f)
		{
			GoAwayTime = 0;
		}
		// GoAwayTime is 0 on the first frame of a flight. That frame drops idle and attack
		// progress and aims at a fresh escape waypoint.
		if (GoAwayTime == 0)
		{
			FinalTransform = transform;
			Body.velocity = new Vector2(0, 0);
			ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
			Idle = false;
			Attack = false;
			TempoIdle = 0;
			TempoAttack = 0;
			AttackN = 0;
			IdleN = 0;
			Target = GetTarget();
			if (Target) //the characters will be in a corner, so it has a 99% of get a target
			{
				float distX = Target.transform.position.x - transform.position.x;
				float distY = Target.transform.position.y - transform.position.y;
				float Angle = Mathf.Atan2(distY, distX) * (180 / Mathf.PI);
				Rotacao = Quaternion.Euler(0, 0, Angle);
			}
		}
		AnimationMove();
		if (Target) //the same as before
		{
			// A new heading is chosen on coming within 2 units of the target or on leaving local x
			// between -9 and 29.
			if (Vector2.Distance(Target.position, transform.position) < 2 || transform.localPosition.x < - 9f || transform.localPosition.x > 29f)
			{
				Body.velocity = new Vector2(0, 0);
				Target = GetTarget();
				if (Target) //the characters will be in a corner, so it has a 99% of geting a target 
				{
					float distX = Target.transform.position.x - transform.position.x;
					float distY = Target.transform.position.y - transform.position.y;
					float Angle = Mathf.Atan2(distY, distX) * (180 / Mathf.PI);
					Rotacao = Quaternion.Euler(0, 0, Angle);
				}
			}
			// Velocity is zeroed before the force is added each frame, so the speed comes from one
			// frame's push of 800 along the eased heading.
			RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 12 * Time.deltaTime);
			Body.velocity = new Vector2(0, 0);
			Body.AddForce(RotationCenter.transform.right * 800);
		}
		GoAwayTime += Time.deltaTime;
		// A flight lasts 0.75 seconds, then an even chance picks idle or attack.
		if (GoAwayTime >= 0.75f)
		{
			Body.velocity = new Vector2(0, 0);
			WasAttacked = false;
			GoAwayTime = 0;
			if (Random.value < 0.5f)
			{
				Idle = true;
			}
			else
			{
				Attack = true;
			}
		}
	}
	private void TackingDamage()
	{
		// The frame on which TimeDamage holds 0.0001f marks the demon to flee. The sprite shows
		// red for 0.1 seconds, then white, and the timer clears at 0.25.
		if (TimeDamage == 0.0001f)
		{
			WasAttacked = true;
		}
		TimeDamage += Time.deltaTime;
		if (TimeDamage >= 0 && TimeDamage < 0.1f)
		{

			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
		}
		if (TimeDamage >= 0.1f)
		{

			Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
		if (TimeDamage >= 0.25f)
		{
			Anim.SetLayerWeight(2, 0);
			TimeDamage = 0;
		}
	}
	void Update()
	{
		if (TimeDamage != 0)
		{
			TackingDamage();
		}
		if (!P)
		{
			if (GameObject.FindGameObjectWithTag("Player"))
			{
				P = GameObject.FindGameObjectWithTag("Player");
			}
		}
		if (P)
		{
			if (P.GetComponent<Player>().IsGoldenForm)
			{
				WasAttacked = true;
			}
		}
		if (WasAttacked)
		{
			GoAway();
		}
		if (!Death)
		{
			if (Attack)
			{
				if (P)
				{
					AttackFunction();
				}
				else
				{
					Body.velocity = new Vector2(0, 0);
					Anim.SetLayerWeight(1, 0);
				}
			}
			if (Idle && P)
			{
				if (P)
				{
					IdleFunction();
				}
				else
				{
					Body.velocity = new Vector2(0, 0);
					Anim.SetLayerWeight(1, 0);
				}
			}
		}
		else
		{
			// Siblings are found by object name; this decrement raises their shot count and turn
			// speed.
			if (GameObject.Find("TriDemonFoice"))
			{
				GameObject.Find("TriDemonFoice").GetComponent<TriDemonFoice>().BossNumber--;
			}
			if (GameObject.Find("TriDemonCetro"))
			{
				GameObject.Find("TriDemonCetro").GetComponent<TriDemonCetro>().BossNumber--;
			}
			Destroy(gameObject);
		}
	}
	private void IdleFunction()
	{
		if (P.GetComponent<Player>().IsGoldenForm)
		{
			Body.velocity = new Vector2(0, 0);
			WasAttacked = true;
		}
		else
		{
			// Each idle leg starts by picking a waypoint and its heading. The object's own
			// rotation is then reset to zero, so only RotationCenter turns.
			if (TempoIdle == 0)
			{
				Target = GetTarget();
				float distX = Target.transform.position.x - transform.position.x;
				float distY = Target.transform.position.y - transform.position.y;
				float Angle = Mathf.Atan2(distY, distX) * (180 / Mathf.PI);
				Rotacao = Quaternion.Euler(0, 0, Angle);
				transform.localRotation = Rotacao;
				transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			AnimationMove();
			if (Target)
			{
				// Turn rate scales with 4 - BossNumber: 4 per second with three demons alive, 12
				// with one.
				RotationCenter.transform.rotation = Quaternion.Slerp(RotationCenter.transform.rotation, Rotacao, 4 * Time.deltaTime * (4 - BossNumber));
				Body.velocity = new Vector2(0, 0);
				Body.AddForce(RotationCenter.transform.right * 400);
			}
			if (transform.position.x > P.transform.position.x)
			{
				Anim.gameObject.transform.localScale = new Vector3(1, 1, 1);
			}
			if (transform.position.x < P.transform.position.x)
			{
				Anim.gameObject.transform.localScale = new Vector3(-1, 1, 1);
			}
			TempoIdle += Time.deltaTime;
			// A leg ends after one second or within 1 unit of the target. After two legs, the
			// demon switches to attacking.
			if (TempoIdle > 1 || Vector2.Distance(Target.position, transform.position) < 1f)
			{
				IdleN++;
				TempoIdle = 0;
				Body.velocity = new Vector2(0, 0);
				if (IdleN >= 2)
				{
					IdleN = 0;
					Idle = false;
					Attack = true;
				}
			}
		}
	}
	private void AttackFunction()
	{
		Anim.SetLayerWeight(1, 1);
		Anim.SetInteger("Attack", 1);
		if (P.GetComponent<Player>().IsGoldenForm)
		{
			ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
			Attack = false;
			WasAttacked = true;
		}
		else
		{
			Body.velocity = new Vector2(0, 0);
			TempoAttack += Time.deltaTime;
			if (TempoAttack >= 0.25f)
			{
				ShootPoint.GetComponent<SpriteRenderer>().enabled = true;
				if (P.GetComponent<Player>().IsGoldenForm)
				{
					AttackN = 0;
					ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
					TempoAttack = 0;
					Attack = false;
					Idle = true;
				}
			}
			// Fires once per second, up to 4 - BossNumber shots: 1 with three demons, 3 with one.
			// Slerp clamps its factor 40 to 1, so the shot point snaps to aim at the player.
			if (TempoAttack >= 1 && AttackN < (4 - BossNumber))
			{
				TempoAttack = 0;
				AttackN++;
				float distX = P.transform.position.x - ShootPoint.transform.position.x;
				float distY = P.transform.position.y - ShootPoint.transform.position.y;
				float Angle = Mathf.Atan2(distY, distX) * (180 / Mathf.PI);
				Rotacao = Quaternion.Euler(0, 0, Angle);
				ShootPoint.transform.rotation = Quaternion.Slerp(ShootPoint.transform.rotation, Rotacao, 40);
				Instantiate(CommonBullet, ShootPoint.position, ShootPoint.rotation);
			}
			if (AttackN >= (4 - BossNumber))
			{
				Anim.SetLayerWeight(1, 0);
				Anim.SetInteger("Attack", 0);
				AttackN = 0;
				ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
				TempoAttack = 0;
				Attack = false;
				Idle = true;
			}
		}
	}
	/// <summary>
	/// Sets Animation to 1 while moving toward the player in x and to 2 while moving away. Zero x
	/// velocity leaves it unchanged.
	/// </summary>
	private void AnimationMove()
	{
		if (transform.position.x > P.transform.position.x)
		{
			if (Body.velocity.x > 0)
			{
				Anim.SetLayerWeight(1, 0);
				Anim.SetInteger("Animation", 2);
			}
			if (Body.velocity.x < 0)
			{
				Anim.SetLayerWeight(1, 0);
				Anim.SetInteger("Animation", 1);
			}
		}
		if (transform.position.x < P.transform.position.x)
		{
			if (Body.velocity.x < 0)
			{
				Anim.SetLayerWeight(1, 0);
				Anim.SetInteger("Animation", 2);
			}
			if (Body.velocity.x > 0)
			{
				Anim.SetLayerWeight(1, 0);
				Anim.SetInteger("Animation", 1);
			}
		}
	}
}
