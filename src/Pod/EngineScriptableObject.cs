/*
 * Holds engine tuning values as an asset: movement, flight and damping settings, each placed in a
 * named input group through ScriptableInput. The acceleration, speed, rotation, gravity,
 * flying-thrust and steadiness values default to zero, so an asset left at its defaults has them
 * all at zero. Only pullDownModifier, zBackDrag, tiltSpeed and thrustRange have nonzero defaults.
 */
using UnityEngine;

namespace Pod
{
  [CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/Engine", order = 1)]
  public class EngineScriptableObject : ScriptableObject
  {
    /// <summary>
    /// These strings are group keys for ScriptableInput; "Damping" matches the group name used in
    /// DamperScriptableObject.
    /// </summary>
    private const string GroupMovement = "Movement";
    private const string GroupAirProperties = "AirProperties";

    private const string GroupDamping = "Damping";

    [Header("Thruster")]

    [UI.ScriptableInput("Acceleration", GroupMovement)]
    public float speed = 0.0f;

    [UI.ScriptableInput("Max Speed", GroupMovement)]
    public float maxSpeed = 0.0f;

    [UI.ScriptableInput("Turn Speed", GroupMovement)]
    [Tooltip("Z rotation thrust")]
    public float turnSpeed = 0.0f;

    [UI.ScriptableInput("Turn Rotation Strength", GroupMovement)]
    [Tooltip("Z rotation strength")]
    public float turnRotationStrength = 0.0f;

    [UI.ScriptableInput("X Rotation Strength", GroupMovement)]
    public float xRotationSpeed = 0.0f;

    [UI.ScriptableInput("Max Z Rotation", GroupMovement)]
    public float maxRotation = 0.0f;

    [UI.ScriptableInput("Gravity Down Strength", GroupAirProperties)]
    [Tooltip("Affects the pod when its flying to bring him to floor.")]
    public float gravityDownModifier = 0f;

    [UI.ScriptableInput("Flying Thrust Modifier", GroupAirProperties)]
    [Tooltip("Affects the pod when its flying to bring him to floor.")]
    public float flyingThrustModifier = 0f;

    /// <summary>
    /// Listed in the Damping group rather than Movement, even though it sits on the engine asset.
    /// </summary>
    [UI.ScriptableInput("Still Steadiness", GroupDamping)]
    [Tooltip("Stabilization when not moving.")]
    public float steadiness = 0f;

    /// <summary>
    /// Defaults to 0.8, a scale below one on the upward thrust it adjusts.
    /// </summary>
    [UI.ScriptableInput("Pull Down Modifier", GroupAirProperties)]
    [Tooltip("Reduces thrust to not go up that much.")]
    public float pullDownModifier = 0.8f;

    [UI.ScriptableInput("Z Balancer", GroupMovement)]
    [Tooltip("Z modifier to pull the pod back to 0")]
    public float zBackDrag = 1f;

    [UI.ScriptableInput("X Tilt Speed", GroupMovement)]
    [Tooltip("Speed to tilt without turning")]
    public float tiltSpeed = 1.5f;


    /// <summary>
    /// The thrust range belongs to the air group, like the gravity and flying modifiers above.
    /// </summary>
    [Header("Flying Modifiers")]

    [UI.ScriptableInput("Thrust range", GroupAirProperties)]
    [Tooltip("Range to scale the thrust.")]
    public float thrustRange = 3.0f;
    
  }
}
