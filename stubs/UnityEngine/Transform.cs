// Stand-in for the Unity engine: Transform (hierarchy, child lookup by path, sibling order,
// position/scale without rotation: world position = parent's position + parent's world scale * local).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentInternal;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentInternal; } }
        public int childCount { get { return children.Count; } }

        Vector3 WorldScale { get { return ReferenceEquals(parentInternal, null) ? localScale : Vector3.Scale(parentInternal.WorldScale, localScale); } }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentInternal, null)) return localPosition;
                return parentInternal.position + Vector3.Scale(parentInternal.WorldScale, localPosition);
            }
            set
            {
                if (ReferenceEquals(parentInternal, null)) { localPosition = value; return; }
                localPosition = Divide(value - parentInternal.position, parentInternal.WorldScale);
            }
        }

        static Vector3 Divide(Vector3 a, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
        }

        /// <summary>Moves by the given amount (no rotation here, so self and world space agree).</summary>
        public void Translate(Vector3 translation) { position = position + translation; }

        public Transform GetChild(int index)
        {
            // Unity throws UnityException with this message; this stub throws
            // ArgumentOutOfRangeException, so code that catches UnityException will not see it.
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return children[index];
        }

        /// <summary>Child by name or "a/b/c" path; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException(nameof(n));
            return FindPath(this, n.Split('/'), 0);
        }

        static Transform FindPath(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            if (parts[i].Length == 0) return FindPath(t, parts, i + 1);
            foreach (Transform c in t.children)
            {
                if (c.gameObject.name != parts[i]) continue;
                Transform r = FindPath(c, parts, i + 1);
                if (!ReferenceEquals(r, null)) return r;
            }
            return null;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentInternal)) return;
            for (Transform a = p; !ReferenceEquals(a, null); a = a.parentInternal)
                if (ReferenceEquals(a, this)) { Debug.LogError("SetParent: a transform can't be its own ancestor"); return; }
            Vector3 wp = position, ws = WorldScale;
            GameObject g = gameObject;
            if (!ReferenceEquals(parentInternal, null)) parentInternal.children.Remove(this);
            else Host.roots.Remove(g);
            parentInternal = p;
            if (!ReferenceEquals(p, null))
            {
                p.children.Add(this);
                if (p.gameObject.isAsset != g.isAsset) SetAsset(this, p.gameObject.isAsset);
            }
            else if (!g.isAsset) Host.roots.Add(g);
            if (worldPositionStays)
            {
                position = wp;
                localScale = ReferenceEquals(p, null) ? ws : Divide(ws, p.WorldScale);
            }
            Host.Refresh(g);
        }

        static void SetAsset(Transform t, bool asset)
        {
            t.gameObject.isAsset = asset;
            foreach (Transform c in t.children) SetAsset(c, asset);
        }

        public int GetSiblingIndex()
        {
            if (ReferenceEquals(parentInternal, null)) return Math.Max(0, Host.roots.IndexOf(gameObject));
            return parentInternal.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (ReferenceEquals(parentInternal, null))
            {
                if (Host.roots.Remove(gameObject)) Host.roots.Insert(Math.Clamp(index, 0, Host.roots.Count), gameObject);
                return;
            }
            List<Transform> list = parentInternal.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>Children in order (live, by index, as Unity enumerates them).</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }
}
