// Stand-in for Unity's Transform and RectTransform: a hierarchy with position, rotation about z and
// scale, carried from each parent to its children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal float angle;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            float worldAngle = WorldAngle;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                angle = worldAngle - (newParent != null ? newParent.WorldAngle : 0f);
            }
            if (was != gameObject.activeInHierarchy) Host.Propagate(gameObject, !was);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a descendant by a path of names such as "Panel/Button", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                t = t?.children.Find(c => c.name == part);
            return t;
        }

        float WorldAngle => angle + (parentTransform != null ? parentTransform.WorldAngle : 0f);

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform != null ? parentTransform.lossyScale : Vector3.one;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get => parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition;
            set => localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value;
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(0f, 0f, angle);
            set => angle = value.zAngle;
        }

        public Vector3 localEulerAngles
        {
            get => new Vector3(0f, 0f, Mathf.Repeat(angle, 360f));
            set => angle = value.z;
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0f, 0f, Mathf.Repeat(WorldAngle, 360f));
            set => angle = value.z - (parentTransform != null ? parentTransform.WorldAngle : 0f);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + RotateZ(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), angle);
            return parentTransform != null ? parentTransform.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = RotateZ((parentTransform != null ? parentTransform.InverseTransformPoint(point) : point) - localPosition, -angle);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        static Vector3 RotateZ(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
