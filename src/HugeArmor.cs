/*
 * Runs a ground boss that idles for its first second, then rolls a random behaviour and runs it
 * frame by frame. Each behaviour sets TimeBehaviour back to 0 when it finishes, and that lets
 * Update roll again. GroundA, from a linecast down to FloorCheck on the Ground layer, gates the
 * rolls, the attack starts and the attack timing. A non-zero TimeDamage triggers the hit reaction.
 * Death opens DoorToOpen, plays the death clip, tints the sprite red, spawns loot and destroys the
 * boss after one second.
 */
using UnityEngine;

public class HugeArmor : MonoBehaviour
{
	public bool Death;
	public float TimeDeath;
	public float TimeDamage;
	private Rigidbody2D Body;
	public BoxCollider2D ColliderAttack, ColliderEyes;
	public Animator Anim;
	public int Action, LastAction;//0 = idle, 1 = walk, 2 = attack A, 3 = attack B, 4 = attack lever
	public float TimeBehaviour;
	public int Direction;//1 player on the left, -1 player on the right
	public GameObject P;
	private bool PlayerPresence;
	private Transform RotationCenter;
	private Quaternion Rotacao;
	public GameObject Lever;
	public int OtherAttacks;//counts the attacks since the last lever attack
	public bool GroundA;
	private float TempoGroundAttack;
	private int AirAttackStep;//with this i know if the airAttack is going or not
	public Transform FloorCheck, Hand;
	public MetalDoor DoorToOpen;
	public AudioSource ASource;
	public AudioClip[] HitSounds;
	private float TimeWait;

