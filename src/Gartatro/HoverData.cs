using Velvavia.Tech.Debugging;
using UnityEngine;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "hover", menuName = "engine/hover", order = 0)]
    public class HoverData : ScriptableObject
    {
        public float hoverHeight;
        public float power;

        public Vector3 Force { get; private set; }

        /// <summary>
        /// Climb is 1 at contact, 0 at hoverHeight and negative above it; with no ground within twice
        /// hoverHeight it is -1, so the rig is pulled down.
        /// </summary>
        public void CalculateHover(Transform transform)
        {
            var start = transform.position;
            var dest = start + Vector3.down * (hoverHeight * 2);

            var climb = -1f;
            if (Physics.Linecast(start, dest, out RaycastHit hit, LayerMask.GetMask("Environment")))
                climb = (hoverHeight - hit.distance) / hoverHeight;

            // Leaning weakens the push; upside down it turns against the ground.
            var dot = Vector3.Dot(transform.up, Vector3.up);
            DebugGUI.Graph("Dot", dot);
            DebugGUI.Graph("Climb", climb);

            Force = transform.up * (climb * power * dot * Time.fixedDeltaTime);
        }
    }
}
