/*
 * Runs a boss enemy as a state machine. Update turns the integer Behavior into one active mode
 * flag, and FixedUpdate runs that mode. The modes are 0 idle, 1 spinning circle volleys, 2 a dive
 * and sweep dropping bullets, and 3 aimed bursts at the player. Each mode ends by setting Behavior
 * to -1 and starting Teleport with the next mode, which gives the loop 0→1→2→3→0. While
 * TimeTeleport is above zero, Update keeps calling Teleport until the boss reappears. Death stops
 * everything, flashes the sprite and spawns a transformation effect.
 */
using System;
using UnityEngine;

public class Witcher : MonoBehaviour
{
	private void Start()
	{
		Body = GetComponent<Rigidbody2D>();
		// Behavior 0 makes the first mode idle; -1 means no mode is running while a teleport is in
		// progress.
		Behavior = 0;
		P = GameObject.Find("Player");
		Anim = GetComponentInChildren<Animator>();
		FlutuateDirection = 1;
		NormalMaterial = GetComponentInChildren<SpriteRenderer>().material;
		ASource = GetComponent<AudioSource>();
	}

	private void Update()
	{
		// The death branch returns early every frame, so no mode or teleport runs again once Death
		// is set.
		if (Death)
		{
			Achievements.SetAchievement("WITCH_KILLER");
			transform.Find("Sprites/Body").gameObject.SetActive(false);
			if (Death)
			{
				// TimeTransform is still exactly zero only on the first death frame, so the death
				// sound (SoundHit[3]) plays once.
				if (TimeTransform == 0f)
				{
					ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
					ASource.PlayOneShot(SoundHit[3]);
				}
				TimeTransform += Time.deltaTime;
				Anim.SetInteger("Attack", 1);
				Anim.SetLayerWeight(1, 1f);
				Anim.SetLayerWeight(2, 0f);
				// For the first second the material swaps between white and normal in 0.1 s
				// windows, which makes it flash. After that, the material check below lets the
				// effect spawn only once, because the swap to WhiteMaterial makes the check fail.
				if (TimeTransform > 1f)
				{
					if (transform.Find("Sprites").GetComponent<SpriteRenderer>().material == NormalMaterial)
					{
						transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
						GameObject effect = Instantiate(TransformEffect, transform.position, transform.rotation);
						effect.GetComponent<TransformationEffect>().i = 0;
						effect.GetComponent<TransformationEffect>().FirstForm = gameObject;
					}
				}
				else if ((TimeTransform > 0f && TimeTransform < 0.1f) || (TimeTransform > 0.2 && TimeTransform < 0.3f) || (TimeTransform > 0.4 && TimeTransform < 0.5f) || (TimeTransform > 0.6 && TimeTransform < 0.7f) || (TimeTransform > 0.8 && TimeTransform < 0.9f))
				{
					transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
				}
				else
				{
					transform.Find("Sprites").GetComponent<SpriteRenderer>().material = NormalMaterial;
				}
			}
			Idle = false;
			CircleShoot = false;
			RainShoot = false;
			DirectionalShoot = false;
			Body.velocity = new Vector2(0f, 0f);
			return;
		}
		// TimeDamage is public and is raised above zero from outside to start the red hit flash.
		if (TimeDamage > 0f)
		{
			TackingDamage();
		}
		// This carries on a teleport already started from FixedUpdate, passing the stored, already
		// resolved location so no new random slot is picked.
		if (TimeTeleport > 0f)
		{
			Teleport(NexBehavior, NextLocation);
		}
		// Modes clear their flag and set Behavior to -1 when they finish, so these checks do not
		// turn a finished mode back on.
		if (Behavior == 0)
		{
			Idle = true;
		}
		if (Behavior == 1)
		{
			CircleShoot = true;
		}
		if (Behavior == 2)
		{
			RainShoot = true;
		}
		if (Behavior == 3)
		{
			DirectionalShoot = true;
		}
	}

