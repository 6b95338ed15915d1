using UnityEngine;

public class InputDummy : MonoBehaviour
{
    public Texture2D cursor;
    // Start is called before the first frame update
    void Start()
    {
        if(cursor)
        Cursor.SetCursor(cursor, new Vector2(4f,4f), CursorMode.Auto);
    }

    // Update is called once per frame
    void Update()
    {
        // The result is discarded; only the read itself happens.
        Input.GetAxis("fakeMouse");
    }
}
