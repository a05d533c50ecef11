using UnityEngine;

namespace Gartatro
{
    /// <summary>
    /// Pushes the rig forward from the input and reports the thrust to the telemetry
    /// </summary>
    public class ThrusterModule : MonoBehaviour
    {
        [SerializeField] private Rigidbody targetBody;
        [SerializeField] private ThrusterData thrusterData;
        [SerializeField] private InputData inputData;
        [SerializeField] private Telemetry telemetry;
        [SerializeField] private float range = 2f;

        private void FixedUpdate()
        {
            // floorDistance runs from 0 at the floor to 1 at range; no floor within range is in air.
            var start = transform.position;
            var inAir = !Physics.Linecast(start, start + Vector3.down * range, out RaycastHit hit,
                LayerMask.GetMask("Environment"));
            var floorDistance = inAir ? 1f : hit.distance / range;

            thrusterData.CalculateThrust(inputData.powerInput, inputData.overdrive, inAir, floorDistance);
            var thrust = transform.forward * thrusterData.Thrust;
            targetBody.AddForce(thrust);
            targetBody.velocity = Vector3.ClampMagnitude(targetBody.velocity, thrusterData.maxSpeed);

            telemetry.SetThrust(transform.InverseTransformDirection(thrust));
            telemetry.UpdateEfficiency(thrusterData.Efficiency);
            telemetry.UpdateFloorDistance(floorDistance);
            telemetry.inAir = inAir;
        }
    }
}