	private void FixedUpdate()
	{
		if (Idle)
		{
			Anim.SetLayerWeight(1, 0f);
			Anim.SetLayerWeight(2, 0f);
			Anim.SetLayerWeight(3, 0f);
			TimeIdle += Time.deltaTime;
			if (NearGrond)
			{
				Body.velocity = new Vector2(0f, 500f * Time.deltaTime);
			}
			else
			{
				Flutuate();
			}
			// After 1 s of idling, the boss teleports to a random location and then starts the
			// circle volleys.
			if (TimeIdle > 1f)
			{
				TimeIdle = 0f;
				Idle = false;
				Behavior = -1;
				Teleport(1, -1);
			}
		}
		if (CircleShoot)
		{
			Anim.SetLayerWeight(1, 0f);
			Anim.SetLayerWeight(2, 0f);
			Anim.SetLayerWeight(3, 1f);
			if (NearGrond)
			{
				Body.velocity = new Vector2(0f, 500f * Time.deltaTime);
			}
			else
			{
				Flutuate();
			}
			// The shoot group spins at 250°/s, so each volley leaves at a different angle.
			CircleSPGroup.Rotate(0f, 0f, 250f * Time.deltaTime);
			TimeCircleShoot += Time.deltaTime;
			// A volley fires from 8 points every 0.75 s, so CircleShootPoint needs at least 8
			// entries.
			if (TimeCircleShoot > 0.75f)
			{
				TimeCircleShoot = 0f;
				NShoot++;
				for (i = 0; i < 8; i++)
				{
					CircleSPGroup.localScale = new Vector3(transform.localScale.x, 1f, 1f);
					Instantiate(Bullet, CircleShootPoint[i].transform.position, CircleShootPoint[i].transform.rotation).transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1f;
				}
			}
			// After 6 volleys it teleports to one of the first four Locations for the rain attack.
			if (NShoot >= 6)
			{
				TimeCircleShoot = 0f;
				Behavior = 0;
				CircleShoot = false;
				NShoot = 0;
				Behavior = -1;
				Teleport(2, UnityEngine.Random.Range(0, 4));
			}
		}
		if (RainShoot)
		{
			Anim.SetLayerWeight(1, 1f);
			Anim.SetLayerWeight(2, 0f);
			Anim.SetLayerWeight(3, 0f);
			// NShoot 0 is the wind-up: 0.5 s hovering with no gravity. Gravity 10 then drops the
			// boss, and NShoot becomes 1.
			if (NShoot == 0)
			{
				Body.velocity = new Vector2(0f, 0f);
				Body.gravityScale = 0f;
				TimeRainShoot += Time.deltaTime;
				if (TimeRainShoot > 0.5f)
				{
					Body.gravityScale = 10f;
					TimeRainShoot = 0f;
					NShoot++;
				}
			}
			else
			{
				if (NearGrond)
				{
					Body.velocity = new Vector2(0f, 500f * Time.deltaTime);
				}
				if (transform.position.y < -88f)
				{
					Body.velocity = new Vector2(Body.velocity.x, 100f * Time.deltaTime);
				}
				Body.velocity = new Vector2(600f * Time.deltaTime * transform.localScale.x, Body.velocity.y);
				if (!NearGrond)
				{
					// The doubled timer with a 0.3 threshold means a tick every 0.15 s while
					// airborne.
					TimeRainShoot += Time.deltaTime * 2f;
					if (TimeRainShoot > 0.3f)
					{
						TimeRainShoot = 0f;
						NShoot++;
						NShootB++;
						// Trace from NShoot 1: ticks 2–5 fire, ticks 6–8 are silent, and tick 9
						// wraps to 1. That gives bursts of four shots and four pauses.
						if (NShoot < 6)
						{
							Instantiate(Bullet, ShootDownPoint.transform.position, ShootDownPoint.transform.localRotation).transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1f;
						}
						if (NShoot > 8)
						{
							NShoot = 1;
						}
					}
				}
				// NShootB never wraps, so the sweep ends after 31 ticks (about 4.65 s in the air).
				if (NShootB > 30)
				{
					Behavior = -1;
					NShootB = 0;
					NShoot = 0;
					RainShoot = false;
					Teleport(3, -1);
				}
			}
		}
		if (DirectionalShoot)
		{
			Anim.SetLayerWeight(1, 0f);
			Anim.SetLayerWeight(2, 1f);
			Anim.SetLayerWeight(3, 0f);
			if (transform.position.y < -88f)
			{
				Body.velocity = new Vector2(Body.velocity.x, 100f * Time.deltaTime);
			}
			Flutuate();
			// Aim phase: the boss faces the player for 0.5 s. The return skips the rest of this
			// step.
			if (NShoot == 0)
			{
				if (P.transform.position.x < gameObject.transform.position.x)
				{
					transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				TimeDirectionalShoot += Time.deltaTime;
				if (TimeDirectionalShoot > 0.5f)
				{
					NShoot++;
					TimeDirectionalShoot = 0f;
					return;
				}
			}
			else if (!NearGrond)
			{
				// The -180 turns the shoot group so its local facing points at the player.
				float angle = Mathf.Atan2(P.transform.position.y - CircleSPGroup.transform.position.y, P.transform.position.x - CircleSPGroup.transform.position.x) * Mathf.Rad2Deg;
				Rotacao = Quaternion.Euler(0f, 0f, angle - 180f);
				// Slerp clamps its t value to 1, so a t of 40 snaps straight to the target
				// rotation.
				CircleSPGroup.transform.rotation = Quaternion.Slerp(CircleSPGroup.transform.rotation, Rotacao, 40f);
				TimeDirectionalShoot += Time.deltaTime;
				// Shots fire while NShoot is 1–4, so four shots go out 0.25 s apart. Facing is
				// updated in the 0.24–0.25 s window just before each shot.
				if (TimeDirectionalShoot > 0.24f && NShoot <= 4)
				{
					if (P.transform.position.x < gameObject.transform.position.x)
					{
						transform.localScale = new Vector3(1f, 1f, 1f);
					}
					else
					{
						transform.localScale = new Vector3(-1f, 1f, 1f);
					}
					if (TimeDirectionalShoot > 0.25f)
					{
						TimeDirectionalShoot = 0f;
						NShoot++;
						Instantiate(Bullet, CircleSPGroup.transform.position, CircleSPGroup.transform.rotation).transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1f;
					}
				}
				// Once four shots are out and 1 s has passed, the group's rotation is reset and
				// the boss teleports back to idle.
				if (NShoot > 4 && TimeDirectionalShoot >= 1f)
				{
					TimeDirectionalShoot = 0f;
					CircleSPGroup.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					NShoot = 0;
					Behavior = -1;
					DirectionalShoot = false;
					Teleport(0, -1);
				}
			}
		}
	}

	/// <summary>
	/// Teleport runs in two phases over repeated calls. For 0.5 s it stays visible, then it hides,
	/// disables the body collider and moves. After another 0.5 s it reappears and sets Behavior to
	/// NB. The collider's enabled state tells the two phases apart.
	/// </summary>
	public void Teleport(int NB, int NL)
	{
		Anim.SetLayerWeight(1, 0f);
		Anim.SetLayerWeight(2, 0f);
		Anim.SetLayerWeight(3, 0f);
		Body.velocity = new Vector2(0f, 0f);
		Body.gravityScale = 0f;
		NexBehavior = NB;
		NextLocation = NL;
		// -1 picks one of 10 slots, so Locations needs at least 10 entries.
		if (NextLocation == -1)
		{
			NextLocation = UnityEngine.Random.Range(0, 10);
		}
		// The spawn effect appears only on the first call, while the timer is still zero.
		if (TimeTeleport == 0f)
		{
			Instantiate(TeleportEffect, transform.position, transform.rotation);
		}
		TimeTeleport += Time.deltaTime;
		if (TimeTeleport > 0.5f && transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled)
		{
			// Setting the timer to 0.001 instead of 0 keeps Update calling Teleport and stops the
			// start effect from spawning again.
			TimeTeleport = 0.001f;
			transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled = false;
			transform.Find("Sprites").GetComponent<SpriteRenderer>().enabled = false;
			transform.position = Locations[NextLocation].transform.position;
		}
		if (TimeTeleport > 0.5f && !transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled)
		{
			TimeTeleport = 0f;
			transform.Find("Sprites").GetComponent<SpriteRenderer>().enabled = true;
			transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled = true;
			Behavior = NexBehavior;
			Body.gravityScale = 1f;
			// The arrival effect has its AudioSource disabled, so only the departure effect plays
			// a sound.
			Instantiate(TeleportEffect, transform.position, transform.rotation).GetComponent<AudioSource>().enabled = false;
		}
	}

	/// <summary>
	/// Flutuate reverses the vertical direction every second, moving at 50 × deltaTime.
	/// </summary>
	private void Flutuate()
	{
		TimeFlutuate += Time.deltaTime;
		if (TimeFlutuate > 1f)
		{
			TimeFlutuate = 0f;
			FlutuateDirection = -FlutuateDirection;
		}
		// Near the ground, only upward motion is applied, so the boss does not sink into the
		// floor.
		if (!NearGrond || (NearGrond && FlutuateDirection > 0))
		{
			transform.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.GetComponent<Rigidbody2D>().velocity.x, Time.deltaTime * FlutuateDirection * 50f);
		}
	}

