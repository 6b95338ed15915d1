/*
 * Moves the camera after the player, reloads through LoadingScene after death, picks a random
 * track when no music is assigned, drifts cloud layers in some scenes and can shake briefly.
 * PosicaoCamera is the target computed each Update and written to the transform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class CameraPos : MonoBehaviour {
    private GameObject P;
    private Player PScript;
    public GameObject [] Limits;
    public bool IsDead;
    public bool DefeatBoss;
    private float RestartTime;
    private float ShakeTime;
    public bool ShakeCamera;
    /// <summary>
    /// Target position, rebuilt each frame by the follow rules and also used as the base for shake
    /// offsets.
    /// </summary>
    private Vector3 PosicaoCamera;
    private Vector3 IniPosicaoCamera;
    private bool HasClouds;
    public GameObject [] Clouds;
    public GameObject BackgroundImage;
    private VersionManager VM;
    public float InferiorYLimit;
    public bool FixedCamera;
    public AudioSource ASource;
    public AudioClip Music;
    public AudioClip [] BossMusics;


    void Start () {
        ASource = GetComponent<AudioSource>();
        // Objects named VersionManager and Player must exist, because GetComponent is called on
        // the results of Find.
        VM = GameObject.Find("VersionManager").GetComponent<VersionManager>();
        BackgroundImage = transform.GetChild (0).gameObject;
        P = GameObject.Find ("Player");
        PScript = P.GetComponent<Player> ();
        // Any Limits set in the Inspector are replaced by the objects named LeftLimit and
        // RightLimit.
        Limits = new GameObject[2];
        Limits [0] = GameObject.Find("LeftLimit");
        Limits [1] = GameObject.Find("RightLimit");
        if (SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC")) {
            HasClouds = true;
        }

        // The camera starts 2 units above the player, at its own current z.
        PosicaoCamera = new Vector3 (P.transform.position.x, P.transform.position.y + 2f,transform.position.z);
        transform.position = PosicaoCamera;
        ASource.clip = Music;
    }

    void LateUpdate() {
        if (!Music) {
            ASource.enabled = true;
            // Random.Range(0,5) gives 0 to 4: 0, 1 and 2 pick one track each, while 3 and 4 both
            // pick the last one, so it comes up 2 times in 5. Once a clip is loaded, Music is no
            // longer null and this block does not run again.
            int Selection = Random.Range(0, 5);
            ASource.volume = PlayerPrefs.GetFloat("MusicVolume");
            if (Selection < 1) {
                Music = (AudioClip) Resources.Load("Musics/Defending-the-Princess-Haunted");
            }
            if (Selection >= 1 && Selection < 2) {
                Music = (AudioClip) Resources.Load("Musics/Fantasy-Forest-Battle");
            }
            if (Selection >= 2 && Selection < 3) {
                Music = (AudioClip) Resources.Load("Musics/Forest-Chase_Looping");
            }
            if (Selection >= 3) {
                Music = (AudioClip) Resources.Load("Musics/Forward-Assault");
            }
            ASource.clip = Music;
            ASource.Play();
        }
           
    }

        void Update () {
        if (HasClouds) {
            MoveClouds();
        }
        if (IsDead) {
            // After 2 s of accumulated time, LoadingScene is loaded, with the current scene name
            // stored in NextLevel.
            GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = SceneManager.GetActiveScene().name;
            RestartTime += Time.deltaTime;
            if (RestartTime > 2f) {
                SceneManager.LoadScene("LoadingScene");
            }
        }
        if (P && !FixedCamera) {
            if (VM) {
                if (!PScript.CameraLimit) {                
                    PosicaoCamera = new Vector3 (P.transform.position.x, PosicaoCamera.y,-10f);
                }
                // Below a 3-unit margin, the camera moves down by 10% of the excess each frame,
                // and only while the result stays above InferiorYLimit; with the camera at y 10
                // and the player at 5, the excess is 2 and the camera moves to 9.8.
                if (P.transform.position.y < transform.position.y - 3f && PosicaoCamera.y - 0.1f * (transform.position.y - 3f - P.transform.position.y) > InferiorYLimit) {
                    PosicaoCamera = new Vector3 (PosicaoCamera.x, PosicaoCamera.y - 0.1f * (transform.position.y - 3f - P.transform.position.y),-10f);
                }
                // Above the margin, the camera catches up at once; with the camera at 10 and the
                // player at 15, it jumps to 12.
                if (P.transform.position.y > transform.position.y + 3f) {
                    PosicaoCamera = new Vector3 (PosicaoCamera.x, PosicaoCamera.y + (P.transform.position.y - (transform.position.y + 3f)),-10f);
                }
            }

            // In these scenes the player's height sets the camera directly, and this overrides the
            // vertical rules above: if the player drops below the camera, it moves to 3 units
            // above the player; if the player rises over 6 above the camera, it moves to 6 below
            // the player.
            if (SceneManager.GetActiveScene().name.Contains("BossB") || SceneManager.GetActiveScene().name.Contains("BossA") || SceneManager.GetActiveScene().name.Contains("Level_C_002_Elevator")) {
                if (P.transform.position.y < transform.position.y) {
                    PosicaoCamera = new Vector3 (PosicaoCamera.x, P.transform.position.y + 3f,-10f);
                }
                if (P.transform.position.y > transform.position.y + 6f) {
                    PosicaoCamera = new Vector3 (PosicaoCamera.x, P.transform.position.y - 6f,-10f);
                }
            }

            if (ShakeCamera) {
                // Shaking begins from the camera's actual position, and each frame's ±0.15 offset
                // adds to the previous one, so the shake wanders for 0.5 s before ShakeCamera
                // clears itself.
                if (ShakeTime == 0f) {
                    PosicaoCamera = transform.position;
                }
                PosicaoCamera = new Vector3 (PosicaoCamera.x + Random.Range(-0.15f,0.15f), PosicaoCamera.y + Random.Range(-0.15f,0.15f),-10f);
                ShakeTime += Time.deltaTime;
                if (ShakeTime > 0.5f) {
                    ShakeTime = 0f;
                    ShakeCamera = false;
                }
                transform.position = PosicaoCamera;
            }
            transform.position = PosicaoCamera;
        }
    }

    void MoveClouds() {
        // Nine clouds in four layers: farther layers (z 100 to 106) drift left more slowly, at 2,
        // 1, 0.5 and 0.25 units/s. Clouds must hold at least nine objects.
        Clouds[0].transform.localPosition = new Vector3(Clouds[0].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);
        Clouds[1].transform.localPosition = new Vector3(Clouds[1].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);
        Clouds[2].transform.localPosition = new Vector3(Clouds[2].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);
        Clouds[3].transform.localPosition = new Vector3(Clouds[3].transform.localPosition.x - 1f * Time.deltaTime, 7.1f, 102f);
        Clouds[4].transform.localPosition = new Vector3(Clouds[4].transform.localPosition.x - 1f * Time.deltaTime, 7.1f, 102f);
        Clouds[5].transform.localPosition = new Vector3(Clouds[5].transform.localPosition.x - 0.5f * Time.deltaTime, 4.5f, 104f);
        Clouds[6].transform.localPosition = new Vector3(Clouds[6].transform.localPosition.x - 0.5f * Time.deltaTime, 4.5f, 104f);
        Clouds[7].transform.localPosition = new Vector3(Clouds[7].transform.localPosition.x - 0.25f * Time.deltaTime, 2.5f, 106f);
        Clouds[8].transform.localPosition = new Vector3(Clouds[8].transform.localPosition.x - 0.25f * Time.deltaTime, 2.5f, 106f);

        // Past its left bound, each cloud is moved back to a fixed x on the right so the layer
        // loops.
        if(Clouds[0].transform.localPosition.x < -48f) {
          Clouds[0].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }
        if(Clouds[1].transform.localPosition.x < -48f) {
          Clouds[1].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }
        if(Clouds[2].transform.localPosition.x < -48f) {
          Clouds[2].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }
        if(Clouds[3].transform.localPosition.x < -71f) {
          Clouds[3].transform.localPosition = new Vector3(71f, 7.1f, 102f);
        }
        if(Clouds[4].transform.localPosition.x < -71f) {
          Clouds[4].transform.localPosition = new Vector3(71f, 7.1f, 102f);
        }
        if(Clouds[5].transform.localPosition.x < -53f) {
          Clouds[5].transform.localPosition = new Vector3(53f, 4.5f, 104f);
        }
        if(Clouds[6].transform.localPosition.x < -53f) {
          Clouds[6].transform.localPosition = new Vector3(53f, 4.5f, 104f);
        }
        if(Clouds[7].transform.localPosition.x < -78.9f) {
          Clouds[7].transform.localPosition = new Vector3(78.9f, 4.5f, 106f);
        }
        if(Clouds[8].transform.localPosition.x < -78.9f) {
          Clouds[8].transform.localPosition = new Vector3(78.9f, 4.5f, 106f);
        }
    }


}
