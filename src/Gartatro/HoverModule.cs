/*
 * Applies a per-physics-step force from a HoverData asset to a rigidbody. Each FixedUpdate asks
 * HoverData to compute its hover from this object's transform, then reads its Force and adds it at
 * a chosen point. The force is applied as a velocity change, so the body's mass does not scale it.
 * Enabling registers two debug graphs, and disabling removes them.
 */
using Velvavia.Tech.Debugging;
using UnityEngine;

namespace Gartatro
{
    /// <summary>
    /// Sticks the rig to the ground
    /// </summary>
    public class HoverModule : MonoBehaviour
    {
        [SerializeField] private Rigidbody targetBody;
        [SerializeField] private HoverData hoverData;
        [SerializeField] private Transform forcePosition;

        private void OnEnable()
        {
            if (forcePosition == null)
            {
                // With no point assigned, force acts at this object's own position.
                forcePosition = transform;
            }
            DebugGUI.SetGraphProperties("Dot", "Angle", 0f, 0f, 2, Color.red, true);
            DebugGUI.SetGraphProperties("Climb", "Climb Power", 0f, 0f, 3, Color.blue, true);
        }

    private void OnDisable()
        {
            DebugGUI.RemoveGraph("Dot");
            DebugGUI.RemoveGraph("Climb");
        }

        private void FixedUpdate()
        {
            hoverData.CalculateHover(transform);
            var force = hoverData.Force;
            // The force is applied off-center, so it can also turn the body.
            targetBody.AddForceAtPosition(force, forcePosition.position, ForceMode.VelocityChange);
        }
    }
}
