// Stand-in for Unity's Transform: a world position is the parent's world position plus the parent's world
// scale times the local position; rotations are kept but not composed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>
        /// This is read-only and internal here. Unity's parent is public and can be set, which
        /// reparents as SetParent does.
        /// </summary>
        internal Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// This is internal here, though public in Unity, and it leaves rotation out of the
        /// product.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform is null)
                {
                    return localPosition;
                }
                Vector3 scale = parentTransform.lossyScale;
                return parentTransform.position + new Vector3(scale.x * localPosition.x, scale.y * localPosition.y, scale.z * localPosition.z);
            }
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parentTransform.lossyScale;
                Vector3 offset = value - parentTransform.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        // Keeps the world position, as Unity's does.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Detach();
            parentTransform = newParent;
            if (!(newParent is null))
            {
                newParent.children.Add(this);
            }
            position = worldPosition;
            if (gameObject.activeInHierarchy)
            {
                Engine.AwakeHierarchy(gameObject);
            }
        }

        internal void Detach()
        {
            if (!(parentTransform is null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }
    }
}
