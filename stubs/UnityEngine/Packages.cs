// Stand-in for the DebugGUI graphing package, the Gaia terrain asset's namespaces and the
// Unity namespaces that the scripts name only in a using.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Marks a field to be plotted, keeping the graph's settings.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DebugGUIGraph : Attribute
{
    public readonly Color color;
    public readonly float min, max;
    public readonly int group;
    public readonly bool autoScale;

    public DebugGUIGraph(float r = 1, float g = 1, float b = 1, float min = 0, float max = 1, int group = 0,
        bool autoScale = true)
    {
        (color, this.min, this.max, this.group, this.autoScale) = (new Color(r, g, b), min, max, group, autoScale);
    }
}

namespace Velvavia.Tech.Debugging
{
    /// <summary>Keeps each graph's settings and the values plotted under its key.</summary>
    public static class DebugGUI
    {
        public class GraphData
        {
            public string label;
            public float min, max;
            public int group;
            public Color color;
            public bool autoScale;
            public readonly List<float> values = new List<float>();
        }

        public static readonly Dictionary<string, GraphData> graphs = new Dictionary<string, GraphData>();

        public static void SetGraphProperties(object key, string label, float min, float max, int group, Color color,
            bool autoScale) =>
            graphs[key.ToString()] = new GraphData
            {
                label = label, min = min, max = max, group = group, color = color, autoScale = autoScale
            };

        public static void Graph(object key, float value)
        {
            if (graphs.TryGetValue(key.ToString(), out var graph))
                graph.values.Add(value);
        }

        public static void RemoveGraph(object key) => graphs.Remove(key.ToString());
    }
}

namespace Gaia
{
    internal static class Namespace
    {
    }
}

namespace UnityMeshSimplifierGaia
{
    [Serializable]
    public struct BlendShapeFrame
    {
    }
}

namespace UnityEngine.Rendering
{
    internal static class Namespace
    {
    }
}

namespace UnityEngine.Rendering.HighDefinition
{
    internal static class Namespace
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class Namespace
    {
    }
}
