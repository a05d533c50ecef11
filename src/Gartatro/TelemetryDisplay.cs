/*
 * Draws two debug textures every frame, a top view and a side view, each showing the thrust vector
 * from Telemetry. OnEnable builds one DrawUtils and texture per view and assigns each texture to
 * its RawImage. Each frame every view is cleared, its thrust direction is drawn from the texture
 * centre, and DrawUtils.Update is called. OnDisable destroys the textures.
 */
using Gaia;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

namespace Gartatro
{
    public class TelemetryDisplay : MonoBehaviour
    {
        private const int Size = 256;
        
        /// <summary>
        /// This class tracks and prints a debug image showing things like direction and speed of the vehicle
        /// </summary>
        [Header("Track General")]
        [SerializeField] private RawImage topTelemetry;
        [SerializeField] private RawImage sideTelemetry;
        [SerializeField] private Telemetry telemetry;
        
        [Header("Track Drag")]
        [SerializeField] private DragData dragData;
        [SerializeField] private Transform massCenter;
        
        private Texture2D _topDebug, _sideDebug;
        private DrawUtils _topDrawUtils, _sideDrawUtils;
        /// <summary>
        /// Integer division places the centre at pixel (128, 128) of the 256-pixel textures.
        /// </summary>
        private readonly Vector2 _center = new Vector2(Size/2, Size/2);

        private void OnEnable()
        {
            // Textures are created here and handed to the RawImages, so each enable builds new
            // ones; OnDisable destroys them.
            _topDrawUtils = new DrawUtils(out _topDebug, Size, Size);
            topTelemetry.texture = _topDebug;
            
            _sideDrawUtils = new DrawUtils(out _sideDebug, Size, Size);
            sideTelemetry.texture = _sideDebug;
        }

        private void OnDisable()
        {
            // Destroying the textures here pairs with OnEnable creating new ones, so repeated
            // enable and disable cycles do not leave old textures behind.
            Destroy(_topDebug);
            Destroy(_sideDebug);
        }

        /// <summary>
        /// The side view is drawn before the top view, and each uses its own texture and DrawUtils.
        /// </summary>
        private void Update()
        {
            ShowSideView();
            ShowTopDown();
        }

        private void ShowSideView()
        {
            _sideDrawUtils.Clear();
            // The side texture gets the z/y plane and the top texture gets the x/z plane, both
            // drawn with a length argument of 85.
            _sideDrawUtils.ShowDirection(telemetry.thrustYZ, _center, 85, Color.green);
            _sideDrawUtils.Update();
        }
        
        private void ShowTopDown()
        {
            _topDrawUtils.Clear();
            _topDrawUtils.ShowDirection(telemetry.thrustXZ, _center, 85, Color.green);
            _topDrawUtils.Update();
        }
    }
}
