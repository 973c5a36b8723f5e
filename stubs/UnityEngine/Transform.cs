// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy, lookups by path and the
// local/world position, rotation and scale with real math. Not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(m_LocalRotation) * (q - m_LocalPosition);
            return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        /// <summary>Moves the transform under a new parent, keeping its place in the world or its local values.</summary>
        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_Parent) return;
            for (Transform t = newParent; t != null; t = t.m_Parent)
                if (t == this) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            EngineHost.ChangeHierarchy(gameObject, () =>
            {
                if (m_Parent != null) m_Parent.children.Remove(this);
                m_Parent = newParent;
                if (newParent != null)
                {
                    newParent.children.Add(this);
                    if (newParent.gameObject.inScene && !gameObject.inScene) EngineHost.Register(gameObject);
                }
            });
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        /// <summary>Takes the transform out of its parent without any bookkeeping; the destroy path uses it.</summary>
        internal void Detach()
        {
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = null;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }

        public Transform GetChild(int index)
        {
            // On a lenient object, an index past the end makes placeholder children named Child0,
            // Child1 and so on until that index exists, while Unity throws for any index out of
            // range, as the list does here on other objects.
            while (index >= children.Count && index >= 0 && gameObject.IsLenient)
                EngineHost.NewChild(this, "Child" + children.Count);
            return children[index];
        }

        /// <summary>Finds a child by name or by a path "a/b/c" below this transform.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.gameObject.name == part) { next = c; break; }
                if (next == null)
                {
                    // A numbered child past MaxNumbered is not made: code that probes Name1, Name2... until one is
                    // missing (the tab bars) ends on a placeholder as on a prefab. A "(Clone)" is never art: only
                    // Instantiate names an object so.
                    if (!t.gameObject.IsLenient || Numbered(part) > MaxNumbered || part.EndsWith("(Clone)")) return null;
                    // Unity's Find returns null for a missing child, while here a lenient object
                    // gets a new child of that name and the walk goes on down the path.
                    next = EngineHost.NewChild(t, part);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        /// <summary>The most numbered children of a kind (Name1..Name20) a placeholder makes on lookup.</summary>
        internal const int MaxNumbered = 20;

        static int Numbered(string name)
        {
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1])) i--;
            int n;
            return i > 0 && i < name.Length && int.TryParse(name.Substring(i), out n) ? n : 0;
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(dir, worldUp);
        }

        public IEnumerator GetEnumerator() { return new ChildEnumerator(this); }

        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform outer;
            int index = -1;
            public ChildEnumerator(Transform outer) { this.outer = outer; }
            public object Current { get { return outer.children[index]; } }
            public bool MoveNext() { return ++index < outer.children.Count; }
            public void Reset() { index = -1; }
        }
    }
}
