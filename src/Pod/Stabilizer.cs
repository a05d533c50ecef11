/*
 * Each physics step pushes the Rigidbody toward target rotation values with a
 * proportional-plus-integral term per axis, and applies the sum as a torque in local space. The
 * error is the target minus the raw x, y or z component of the rotation quaternion, not an Euler
 * angle.
 */
using UnityEngine;

namespace Pod
{
    public class Stabilizer : MonoBehaviour
    {
        private Rigidbody rigidbody;
        public float integralPowerX = 0.08f;

        public float powerX = 80f;

        public float targetX;
        public float integralPowerZ = 0.08f;

        public float powerZ = 80f;

        public float targetZ;
        public float integralPowerY = 0.08f;

        public float powerY = 80f;
        public float targetY;
        /// <summary>
        /// Running integral sums, carried over between fixed steps.
        /// </summary>
        private float currentDiffRotZ;
        private float currentDiffRotX;
        private float currentDiffRotY;

        [DebugGUIGraph(1f, 1f, 0.5f, 0f, 1f, 0, true)]
        private float appliedRotationX;
        [DebugGUIGraph(0.5f, 1f, 1f, 0f, 1f, 0, true)]
        private float appliedRotationZ;
        [DebugGUIGraph(0.5f, 0.5f, 1f, 0f, 1f, 0, true)]
        private float appliedRotationY;

        // Start is called before the first frame update
        void Start()
        {
            // The Rigidbody must be on the same object, or FixedUpdate throws on the torque call.
            rigidbody = gameObject.GetComponent<Rigidbody>();
        }

        // Update is called once per frame
        void Update()
        {
        }

        void FixedUpdate()
        {
            Quaternion currentRotation = gameObject.transform.rotation;
            // Example with targetZ 0, a z component of 0.1, powerZ 80 and integralPowerZ 0.08: the
            // sum becomes -0.008, the proportional part -8, and the applied value -8.008.
            float diffRotZ = targetZ - currentRotation.z;
            currentDiffRotZ += diffRotZ * integralPowerZ;
            float zRot = diffRotZ * powerZ;
            appliedRotationZ = currentDiffRotZ + zRot;

            float diffRotX = targetX - currentRotation.x;
            currentDiffRotX += diffRotX * integralPowerX;
            float xRot = diffRotX * powerX;
            appliedRotationX = currentDiffRotX + xRot;

            float diffRotY = targetY - currentRotation.y;
            currentDiffRotY += diffRotY * integralPowerY;
            float yRot = diffRotY * powerY;
            appliedRotationY = currentDiffRotY + yRot;

            rigidbody.AddRelativeTorque(appliedRotationX, appliedRotationY, appliedRotationZ);
        }
    }
}
