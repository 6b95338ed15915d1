/*
 * A captive character that the player frees with an attack, after which it talks and runs out
 * through its door. Start prepares the animations, the references and the talk and help balloons.
 * A PlayerAttack contact flips it to free, fixes the camera on it, halts the player and records
 * its ID in ManagerUI. Update then keeps the player talking until EndDialogue is set elsewhere;
 * after that the door opens, the prisoner runs past it and is destroyed.
 */
using UnityEngine;

public class Prisioner : MonoBehaviour
{
    public int Version;

public int ID;
public int Posicao;
public Sprite Free;
public GameObject Door;
public bool free;
private Player P;
float Tempo;
int Direction;
public bool EndDialogue;
public GameObject BallonHelpPrefab;
GameObject BallonHelp;
float TimeBallonHelp;
public GameObject BallonPrefab;
GameObject BallonObj;
public int IDTalk;
GameObject Cam;
Animator Anim;
public Transform PosToSetCamera;
ManagerUI MUI;
void Start () {
    MUI = GameObject.Find("Canvas").GetComponent<ManagerUI> ();
    Anim = GetComponent<Animator> ();
    Anim.Play("Stuck", 0,0f);
    // For version 1, the V02 state is played right after and replaces the one just started.
    if(Version == 1){
    Anim.Play("StuckV02", 0,0f);
    }
    Cam = GameObject.FindGameObjectWithTag("MainCamera").gameObject;
    P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    if(Door){
    // Direction 1 means the door is to the left, and the run step subtracts 0.25 times Direction
    // from x, so the prisoner moves toward the door.
    if(Door.transform.position.x < transform.position.x){
    Direction = 1;
    }else{
        Direction = -1;
        }
        Door.GetComponent<MetalDoor>().PrisionerDoor = true;
    }
    // If a GreenFlame checkpoint exists and the CheckPoint pref is nonzero, the prisoner registers
    // itself with that checkpoint.
    if(GameObject.Find("GreenFlame(Clone)") && PlayerPrefs.GetInt("CheckPoint") != 0){
GameObject.Find("GreenFlame(Clone)").GetComponent<CheckPoint>().Person = gameObject;
GameObject.Find("GreenFlame(Clone)").GetComponent<CheckPoint>().ConfigurePerson(gameObject);
}
if(!free){
    BallonObj = Instantiate(BallonPrefab, new Vector3(transform.position.x,transform.position.y + 4,0), transform.rotation);
BallonHelp = Instantiate(BallonHelpPrefab, new Vector3(transform.position.x,transform.position.y + 1,0), transform.rotation);
    BallonObj.GetComponent<CharTalkA>().TalkCharID = IDTalk;
      BallonObj.GetComponent<BallonTalk>().TalkingPrisioner = gameObject.GetComponent<Prisioner>();
}

}
	
	// Update is called once per frame
void Update () {

        if (BallonHelp && !free)
        {
            TimeBallonHelp += Time.deltaTime;
            // The help balloon bobs: it climbs while the timer grows from 0 to past 1, the timer
            // is reset to -1, and it sinks while the timer counts back up, a cycle of about two
            // seconds.
            if (TimeBallonHelp > 0)
            {
                BallonHelp.transform.position = new Vector3(BallonHelp.transform.position.x, BallonHelp.transform.position.y + Time.deltaTime, BallonHelp.transform.position.z);
            }

            if (TimeBallonHelp < 0)
            {
                BallonHelp.transform.position = new Vector3(BallonHelp.transform.position.x, BallonHelp.transform.position.y - Time.deltaTime, BallonHelp.transform.position.z);
            }


            if (TimeBallonHelp > 1)
            {
                TimeBallonHelp = -1;
            }


        }
        
		if(free && !EndDialogue){
			MUI.PersonRescued = true;
			BallonHelp.SetActive(false);
			// The talk balloon is enabled only before Talking is set, so this happens once.
			if(!P.Talking){
				EnableBallon(P.transform.position.x);
			}
			P.Talking = true;
			
		}

		if(EndDialogue){
        			if(PosToSetCamera){
        				Cam.GetComponent<CameraPos>().FixedCamera = true;
        				Cam.transform.position = PosToSetCamera.position;
        			}else{
        				Cam.GetComponent<CameraPos>().FixedCamera = false;
        			}

			Tempo += Time.deltaTime;
			if(Tempo < 1 && Door){
				Door.GetComponent<MetalDoor>().OpedDoor();
			}
			if(Door && Tempo > 1){
				// Tempo jumps to 10 so the Run animation starts only once. It keeps growing from
				// there, and Talking is released after 10.5, once the prisoner is more than one
				// unit past the door.
				if(Tempo < 10){
					Anim.Play("Run",0,0f);
					if(Version == 1){
					Anim.Play("RunV02", 0,0f);
					}
					Tempo = 10;
				}
				gameObject.transform.localPosition = new Vector3(transform.localPosition.x - 0.25f * Direction, transform.localPosition.y, transform.localPosition.z);
				gameObject.transform.localScale = new Vector3(Direction, transform.localScale.y,transform.localScale.z);
				Destroy(gameObject,2);
				if((transform.position.x < Door.transform.position.x - 1 && Direction == 1) || transform.position.x > Door.transform.position.x + 1 && Direction == -1){
					Door.GetComponent<MetalDoor>().CloseDoor();
					if(Tempo > 10.5f){
						P.Talking = false;
					}
				}
			}
		}
	}

	public void EnableBallon(float PositionPlayerX){


		BallonObj.SetActive(true);

	}

	void OnTriggerStay2D(Collider2D other){
			// The Free sprite is assigned below, and this comparison keeps a lasting attack
			// contact from freeing the prisoner again.
			if(other.gameObject.tag == "PlayerAttack" && GetComponent<SpriteRenderer>().sprite != Free){
			Achievements.Hostages ++;
			Achievements.SetStat("HOSTAGES",Achievements.Hostages);
			Anim.Play("Free",0, 0f);
			if(Version == 1){
			Anim.Play("FreeV02", 0,0f);
			}
			Cam.GetComponent<CameraPos>().FixedCamera = true;
			Cam.transform.position = new Vector3(transform.position.x, transform.position.y + 3, Cam.transform.position.z);
			if(!free){
			Instantiate((GameObject)Resources.Load("burst"),transform.position,transform.rotation);
			}
			free = true;
             
				// Clears the player's touch direction on the side it faces, judged by the sign of
				// its first child's x scale.
				if(P.transform.GetChild(0).transform.localScale.x < 0){
                
                GameObject.Find("Canvas").GetComponent<PlayerBtns>().LeftArrowUP();
				P.TouchLeft = false;
			}else{
				P.TouchRight = false;
			}
			P.Body.velocity = new Vector2(0,P.Body.velocity.y);
            GetComponent<SpriteRenderer>().sprite = Free;
			// Posicao picks which of the three ManagerUI prisoner fields receives ID; any other
			// value records nothing.
			if(Posicao == 1){
				GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerA = ID;
			}
			if(Posicao == 2){
				GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerB = ID;
			}
			if(Posicao == 3){
				GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerC = ID;
			}
			GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(1);

			GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = BallonObj;
			GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteractID = 1;


		}

	}

}