	private void TackingDamage()
	{
		// The hit sound plays only when a caller sets TimeDamage to exactly 1E-05. It picks one of
		// SoundHit[0–2].
		if (TimeDamage == 1E-05f)
		{
			ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
			ASource.PlayOneShot(SoundHit[UnityEngine.Random.Range(0, 3)]);
		}
		TimeDamage += Time.deltaTime;
		if (TimeDamage >= 0f && TimeDamage < 0.1f)
		{
			Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);
		}
		// After 0.1 s the tint returns to white and the timer goes back to 0, which ends the
		// flash.
		if (TimeDamage >= 0.1f)
		{
			TimeDamage = 0f;
			Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
	}

	private Rigidbody2D Body;

	public Animator Anim;

	[HideInInspector]
	public bool Death;

	private GameObject Player;

	public Transform FloorCheck;

	public Transform FloorCheck2;

	private bool GroundA;

	private bool GroundB;

	public Transform CircleSPGroup;

	public Transform[] CircleShootPoint;

	public Transform ShootDownPoint;

	public GameObject Bullet;

	private int Behavior;

	private bool Idle;

	private bool CircleShoot;

	private bool DirectionalShoot;

	public bool RainShoot;

	[HideInInspector]
	public bool NearGrond;

	[HideInInspector]
	public int Direction;

	private float TimeIdle;

	private float TimeCircleShoot;

	private float TimeRainShoot;

	private float TimeDirectionalShoot;

	private float TimeTeleport;

	private float TimeFlutuate;

	private float TimeTransform;

	[HideInInspector]
	public float TimeDamage;

	private int NShoot;

	private int NShootB;

	private int i;

	private int FlutuateDirection;

	private int NexBehavior;

	private int NextLocation;

	private Quaternion Rotacao;

	public GameObject P;

	public Transform[] Locations;

	public GameObject TeleportEffect;

	public GameObject TransformEffect;

	public Material NormalMaterial;

	public Material WhiteMaterial;

	public AudioSource ASource;

	/// <summary>
	/// Indices 0–2 are hit sounds and index 3 is the death sound, so at least four clips are
	/// needed.
	/// </summary>
	public AudioClip[] SoundHit;

	public MetalDoor DoorToOpen;
}
