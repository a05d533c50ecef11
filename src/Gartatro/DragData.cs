/*
 * An engine/drag asset type that declares no fields of its own.
 */
using UnityEngine;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "drag", menuName = "engine/drag", order = 0)]
    public class DragData : ScriptableObject
    {
    }
}
