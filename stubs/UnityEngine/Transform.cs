// Stand-in for the Unity engine: Transform, an object's place in the hierarchy and the world.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position in the hierarchy: the world position is the parent's world position plus
    /// localPosition (no rotation or scale in positions).
    /// </summary>
    public class Transform : Component
    {
        private Transform _Parent;
        private readonly List<Transform> _Children = new List<Transform>();

        public Vector3 localPosition;

        /// <summary>
        /// Turning only, in degrees; it does not move positions.
        /// </summary>
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return _Parent == null ? localPosition : _Parent.position + localPosition; }
            set { localPosition = _Parent == null ? value : value - _Parent.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as SetParent does.
        /// </summary>
        public Transform parent
        {
            get { return _Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _Parent == null ? this : _Parent.root; }
        }

        public int childCount
        {
            get { return _Children.Count; }
        }

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            if (_Parent != null) _Parent._Children.Remove(this);
            _Parent = parent;
            if (parent != null) parent._Children.Add(this);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return _Children[index];
        }

        /// <summary>
        /// Finds a descendant by a path of child names joined by '/'.
        /// </summary>
        public Transform FindChild(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current._Children.Find(child => child.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform Find(string path)
        {
            return FindChild(path);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Vector3 angles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
            eulerAngles = new Vector3((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360);
        }
    }
}
