using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Gartatro
{
    /// <summary>
    /// Entry points for telemetry sources. Each call takes a 2D position on the display.
    /// </summary>
    public class TelemetryController
    {
        public void TrackLinear(Vector2 position, float currentValue, float maxValue)
        {
            
        }

        public void TrackDirection(Vector2 position, Vector2 direction)
        {
            
        }

        public void TrackPoint(Vector2 position, Vector2 value, float size)
        {
            
        }
    }
}
