// Stand-in for UnityEngine.Cursor and CursorMode: the values set on the system cursor.
namespace UnityEngine
{
    public enum CursorMode { Auto, ForceSoftware }

    public class Cursor
    {
        public static bool visible = true;

        /// <summary>Stand-in only: the texture last given to SetCursor.</summary>
        public static Texture2D Texture;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Texture = texture;
        }
    }
}
