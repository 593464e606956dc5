using System;
using UnityEngine;

namespace LevelUtils
{
    /// <summary>
    /// Reports when its object's rotation has changed, checked once per frame.
    /// </summary>
    public class RotationSpecifier : MonoBehaviour
    {
        public event Action<RotationSpecifier> OnRotated;

        private Quaternion lastRotation;

        private void Awake()
        {
            lastRotation = transform.rotation;
        }

        private void LateUpdate()
        {
            if (transform.rotation == lastRotation)
                return;

            lastRotation = transform.rotation;
            OnRotated?.Invoke(this);
        }
    }
}
