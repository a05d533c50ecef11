/*
 * Shared asset holding the latest player inputs, written by UserInput and read by other
 * components.
 */
using UnityEngine;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "input", menuName = "engine/input", order = 0)]
    public class InputData : ScriptableObject
    {
        public float powerInput;
        public float turnInput;
        public float tiltInput;
        public float rollInput;
        public bool overdrive;
    }
}