	void Start()
	{
		P = GameObject.FindGameObjectWithTag("Player");
		Anim = transform.GetChild(0).GetComponent<Animator>();
		Body = transform.GetComponent<Rigidbody2D>();
		ColliderAttack.enabled = false;
		LookToPlayerDirection();
		ASource = GetComponent<AudioSource>();
		Action = -1;
	}
	void Update()
	{
		GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));
		// Until TimeWait passes 1, only Idle runs, and damage and death are not handled.
		if (TimeWait > 1)
		{
			if (TimeDamage != 0)
			{
				TackingDamage();
			}
			if (Death)
			{
				DoorToOpen.OpedDoor();
				// TimeDeath is 0 only on the first dead frame, so the sound, tint, loot and
				// delayed Destroy happen once, while OpedDoor is called on every dead frame.
				if (TimeDeath == 0)
				{
					ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
					ASource.PlayOneShot(HitSounds[3]);
					Anim.GetComponent<SpriteRenderer>().material.color = new Color(1,0,0);
					Action = -1;
					Destroy(gameObject, 1);
					GetComponent<LootSpawn>().SpecialSpawn();
				}
				TimeDeath += Time.deltaTime;
			}
			if (!Death)
			{
				// Each quarter of Random.value maps to walk, attack A or attack B, unless it would
				// repeat LastAction. A value exactly at 0.25, 0.5 or 0.75, a repeat, or anything
				// above 0.75 leaves Action at -1. Then nothing runs, TimeBehaviour stays 0 and the
				// roll is tried again next frame; for example, 0.3 right after an attack A. Idle
				// is never rolled.
				if (TimeBehaviour == 0 && GroundA)
				{
					Action = -1;
					float Randomize = Random.value;
					if (Randomize < 0.25f && LastAction != 1)
					{
						Action = 1;
					}
					if (Randomize > 0.25f && Randomize < 0.5f && LastAction != 2)
					{
						Action = 2;
					}
					if (Randomize > 0.5f && Randomize < 0.75f && LastAction != 3)
					{
						Action = 3;
					}
					if (Randomize > 0.75f && LastAction != 4 && OtherAttacks > 4)
					{
						//the lever attack is not in use
						Action = -1;
					}
				}
				if (Action == 0)
				{
					LastAction = 0;
					Idle();
				}
				if (Action == 1)
				{
					LastAction = 1;
					Walk();
				}
				if (Action == 2)
				{
					LastAction = 2;
					AttackA();
				}
				if (Action == 3)
				{
					LastAction = 3;
					AttackB();
				}
			}
		}
		else
		{
			TimeWait += Time.deltaTime;
			Action = 0;
			LastAction = 0;
			Idle();
		}
	}
	private void OnTriggerStay2D(Collider2D collision) // usado para detectar se o player está dentro de uma dada área
	{
		if (collision.gameObject.tag == "Player")
		{
			// PlayerPresence is never cleared here; only the ends of AttackA and AttackB reset it.
			PlayerPresence = true;
		}
	}
	/// <summary>
	/// Stops horizontal motion and replays Idle from its first frame. After half a second on the
	/// ground, it zeroes TimeBehaviour so Update can roll a new action.
	/// </summary>
	private void Idle()
	{
		Anim.SetLayerWeight(1, 0);
		Anim.Play("Idle", 0, 0);
		Body.velocity = new Vector2(0, Body.velocity.y);
		TimeBehaviour += Time.deltaTime;
		if (TimeBehaviour > 0.5f && GroundA)
		{
			Anim.SetLayerWeight(1, 0);
			Anim.Play("Idle", 0, 0);
			TimeBehaviour = 0;
		}
	}
	/// <summary>
	/// Walks toward the player at 4 units per second, turning every frame. With the player on the
	/// left, scale x is 1, which gives an x velocity of -4. After 3 seconds, or once the player is
	/// in the trigger while grounded, it switches straight to AttackB in the same frame.
	/// </summary>
	private void Walk()
	{
		if (TimeBehaviour == 0)
		{
			Anim.SetLayerWeight(1, 0);
			Anim.Play("Walk", 0, 0);
		}
		LookToPlayerDirection();
		Body.velocity = new Vector2(-4 * Anim.transform.localScale.x, Body.velocity.y);
		TimeBehaviour += Time.deltaTime;
		if (TimeBehaviour > 3 || (PlayerPresence && GroundA))
		{
			Anim.Play("Idle", 0, 0);
			TimeBehaviour = 0;
			Action = 3;
			AttackB();
		}
	}
	private void AttackA()
	{
		if (TimeBehaviour == 0 && GroundA)
		{
			OtherAttacks++;
			LookToPlayerDirection();
			Body.velocity = new Vector2(0, Body.velocity.y);
			Anim.SetLayerWeight(1, 1);
			Anim.Play("AttackAJump", 1, 0);
		}
		// AirAttackStep sequences the jump: 0 = not launched, 1 = in the air, 2 = landed and
		// striking.
		if (TimeBehaviour >= 0.5f && AirAttackStep == 0)
		{
			AirAttackStep += 1;
			// The leap's horizontal speed equals the current distance to the player, signed toward
			// them. For example, 10 units away with the player on the left gives a velocity of
			// (-10, 40).
			Body.velocity = new Vector2(Vector2.Distance(transform.position, P.transform.position) * -Direction, 40);
		}
		// The ground strike waits for the landing, so the 0.35-second hit window starts at
		// whatever TimeBehaviour the landing occurs.
		if (TimeBehaviour >= 0.85f && AirAttackStep == 1 && GroundA)
		{
			AirAttackStep += 1;
			Anim.SetLayerWeight(1, 1);
			Anim.Play("AttackAGround", 1, 0);
			Body.velocity = new Vector2(0, Body.velocity.y);
			ColliderAttack.enabled = true;
			TempoGroundAttack = TimeBehaviour;
		}
		if (ColliderAttack.enabled)
		{
			if (TimeBehaviour >= TempoGroundAttack + 0.35f)
			{
				ColliderAttack.enabled = false;
			}
		}
		TimeBehaviour += Time.deltaTime;
		if (TimeBehaviour > 2)
		{
			TempoGroundAttack = 0;
			AirAttackStep = 0;
			PlayerPresence = false;
			ColliderAttack.enabled = false;
			Anim.SetLayerWeight(1, 0);
			Anim.Play("Idle", 0, 0);
			TimeBehaviour = 0;
		}
	}
	/// <summary>
	/// The hit collider turns on from 0.5 seconds until the attack ends. The clock advances only
	/// while grounded, so a boss in the air holds this attack.
	/// </summary>
	private void AttackB()
	{
		if (TimeBehaviour == 0 && GroundA)
		{
			OtherAttacks++;
			LookToPlayerDirection();
			Body.velocity = new Vector2(0, Body.velocity.y);
			Anim.SetLayerWeight(1, 1);
			Anim.Play("AttackB", 1, 0);
		}
		if (TimeBehaviour >= 0.5f)
		{
			ColliderAttack.enabled = true;
		}
		if (GroundA)
		{
			TimeBehaviour += Time.deltaTime;
		}
		if (TimeBehaviour > 1)
		{
			PlayerPresence = false;
			ColliderAttack.enabled = false;
			Anim.SetLayerWeight(1, 0);
			Anim.Play("Idle", 0, 0);
			TimeBehaviour = 0;
		}
	}
	private void AttackLever()
	{
		if (TimeBehaviour == 0)
		{
			OtherAttacks = 0;
			LookToPlayerDirection();
			RotationCenter = transform.Find("RotationCenter");
			Anim.SetLayerWeight(1, 1);
			Anim.Play("JumpingToLever", 1, 0);

		}
		if (TimeBehaviour >= 0.35f)
		{
			if (TimeBehaviour < 2)
			{
				float distX = Lever.transform.position.x - transform.position.x;
				float distY = Lever.transform.position.y - 2 - transform.position.y;
				float Angle = Mathf.Atan2(distY, distX) * (180 / Mathf.PI);
				Rotacao = Quaternion.Euler(0, 0, Angle);
				RotationCenter.rotation = Rotacao;
				Body.velocity = new Vector2(0, 0);
				Body.AddForce(RotationCenter.transform.right * 1600);
			}
		}
		if (Vector2.Distance(Lever.transform.position, Hand.position) < 2)
		{
			if (TimeBehaviour < 5)
			{
				Body.velocity = new Vector2(0, 0);
				print("ta perto");
				Hand.parent = null;
				gameObject.transform.parent = Hand;
				Hand.position = new Vector3(Lever.transform.position.x, Lever.transform.position.y, 0);
				gameObject.transform.parent = null;
				Hand.parent = Anim.transform;
				Body.gravityScale = 0;
				if (TimeBehaviour < 5)
				{
					TimeBehaviour = 5;
				}
				Anim.SetLayerWeight(1, 1);
				Anim.Play("GrablingLever", 1, 0);
			}
		}
		if (TimeBehaviour >= 5 && TimeBehaviour < 7.5f)
		{
			if (TimeBehaviour >= 5.5f)
			{
				//right here is that time where he is pulling the start of the saw propulsion
				GetComponent<HASawManager>().EnableSaw = true;
			}
			Body.velocity = new Vector2(0, 0);
			//here is the interval when he is stuck in the lever
			Body.velocity = new Vector2(0, 0);
		}
		//pulling the last strength
		TimeBehaviour += Time.deltaTime;

		if (TimeBehaviour >= 7.5f && GetComponent<HASawManager>().EnableSaw)
		{
			GetComponent<HASawManager>().EnableSaw = false;
		}
		if (TimeBehaviour >= 8)
		{
			Body.gravityScale = 10;
			Anim.SetLayerWeight(1, 1);
			Anim.Play("JumpingToLever", 1, 0.55f);
			if (GroundA)
			{
				TimeBehaviour = 0;
			}
		}
	}
	/// <summary>
	/// When the player is left of the boss, Direction and scale x are 1; otherwise both are -1.
	/// With no player, both stay as they were.
	/// </summary>
	private void LookToPlayerDirection()
	{
		if (P)
		{
			if (P.transform.position.x < transform.position.x)
			{
				Anim.transform.localScale = new Vector3(1, 1, 1);
				Direction = 1;
			}
			else
			{
				Anim.transform.localScale = new Vector3(-1, 1, 1);
				Direction = -1;
			}
		}
	}
	/// <summary>
	/// The setup block runs only while TimeDamage equals its starting value 0.00001f. On that frame
	/// it cancels the current action and attack state, plays a random clip from HitSounds 0 to 2
	/// and plays Damage on layer 2. After one second the boss faces the player again, the layer is
	/// turned off, and TimeDamage returns to 0, so Update stops calling this.
	/// </summary>
	private void TackingDamage()
	{
		if (TimeDamage == 0.00001f)
		{
			ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
			ASource.PlayOneShot(HitSounds[Random.Range(0, 3)]);
			Action = -1;
			TempoGroundAttack = 0;
			AirAttackStep = 0;
			TimeBehaviour = 0;
			ColliderAttack.enabled = false;
			Anim.SetLayerWeight(2, 1);
			Anim.Play("Damage", 2, 0);
			Body.velocity = new Vector2(0, Body.velocity.y);
		}
		TimeDamage += Time.deltaTime;
		if (TimeDamage > 1)
		{
			LookToPlayerDirection();
			Anim.SetLayerWeight(2, 0);
			TimeDamage = 0;
		}
	}
}
