using System;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Pod
{
    /// <summary>
    /// Drives the pod each physics step from an IPodInput on the same object, using values from the
    /// engine asset.
    /// </summary>
    public class Thruster : MonoBehaviour
    {
        public EngineScriptableObject engine;

        public float distanceToFloor;
        public Transform thrustPoint;
        public Transform massCenter;
        public Transform distanceCheckOrigin;

        // Minimum allowed z angle. Since the z angle is from 0-360 we'll just invert the maximum angle and add 360.
        private float MinZRotation => 360 - engine.maxRotation;

        // Maximum allowed z angle. Can't be less than it.
        private float MaxZRotation => engine.maxRotation;

        private new Rigidbody rigidbody;

        private IPodInput input;

        // Start is called before the first frame update
        private void Start()
        {
            input = GetComponent<IPodInput>();
            rigidbody = GetComponent<Rigidbody>();
            // The mass centre is set from a child transform so torque and thrust positions act
            // around it.
            rigidbody.centerOfMass = massCenter.localPosition;
        }

        public void SetupRacer(RacerConfiguration racerConfiguration)
        {
            engine = racerConfiguration.thruster;
        }

        // Update is called once per frame
        private void FixedUpdate()
        {
            // Self-righting torque is added before thrust so it applies every step regardless of
            // input.
            TurnBack();

            var thrust = CalculateThrust();
            var sideDrift = CalculateSideDrift();

            // Draw Lines as debug.
            ShowDebugLines(thrust, sideDrift);

            // Apply turn forces to thrust.
            thrust += sideDrift;

            // Restrict thrust force when object is flying above ground.
            thrust = FlyingRestriction(thrust);

            // Uses distanceToFloor written by FlyingRestriction just above, so this call must stay
            // after it.
            ApplyGravityDownModifier();

            var restrictTurnInput = RestrictTurnAngle();

            ApplySpeed(thrust);

            ApplyRotation(restrictTurnInput);

            ApplySlowDrag();

            // Clamping last caps the velocity after this step's forces are queued.
            RestrictMaxSpeed();
        }

        private void ShowDebugLines(Vector3 thrust, Vector3 sideDrift)
        {
            var thrustPosition = thrustPoint.position;

            // Thrust forwards.
            Debug.DrawLine(thrustPosition, thrustPosition + thrust, Color.magenta, Time.deltaTime);
            // Turning direction
            Debug.DrawLine(thrustPosition, thrustPosition + sideDrift, Color.blue, Time.deltaTime);
        }

        // Calculates the forward thrust.
        private Vector3 CalculateThrust()
        {
            // Overdrive multiplies thrust by 1.5.
            var thrust = transform.forward * (input.PowerInput * engine.speed * (input.Overdrive ? 1.5f : 1f));
            thrust.y *= engine.pullDownModifier;

            return thrust;
        }

        // Calculates the side drift
        private Vector3 CalculateSideDrift()
        {
            var sideDrift = transform.right * input.TurnInput;
            // Side drift is kept horizontal so turning never lifts or pushes the pod down.
            sideDrift.y = 0;
            return sideDrift * engine.turnSpeed;
        }

        // Apply newly calculated thrust.
        private void ApplySpeed(Vector3 thrust)
        {
            rigidbody.AddForceAtPosition(thrust, thrustPoint.position);
        }

        // Apply rotation to the model, not the collider.
        private void ApplyRotation(float restrictTurnInput)
        {
            var xRotation = input.RotationXInput * engine.xRotationSpeed;
            var turnRotation = -restrictTurnInput * engine.turnRotationStrength;
            rigidbody.AddRelativeTorque(xRotation, 0, turnRotation);
        }

        // Restrict overall velocity to a maximum speed.
        private void RestrictMaxSpeed()
        {
            rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, engine.maxSpeed);
        }

        // Restrict the turn angle of the model to the defined limit.
        private float RestrictTurnAngle()
        {
            // Get current euler angles, so e.g. -25 and 215 for z
            var localRotation = transform.localRotation.eulerAngles;

            // Turning further out is blocked past the limit on either side, e.g. with maxRotation
            // 30 positive input for z from 180 to 330 and negative input for z from 30 to 180.
            if (localRotation.z > 180 && localRotation.z < MinZRotation &&
                (input.TurnInput > 0 || input.RotationZInput > 0)
                ||
                localRotation.z < 180 && localRotation.z > MaxZRotation &&
                (input.TurnInput < 0 || input.RotationZInput < 0))
                return 0;

            // Turn input and tilt input add up; only the tilt part is scaled by tiltSpeed.
            return input.TurnInput + input.RotationZInput * engine.tiltSpeed;
        }

        // Calculates a new force forward based on how far off the ground the object is. This will simulate the object "floating" rather than
        // being able to steer in the air.
        private Vector3 FlyingRestriction(Vector3 thrust)
        {
            var trans = transform;

            var localRotation = NormalizedLocalRotation(trans);

            var direction = -trans.up;

            // Tilts the ground probe by half the roll so it stays closer to vertical when the pod
            // leans.
            direction = Quaternion.AngleAxis(-localRotation.z / 2, trans.forward) * direction;

            var position = distanceCheckOrigin.position;

            var hitPoint = position + direction * engine.thrustRange;
            Debug.DrawLine(position, hitPoint, Color.gray, Time.deltaTime);

            var mask = LayerMask.GetMask("Environment");


            if (Physics.Linecast(position, hitPoint, out var hit, mask))
            {
                // Gives a 0 to 1 ratio of the hit distance to thrustRange; thrust moves from full
                // at 0 toward flyingThrustModifier at 1.
                distanceToFloor = hit.distance / engine.thrustRange;
                thrust *= Mathf.Lerp(1, engine.flyingThrustModifier, distanceToFloor);
            }
            else
            {
                // No ground within range counts as fully airborne, so the most down force and the
                // flying modifier apply.
                distanceToFloor = 1f;
                thrust *= engine.flyingThrustModifier;
            }

            return thrust;
        }

        // Applies additional downward thrust based on how far away the object is from the ground.
        private void ApplyGravityDownModifier()
        {
            // Down force grows with height, e.g. gravityDownModifier 20 at distanceToFloor 0.5
            // gives 10.
            var downForce = Vector3.down * (engine.gravityDownModifier * distanceToFloor);
            rigidbody.AddForceAtPosition(downForce, massCenter.position);
        }

        // Since euler angles are stored between 0 and 360 we have to invert that into a -180 to +180 range to get the slope.
        private static Vector3 NormalizedLocalRotation(Transform curTransform)
        {
            var localRotation = curTransform.localRotation.eulerAngles;
            if (localRotation.z > 180)
                localRotation.z -= 360;
            
            return localRotation;
        }

        // Adds a torque to automatically turn the pod back to a resting rotation.
        private void TurnBack()
        {
            var eulerZ = transform.localRotation.eulerAngles.z;

            // Above 180 this gives a negative value, e.g. 350 becomes -10, so the torque sign
            // flips for leftward roll.
            if (eulerZ > 180)
                eulerZ -= 360;

            rigidbody.AddRelativeTorque(0, 0, -eulerZ * engine.zBackDrag);
        }

        // Slows down on little input.
        private void ApplySlowDrag()
        {
            if (Math.Abs(input.TurnInput) < .01f && Math.Abs(input.PowerInput) < .01f)
                if (rigidbody.velocity.magnitude < 1f)
                {
                    rigidbody.AddForce(-rigidbody.velocity * engine.steadiness);
                    rigidbody.AddTorque(-rigidbody.angularVelocity * engine.steadiness);
                }
        }
    }
}
