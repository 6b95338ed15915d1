/*
 * Turns fireball and player-attack hits on one tri-demon into lost life on it and on the shared
 * boss life bar, then flags its linked demon as hit or dead. A trigger hit starts a short cooldown
 * in TimeHit. While the cooldown runs, Update keeps each linked demon's TimeDamage at 0.0001f.
 * Once Life falls to zero or below, Update sets Death on the linked demons.
 */
using UnityEngine;

public class BodyTDemon : MonoBehaviour
{
	public TriDemonFoice TDF;
	public TriDemonCetro TDC;
	public TriDemonCajado TDCA;
	public LifeHolderTDemon LHTD;
	public int Life;
	public bool ReciveHit;
	private float TimeHit;
	private LifeBoss LB;

	void Start()
	{
		Life = 7;
		LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
		LHTD = GameObject.Find("LifeHolder").GetComponent<LifeHolderTDemon>();
	}
	void Update()
	{
		// TimeHit climbs from 0.0001 toward 0.28 seconds after a hit. At or past 0.28, and while
		// it is already 0, it is held at 0, which lets OnTriggerStay2D accept the next hit.
		if (TimeHit < 0.28f && TimeHit != 0)
		{
			TimeHit += Time.deltaTime;
			if (TDF)
			{
				TDF.TimeDamage = 0.0001f;
			}
			if (TDC)
			{
				TDC.TimeDamage = 0.0001f;
			}
			if (TDCA)
			{
				TDCA.TimeDamage = 0.0001f;
			}
		}
		else
		{
			TimeHit = 0;
		}
		if (TDF && Life <= 0 && !TDF.Death)
		{
			TDF.Death = true;
		}
		if (TDC && Life <= 0 && !TDC.Death)
		{
			TDC.Death = true;
		}
		if (TDCA && Life <= 0 && !TDCA.Death)
		{
			TDCA.Death = true;
		}
	}
	private void OnTriggerStay2D(Collider2D other)
	{
		// A fireball is consumed only when it lands outside the cooldown, and each accepted hit
		// costs exactly one point of life.
		if (other.gameObject.tag == "FireBall" && TimeHit == 0)
		{
			TimeHit = 0.0001f;
			other.GetComponent<FireBall>().DestroyEffect();
			Destroy(other.gameObject);
			if (TDF)
			{
				Instantiate(TDF.Burst, transform.position, transform.rotation);
			}
			if (TDC)
			{
				Instantiate(TDC.Burst, transform.position, transform.rotation);
			}
			if (TDCA)
			{
				Instantiate(TDCA.Burst, transform.position, transform.rotation);
			}
			Life--;
			LHTD.Life -= 1;
			LB.ConfigureLife(LHTD.Life, LHTD.LifeMax);
		}
		if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
			TimeHit = 0.0001f;
			Life--;
			LHTD.Life -= 1;
			LB.ConfigureLife(LHTD.Life, LHTD.LifeMax);
		}
	}
}
