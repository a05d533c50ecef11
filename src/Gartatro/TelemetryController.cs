/*
 * Turns values into green lines drawn through a DrawUtils instance: a horizontal bar scaled to a
 * maximum, a direction vector, or a filled square.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Gartatro
{
    public class TelemetryController
    {
        // Length in pixels of a linear value at its maximum.
        private const float FullLength = 100f;

        private readonly DrawUtils drawUtils;

        public TelemetryController(DrawUtils drawUtils)
        {
            this.drawUtils = drawUtils;
        }

        public void TrackLinear(Vector2 position, float currentValue, float maxValue)
        {
            // The value is scaled to pixels against maxValue. For example, 5 of 10 gives a
            // 50-pixel bar.
            drawUtils.ShowDirection(Vector2.right, position, currentValue / maxValue * FullLength, Color.green);
        }

        public void TrackDirection(Vector2 position, Vector2 direction)
        {
            // The vector's own magnitude is used as the length.
            drawUtils.ShowDirection(direction, position, direction.magnitude, Color.green);
        }

        public void TrackPoint(Vector2 position, Vector2 value, float size)
        {
            // The square's corner is offset from position by value. It has size rows, each passed
            // size - 1 as its length.
            var corner = position + value;
            for (var row = 0; row < size; row++)
                drawUtils.ShowDirection(Vector2.right, corner + Vector2.up * row, size - 1, Color.green);
        }
    }
}
