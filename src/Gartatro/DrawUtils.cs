using UnityEngine;

namespace Gartatro
{
    /// <summary>
    /// Draws onto a texture it creates; the pixels show after Update.
    /// </summary>
    public class DrawUtils
    {
        private readonly Texture2D _texture;

        public DrawUtils(out Texture2D texture, int width, int height)
        {
            texture = new Texture2D(width, height);
            _texture = texture;
        }

        public void Clear()
        {
            for (var x = 0; x < _texture.width; x++)
            for (var y = 0; y < _texture.height; y++)
                _texture.SetPixel(x, y, Color.clear);
        }

        /// <summary>
        /// A line of length pixels from center along direction; pixels off the texture are skipped.
        /// </summary>
        public void ShowDirection(Vector2 direction, Vector2 center, float length, Color color)
        {
            var step = direction.normalized;
            if (step == Vector2.zero)
                return;

            for (var i = 0; i <= length; i++)
            {
                var point = center + step * i;
                var x = Mathf.FloorToInt(point.x);
                var y = Mathf.FloorToInt(point.y);
                if (x >= 0 && y >= 0 && x < _texture.width && y < _texture.height)
                    _texture.SetPixel(x, y, color);
            }
        }

        public void Update()
        {
            _texture.Apply();
        }
    }
}
