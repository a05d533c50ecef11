/*
 * Moves this object and the rigidbody's centre of mass each physics step, using the offset from
 * MassShiftData.
 */
using UnityEngine;

namespace Gartatro
{
    public class MassShiftModule : MonoBehaviour
    {
        [SerializeField] private Rigidbody targetRigidbody;
        [SerializeField] private MassShiftData massShiftData;
        private Vector3 _centerPosition;

        private void Start()
        {
            // The starting local position is the base that each offset is added to.
            _centerPosition = transform.localPosition;
        }

        private void FixedUpdate()
        {
            // The velocity is converted to local space, so the offset follows the vehicle's own
            // axes.
            var currentVelocity = transform.InverseTransformDirection(targetRigidbody.velocity);
            massShiftData.CalculateMassShift(currentVelocity);
            transform.localPosition = _centerPosition + massShiftData.CenterOfMass;
            targetRigidbody.centerOfMass = _centerPosition + massShiftData.CenterOfMass;
        }
    }
}
