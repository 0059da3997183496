// Stand-in for Unity's Transform and RectTransform: the parent/child tree, position and scale (no rotation), anchored position and size.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new();
        [SerializeField, HideInInspector] internal Vector3 local;
        [SerializeField, HideInInspector] Vector3 m_LocalScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        /// <summary>World position: the parent's position plus the local position scaled by the parent's world scale.</summary>
        public Vector3 position
        {
            get => parentT == null ? local : parentT.position + Mul(parentT.lossyScale, local);
            set => local = parentT == null ? value : Div(value - parentT.position, parentT.lossyScale);
        }

        internal Vector3 lossyScale => parentT == null ? m_LocalScale : Mul(parentT.lossyScale, m_LocalScale);

        /// <summary>With worldPositionStays the world position and scale are kept (local ones change); the moved tree
        /// gets Awake/OnEnable/OnDisable if its active-in-hierarchy state changes.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                m_LocalScale = parent == null ? worldScale : Div(worldScale, parent.lossyScale);
            }
            gameObject.Cascade();
        }

        public void SetAsFirstSibling()
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(0, this);
        }

        /// <summary>The child with this name; "a/b" goes down a path.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null) return null;
            return t;
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    /// <summary>Anchors and pivot sit at the parent's centre, so the anchored position is the local position.</summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField, HideInInspector] Vector2 m_SizeDelta = new(100, 100);

        public Vector3 anchoredPosition3D { get => local; set => local = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
    }
}
