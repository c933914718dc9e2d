// Plain stand-in for the Unity engine's Transform (hierarchy, world/local position, rotation and scale),
// written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        /// <summary>
        /// Internal here, so only this stub's assembly can read or set it; in Unity, localRotation
        /// is public.
        /// </summary>
        internal Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScl;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        /// <summary>The world-space direction of the local y axis.</summary>
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        /// <summary>
        /// Read-only here; in Unity the parent can also be assigned, which keeps the world position
        /// the way SetParent(parent) does.
        /// </summary>
        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>With worldPositionStays the world position, rotation and scale are kept.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentTransform)) return;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 p = parent == null ? Vector3.one : parent.lossyScale;
                localScl = new Vector3(Divide(worldScale.x, p.x), Divide(worldScale.y, p.y), Divide(worldScale.z, p.z));
            }
            Engine.HierarchyActiveChanged(go, wasActive);
        }

        /// <summary>Rotates by Euler angles (degrees) about the local axes.</summary>
        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        /// <summary>Rotates about a world axis through a world point, by angle degrees.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
    }
}
