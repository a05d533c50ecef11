// Stand-in for Unity's physics: Rigidbody integration, box colliders, Linecast and trigger enters.
// Plain on purpose: no collision response, and the inertia of a body is its mass on every axis.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        private Vector3 velocityChange, angularVelocityChange;

        public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);

        private Vector3 Change(Vector3 value, ForceMode mode) => mode switch
        {
            ForceMode.Force => value / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => value * Time.fixedDeltaTime,
            ForceMode.Impulse => value / mass,
            _ => value
        };

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocityChange += Change(force, mode);

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            AddForce(transform.rotation * force, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) =>
            angularVelocityChange += Change(torque, mode);

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) =>
            AddTorque(transform.rotation * torque, mode);

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) =>
            AddRelativeTorque(new Vector3(x, y, z), mode);

        internal void Integrate(float dt)
        {
            // Velocities never decay here; Unity's Rigidbody also has drag and angularDrag, the
            // latter 0.05 by default, which slows spinning bodies every step.
            velocity += velocityChange + (useGravity ? Physics.gravity * dt : Vector3.zero);
            angularVelocity += angularVelocityChange;
            velocityChange = angularVelocityChange = Vector3.zero;
            // The body turns around its centre of mass.
            var pivot = worldCenterOfMass;
            var turn = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity);
            transform.rotation = turn * transform.rotation;
            transform.position = pivot + turn * (transform.position - pivot) + velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal (Vector3 min, Vector3 max) Bounds()
        {
            var extent = Vector3.zero;
            foreach (var axis in new[] { Vector3.right * size.x, Vector3.up * size.y, Vector3.forward * size.z })
            {
                var world = transform.rotation * axis / 2;
                extent += new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z));
            }
            return (WorldCenter - extent, WorldCenter + extent);
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public struct LayerMask
    {
        // The layers of the project's settings: Unity's built-in ones and the game's Environment.
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Environment" };

        public int value;

        public static int GetMask(params string[] layerNames) =>
            layerNames.Aggregate(0, (mask, layer) => mask | 1 << NameToLayer(layer));

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void ClearContacts() => contacts.Clear();

        /// <summary>The nearest box on the masked layers that the segment enters, seen from start.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            // Only BoxColliders are tested and the hit carries just a distance, while Unity's
            // Linecast tests every collider type and also fills point, normal and collider.
            hitInfo = default;
            var length = (end - start).magnitude;
            var found = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => (layerMask >> b.gameObject.layer & 1) == 1))
            {
                var inverse = Quaternion.Inverse(box.transform.rotation);
                var origin = inverse * (start - box.WorldCenter);
                var direction = inverse * (end - start);
                float near = 0, far = 1;
                for (var axis = 0; axis < 3 && near <= far; axis++)
                {
                    var o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    var d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
                    var half = (axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) / 2;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (Math.Abs(o) > half)
                            near = 2;
                        continue;
                    }
                    var (t1, t2) = ((-half - o) / d, (half - o) / d);
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A segment that starts inside a box does not hit it.
                if (near > far || near <= 0 || (found && near * length >= hitInfo.distance))
                    continue;
                found = true;
                hitInfo = new RaycastHit { distance = near * length };
            }
            return found;
        }

        internal static void Simulate(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.Integrate(dt);

            var now = new HashSet<(Collider, Collider)>();
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            // Boxes are compared as world-aligned bounds around their rotated extents, and only
            // OnTriggerEnter is sent; Unity tests the actual shapes and also sends OnTriggerStay
            // and OnTriggerExit.
            foreach (var body in boxes.Where(b => b.GetComponent<Rigidbody>() != null))
            foreach (var trigger in boxes.Where(b => b.isTrigger && b != body))
            {
                var (a, b) = (body.Bounds(), trigger.Bounds());
                if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y ||
                    a.min.z > b.max.z || b.min.z > a.max.z)
                    continue;
                now.Add((body, trigger));
                if (contacts.Contains((body, trigger)))
                    continue;
                body.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
                trigger.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
            }
            contacts = now;
        }
    }
}
