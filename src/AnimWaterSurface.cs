using UnityEngine;

public class AnimWaterSurface : MonoBehaviour
{
    // Start is called before the first frame update

    public Texture[] WaterTopSprites;
    public int FPS;

    float Tempo;
    int Frame;
   
   

    void Start()
    {
        GetComponent<MeshRenderer>().material = Resources.Load("WaterSurfaceMAT") as Material;
    }

    // Update is called once per frame
    void Update()
    {
        Tempo += Time.deltaTime;

        // Frames advance only once Tempo exceeds 1/FPS. At FPS 10 that is every 0.1 s. With FPS 0
        // the threshold is infinite and the frame never changes.
        if(Tempo> 1f/FPS)
        {
            GetComponent<MeshRenderer>().material.SetTexture("_MainTex", WaterTopSprites[Frame]);
            Frame++;
            // Wraps back to the first texture after the last one.
            if(Frame>=WaterTopSprites.Length)
            {
                Frame = 0;
            }

            Tempo = 0;
        }
    }
}
