// Stand-in for UnityEngine.Cursor and CursorMode: the cursor's visibility; a cursor image is not drawn.
namespace UnityEngine
{
    public enum CursorMode { Auto, ForceSoftware }

    public class Cursor
    {
        public static bool visible = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }
}
