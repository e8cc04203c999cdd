// Stand-in for Unity's Transform, written for this project: a hierarchy whose world position,
// rotation and scale come from the parents; setting parent keeps the world position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.normalized; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? m_LocalPosition : parentValue.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? m_LocalRotation : parentValue.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentValue == null ? value.normalized : Quaternion.Inverse(parentValue.rotation) * value.normalized; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Multiplies the scales axis by axis and ignores the parents' rotations, unlike Unity,
        /// whose lossy scale is skewed under a rotated parent.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return parentValue == null ? m_LocalScale : Vector3.Scale(parentValue.lossyScale, m_LocalScale); }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
            m_LocalScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
            if (newParent != null && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        internal void SetParentRaw(Transform newParent)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }
    }
}
