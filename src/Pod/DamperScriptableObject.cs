/*
 * Holds damping tuning values as an asset, shown under the "Damping" group by the ScriptableInput
 * attribute. RacerConfiguration keeps one asset for the pod and one for the thruster. Damper reads
 * floorDampingFactor from it each physics step.
 */
using UnityEngine;

namespace Pod
{
  [CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/Damper", order = 1)]
  public class DamperScriptableObject : ScriptableObject
  {
    private const string GroupDamping = "Damping";

    [Header("Damper")]

    [UI.ScriptableInput("General Drag", GroupDamping)]
    [Tooltip("General direction damping factor.")]
    public float drag = 1f;

    [UI.ScriptableInput("Velocity Drag", GroupDamping)]
    [Tooltip("Drag factor in every direction.")]
    public Vector3 sideDragFactor = Vector3.zero;

    [UI.ScriptableInput("Angular Drag", GroupDamping)]
    [Tooltip("Angular Drag factor in every rotation.")]
    public Vector3 angularDragFactor = Vector3.zero;

    /// <summary>
    /// The default of one leaves Damper's (1 - distanceToFloor) term unscaled on every axis.
    /// </summary>
    [UI.ScriptableInput("Floor Velocity Drag", GroupDamping)]
    [Tooltip("Increases damping in any direction when near to floor.")]
    public Vector3 floorDampingFactor = Vector3.one;

  }
}
