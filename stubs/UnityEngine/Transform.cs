// Stand-in for the Unity engine, not part of the game: Transform. Positions are kept in world space; a child doesn't follow its parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition
        {
            // This is the world position, not the offset from the parent as in Unity.
            get => position;
            set => position = value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }

        public Vector3 forward => rotation.Rotate(Vector3.forward, false);
        public Vector3 up => rotation.Rotate(Vector3.up, false);

        public Transform parent
        {
            get => m_Parent;
            set
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                m_Parent?.m_Children.Add(this);
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = rotation.Rotate(point - position, true);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void SetAsFirstSibling()
        {
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        public IEnumerator GetEnumerator() => m_Children.GetEnumerator();
    }
}
