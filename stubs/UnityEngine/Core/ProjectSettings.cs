// Stand-in for the project's settings: the layer names (LayerMask.NameToLayer) and the 2D layer collision matrix.
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>The layer's index, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName) { return ProjectSettings.LayerOf(layerName); }
    }

    static class ProjectSettings
    {
        static readonly string[] layers =
        {
            "Default", null, null, null, null, null, null, null,
            "Ground", "Player", "Enemy", "EnemyWall", "GroundChecker", null, "PassPlatform", "Arrow"
        };

        internal static int LayerOf(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(layers, layerName);
        }

        /// <summary>Whether colliders on the two layers meet: PassPlatform (14) lets the Player (9) through.</summary>
        internal static bool LayersCollide(int a, int b)
        {
            return !(a == 14 && b == 9 || a == 9 && b == 14);
        }
    }
}
