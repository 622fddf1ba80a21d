// Stand-in of Unity 4's Transform: the hierarchy (parent, ordered children, Find/FindChild by
// name or path, sibling order, foreach over children) and position/rotation/scale kept as local
// values with plain world-space math (parent position + parent rotation * scaled local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale, and derives world values by
    /// walking up the parents: position is the parent's TransformPoint of the local position, and
    /// scale is the componentwise product of the scales up the chain. Unity instead uses full
    /// matrices, which can shear when a non-uniform scale sits above a rotated child. So world
    /// positions and lossyScale match Unity only while every scale along the chain is uniform or no
    /// transform under a non-uniform scale is rotated.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        // The euler angles last set, so reading back what was set gives the same numbers.
        internal bool m_hasEulerHint;
        internal Vector3 m_eulerHint;

        internal Transform() { }

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform newParent, bool keepWorld)
        {
            if (ReferenceEquals(newParent, m_parent)) return;
            for (Transform p = newParent; p != null; p = p.m_parent)
            {
                if (ReferenceEquals(p, this))
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children.");
                    return;
                }
            }
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            if (keepWorld)
            {
                position = worldPos;
                rotation = worldRot;
                m_localScale = newParent == null ? worldScale : Vector3.InverseScale(worldScale, newParent.lossyScale);
            }
            Engine.SyncTree(m_gameObject);
        }

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        /// <summary>Direct child by name, or a path "a/b"; inactive children are found too.</summary>
        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.m_gameObject.m_name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>Unity 4's older name of Find.</summary>
        public Transform FindChild(string name) => Find(name);

        public IEnumerator GetEnumerator() => new ChildEnumerator(this);

        // Walks children by index, as Unity does, so a loop over a changing list does not throw.
        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform m_outer;
            int m_index = -1;
            public ChildEnumerator(Transform outer) { m_outer = outer; }
            public object Current => m_outer.m_children[m_index];
            public bool MoveNext() => ++m_index < m_outer.m_children.Count;
            public void Reset() { m_index = -1; }
        }

        public int GetSiblingIndex() => m_parent == null ? 0 : m_parent.m_children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 localPosition
        {
            get => m_localPosition;
            set => m_localPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_localRotation;
            set { m_localRotation = value; m_hasEulerHint = false; }
        }

        public Vector3 localScale
        {
            get => m_localScale;
            set => m_localScale = value;
        }

        public Vector3 localEulerAngles
        {
            get => m_hasEulerHint ? m_eulerHint : m_localRotation.ToEuler();
            set
            {
                m_localRotation = Quaternion.Euler(value);
                m_eulerHint = value;
                m_hasEulerHint = true;
            }
        }

        internal Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : Quaternion.Mul(m_parent.rotation, m_localRotation);
            set => localRotation = m_parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_parent.rotation), value);
        }

        public Vector3 eulerAngles
        {
            get => m_parent == null ? localEulerAngles : rotation.ToEuler();
            set
            {
                if (m_parent == null) localEulerAngles = value;
                else rotation = Quaternion.Euler(value);
            }
        }

        public Vector3 forward
        {
            get => Quaternion.Rotate(rotation, Vector3.forward);
            set => rotation = Quaternion.LookRotation(value, Vector3.up);
        }

        public Vector3 right => Quaternion.Rotate(rotation, Vector3.right);

        public Vector3 up => Quaternion.Rotate(rotation, Vector3.up);

        public Vector3 TransformPoint(Vector3 position) =>
            this.position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, position));

        public Vector3 InverseTransformPoint(Vector3 position) =>
            Vector3.InverseScale(Quaternion.Rotate(Quaternion.Inverse(rotation), position - this.position), lossyScale);

        public Vector3 TransformDirection(Vector3 direction) => Quaternion.Rotate(rotation, direction);

        public void Translate(Vector3 translation) => position = position + TransformDirection(translation);

        public void Rotate(Vector3 eulerAngles) =>
            localRotation = Quaternion.Normalize(Quaternion.Mul(m_localRotation, Quaternion.Euler(eulerAngles)));

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (Vector3.SqrMagnitude(dir) < 1E-10f) return;
            rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void LookAt(Transform target)
        {
            if (target != null) LookAt(target.position);
        }
    }

    /// <summary>The exception Unity throws for e.g. a child index out of bounds.</summary>
    internal sealed class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
