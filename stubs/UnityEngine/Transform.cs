// Stand-in for Unity's Transform and RectTransform: the parent/child tree, local and world
// position, rotation and scale, Rotate, Translate and child lookup. Unity's axes: y up,
// left-handed, yaw 90 faces +x.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;
        // The Euler angles last set, read back as set while the rotation has not changed otherwise.
        Vector3 mLocalEuler;
        bool mEulerKnown = true;
        Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        internal Transform() { }

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (!(t.mParent is null)) t = t.mParent; return t; } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, mParent)) return;
            GameObject go = gameObject;
            bool before = go.InScene && go.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 euler = eulerAngles;
            bool known = mEulerKnown;
            mParent?.mChildren.Remove(this);
            mParent = p;
            p?.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                if (known) eulerAngles = euler; else rotation = rot;
            }
            bool after = go.InScene && go.activeInHierarchy;
            if (before != after) Runtime.ActiveChanged(go, after);
        }

        internal void CopyLocal(Transform src)
        {
            mLocalPosition = src.mLocalPosition;
            mLocalRotation = src.mLocalRotation;
            mLocalScale = src.mLocalScale;
            mLocalEuler = src.mLocalEuler;
            mEulerKnown = src.mEulerKnown;
        }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

        public Vector3 position
        {
            get { return mParent is null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; mEulerKnown = false; }
        }

        public Quaternion rotation
        {
            get { return mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return mEulerKnown ? Quaternion.Normalize360(mLocalEuler) : mLocalRotation.eulerAngles; }
            set { mLocalEuler = value; mEulerKnown = true; mLocalRotation = Quaternion.Euler(value); }
        }

        bool ParentUnrotated { get { return mParent is null || Quaternion.Dot(mParent.rotation, Quaternion.identity) > 0.9999999f; } }

        public Vector3 eulerAngles
        {
            get { return ParentUnrotated ? localEulerAngles : rotation.eulerAngles; }
            set { if (ParentUnrotated) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

        public Vector3 lossyScale { get { return mParent is null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = mLocalRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetSiblingIndex(int index)
        {
            if (mParent is null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(Mathf.Clamp(index, 0, mParent.mChildren.Count), this);
        }

        /// <summary>Finds a child by name, or by a path such as "a/b"; inactive children count.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.mChildren)
                    if (child.name == part && !child.mDestroyed) { next = child; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
    }

    /// <summary>
    /// Adds nothing to Transform here, whereas Unity's RectTransform also carries anchors, pivot
    /// and size.
    /// </summary>
    public class RectTransform : Transform { }
}
