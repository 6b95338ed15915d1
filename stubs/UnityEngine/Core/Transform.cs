// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, local and world placement.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent { get { return parentT; } set { SetParent(value, true); } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            localScale = p is null ? ws : Divide(ws, p.lossyScale);
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index outside 0 to childCount - 1 throws the List's ArgumentOutOfRangeException in
        /// this stub, where Unity throws a UnityException saying the transform child is out of
        /// bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or a descendant by path "a/b"; inactive ones included.</summary>
        public Transform Find(string path)
        {
            return FindPath(path.Split('/'), 0);
        }

        Transform FindPath(string[] parts, int i)
        {
            foreach (Transform c in children)
            {
                if (c.name != parts[i]) continue;
                Transform found = i == parts.Length - 1 ? c : c.FindPath(parts, i + 1);
                if (!(found is null)) return found;
            }
            return null;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = Quaternion.Normalized(value); } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 position
        {
            get { return parentT is null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT is null ? localRot : parentT.rotation * localRot; }
            set { localRot = Quaternion.Normalized(parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        /// <summary>The world scale (the product of the local scales up the hierarchy).</summary>
        public Vector3 lossyScale { get { return parentT is null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }

        /// <summary>The object's x axis in the world.</summary>
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }

        /// <summary>Moves along the object's own axes (Space.Self), not scaled.</summary>
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        /// <summary>Turns about the object's own axes by the given degrees.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(scale, p);
            return parentT is null ? v : parentT.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 v = parentT is null ? world : parentT.InverseTransformPoint(world);
            return Divide(Quaternion.Inverse(localRot) * (v - localPos), scale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        // Hands this transform's place in the hierarchy to n (AddComponent<RectTransform> replacing it).
        internal void MoveTo(Transform n)
        {
            n.parentT = parentT;
            if (!(parentT is null)) parentT.children[parentT.children.IndexOf(this)] = n;
            n.children.AddRange(children);
            foreach (Transform c in children) c.parentT = n;
            children.Clear();
            n.localPos = localPos;
            n.localRot = localRot;
            n.scale = scale;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>Kept as the local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
