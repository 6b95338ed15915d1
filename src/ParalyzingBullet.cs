/*
 * On touching the player, this projectile stops, freezes in place, spreads its two flame children
 * apart and pins the player to its own position with Talking set. It destroys itself one second
 * later, and OnDestroy then releases the player.
 */
using UnityEngine;

public class ParalyzingBullet : MonoBehaviour
{
	private bool PlayerCaptured; 
	private Transform Center;
	private GameObject Player;
	void Start()
	{
		Center = transform.GetChild(0).transform;
	}

	void Update()
	{
		// Spins the child Center at 400 degrees per second.
		Center.eulerAngles = new Vector3(0, 0, transform.GetChild(0).transform.eulerAngles.z + 400 * Time.deltaTime);
		if (PlayerCaptured)
		{
			Player.transform.position = transform.position;
		}
	}
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			// PlayerCaptured makes the capture run once, even though the trigger fires on every
			// frame of contact.
			if (!PlayerCaptured)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
				Center.transform.Find("Flame").transform.localPosition = new Vector3(Center.transform.Find("Flame").transform.localPosition.x + 1, 0, 0);
				Center.transform.Find("FlameB").transform.localPosition = new Vector3(Center.transform.Find("FlameB").transform.localPosition.x - 1, 0, 0);
				GetComponentInChildren<CircleCollider2D>().enabled = false;
				PlayerCaptured = true;
				 Destroy(gameObject, 1);
				Player = other.gameObject;
				Player.GetComponent<Player>().Talking = true;
				transform.position = new Vector3(other.transform.position.x, other.transform.position.y, 0);
			}
		}
	}
	private void OnDestroy()
	{
		// Release clears the wall-touch flags and Talking, and stops the player's motion.
		if (Player)
		{
			if (Player.GetComponent<Player>().TouchLeft)
			{
				Player.GetComponent<Player>().TouchLeft = false;
			}
			if (Player.GetComponent<Player>().TouchRight)
			{
				Player.GetComponent<Player>().TouchRight = false;
			}
			Player.GetComponent<Player>().Talking = false;
			Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		}
	}
}
