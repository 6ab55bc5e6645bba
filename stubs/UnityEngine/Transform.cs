// Stand-in for Unity's Transform: a 2D hierarchy with position, scale and a rotation about z, as far as the game's scripts use it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                float a = worldAngle;
                SetParent(value);
                position = p;
                angle += a - worldAngle;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal float worldAngle { get { return (parent == null ? 0 : parent.worldAngle) + angle; } }

        internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Quaternion.Euler(0, 0, parent.worldAngle) * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                Vector3 v = parent == null ? value : Quaternion.Euler(0, 0, -parent.worldAngle) * (value - parent.position);
                Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Vector3 up
        {
            get { return Quaternion.Euler(0, 0, worldAngle) * Vector3.up; }
            set { angle += (float)(System.Math.Atan2(-value.x, value.y) * 180 / System.Math.PI) - worldAngle; }
        }

        public Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public void Translate(Vector3 translation)
        {
            position += Quaternion.Euler(0, 0, worldAngle) * translation;
        }

        /// <summary>
        /// This stub uses only eulers.z, unlike Unity, which also rotates about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            angle += eulers.z;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
