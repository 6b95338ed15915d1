/*
 * A crusher that moves its first child's body down, or up when Inverted, at Velocity once the
 * player stays in its trigger.
 */
using UnityEngine;

public class Presser : MonoBehaviour {

	public float Velocity;
	public Rigidbody2D Body2D;
	public bool Active;
	public bool Inverted;
	public Transform LimitPoint;
	public Transform MaxLimitPoint;
	public BoxCollider2D Sensor;
	// Use this for initialization
	void Start () {

		Body2D = transform.GetChild(0).GetComponent<Rigidbody2D>();
		if(Velocity == 0){
			Velocity = 0.5f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Active){
			if(Inverted){
				Body2D.velocity = new Vector2(0,Velocity);
			}else{
				Body2D.velocity = new Vector2(0,-Velocity);
			}
		// Once LimitPoint is within 0.2 units of MaxLimitPoint, the body is frozen and this
		// component is disabled, which ends the movement driven by Update.
		if(Vector3.Distance(LimitPoint.position,MaxLimitPoint.position) < 0.2f){
			Active = false;
			Body2D.velocity = new Vector2(0,0);
			Body2D.isKinematic = true;
			enabled = false;
		}
		}
	}


	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			Active = true;
		}

	}
}
