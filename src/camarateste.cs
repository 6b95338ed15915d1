/*
 * A parallax layer that moves with the camera, offset from its starting position and scaled by
 * offset horizontally and offsetY vertically. In FollowCamera mode it is instead placed at the
 * camera position divided by offset, at z 10. Layers whose name contains "Cave" update only while
 * ManagerUI.InCave is true, and all others only while it is false. If both cameras exist, "Main
 * CameraMountain" is used.
 */
using UnityEngine;

public class camarateste : MonoBehaviour
{
    public float AjusteX;
    public float AjusteY;
    public float X;
    public float y;
    public bool FollowCamera;
    public float offset;
    public float offsetY;
    public Vector3 offset2;
    public Vector3 NovaPosicao;

    public Vector3 PosicaoOriginal;
    public GameObject Cam;
    public bool InCave;
    // Start is called before the first frame update
    void Start()
    {
        if(GameObject.Find("Main Camera"))
        {
            Cam = GameObject.Find("Main Camera");
        }
        // This check runs second, so it takes precedence.
        if(GameObject.Find("Main CameraMountain"))
        {
            Cam = GameObject.Find("Main CameraMountain");
        }

        PosicaoOriginal = Cam.transform.position;

        X = Cam.transform.position.x * offset;
        y = Cam.transform.position.y * offset;
    }

    // Update is called once per frame
    void Update()
    {

        // With offset 0.5, a camera that has moved 10 units right of PosicaoOriginal puts the
        // layer 5 units right of it. An offset of 1 tracks the camera fully, and 0 keeps the layer
        // still.
        if(gameObject.name.Contains("Cave") && GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave)
        {
        
        if(FollowCamera)
        {
            // offset must be nonzero here. A camera at (10, 4) with offset 2 places the layer at
            // (5, 2, 10).
            NovaPosicao = new Vector3(Cam.transform.position.x/offset,Cam.transform.position.y /offset, 10);
            transform.position = NovaPosicao;
        }
        else
            transform.position = new Vector3(PosicaoOriginal.x + (Cam.transform.position.x - PosicaoOriginal.x) * offset, PosicaoOriginal.y +(Cam.transform.position.y - PosicaoOriginal.y) * offsetY, transform.position.z);
        }

        if(!gameObject.name.Contains("Cave") && !GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave)
        {

        if(FollowCamera)
        {
            NovaPosicao = new Vector3(Cam.transform.position.x/offset,Cam.transform.position.y /offset, 10);
            transform.position = NovaPosicao;
        }
        else
            transform.position = new Vector3(PosicaoOriginal.x + (Cam.transform.position.x - PosicaoOriginal.x) * offset, PosicaoOriginal.y +(Cam.transform.position.y - PosicaoOriginal.y) * offsetY, transform.position.z);
        }

    }
}
