// Stand-in for Unity's Transform: the parent/child hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            // Unity also changes localScale so that the world scale stays the same; here only
            // position and rotation are kept, so lossyScale changes with the new parent's scale.
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            Player.Refresh(gameObject);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range gives the list's ArgumentOutOfRangeException here, whereas
            // Unity throws a UnityException.
            return children[index];
        }

        /// <summary>
        /// Finds a descendant by a slash-separated path of names, inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
            {
                foreach (Transform t in child.Tree())
                {
                    yield return t;
                }
            }
        }

        internal string Path()
        {
            return parentValue == null ? gameObject.name : parentValue.Path() + "/" + gameObject.name;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentValue == null ? local : parentValue.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }
    }
}
