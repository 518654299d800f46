// Stand-in for Unity's engine: Transform and RectTransform, in 2D with no rotation. A child's
// world position follows its parent, offset by the parent's scale, so a flipped parent mirrors it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 local;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Stored only: position and lossyScale ignore it, unlike Unity, where a parent's rotation
        /// turns its children's positions.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Multiply(parentTransform.lossyScale, scale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + Multiply(parentTransform.lossyScale, local); }
            set
            {
                if (parentTransform == null) { local = value; return; }
                Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
                local = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
            }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            UnityPlayer.Refresh(gameObject);
        }

        public void Translate(Vector3 translation) { position += translation; }

        static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Divide(float d, float s) { return s == 0f ? d : d / s; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        /// <summary>
        /// Just the local position here; anchors and pivot play no part, unlike Unity.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }
}
