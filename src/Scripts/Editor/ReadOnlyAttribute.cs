/*
 * Empty PropertyAttribute marker that carries no data of its own.
 */
using UnityEngine;

namespace Scripts.Editor
{
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
