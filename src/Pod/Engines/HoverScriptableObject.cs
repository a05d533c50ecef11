/*
 * Asset holding hover settings, creatable from the ScriptableObjects/Hover asset menu; both fields
 * carry ScriptableInput labels in the shared AirProperties group.
 */
using UI;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Pod.Engines
{
    [CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/Hover", order = 1)]
    public class HoverScriptableObject : ScriptableObject
    {
        private const string GroupAirProperties = "AirProperties";

        [Header("Hover")]
        [ScriptableInput("Hover Height", GroupAirProperties)]
        public float hoverHeight;

        [ScriptableInput("Hover Strength", GroupAirProperties)]
        public float power;
    }
}
