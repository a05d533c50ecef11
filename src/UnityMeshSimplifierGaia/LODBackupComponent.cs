using UnityEngine;
using System.Runtime.CompilerServices;

namespace UnityMeshSimplifierGaia
{
    /// <summary>
    /// A BlendShape structure that stores BlendShape data.
    /// </summary>
    [System.Serializable]
    public struct BlendShape
    {
        /// <summary>
        /// The name of the BlendShape.
        /// </summary>
        public string ShapeName;

        /// <summary>
        /// The frames/layers of the blend shape.
        /// 
        /// BlendShapes can be made up from multiple frames/layers.
        /// These frames/layers make up the BlendShape.
        /// </summary>
        public BlendShapeFrame[] Frames;
        
        /// <summary>
        /// Creates a new BlendShape instance.
        /// </summary>
        /// <param name="shapeName">The BlendShape name.</param>
        /// <param name="frames">The BlendShape frame array.</param>
        public BlendShape(string shapeName, BlendShapeFrame[] frames)
        {
            // Frames is stored as given and may be null.
            ShapeName = shapeName;
            Frames = frames;
        }
    }

    /// <summary>
    /// An empty path hides this from the Add Component menu, so it is added only from code.
    /// </summary>
    [AddComponentMenu("")]
    internal class LODBackupComponent : MonoBehaviour
    {
        /// <summary>
        /// Serialized so the private array is saved with the object.
        /// </summary>
        [SerializeField]
        private Renderer[] originalRenderers = null;
        public Renderer[] OriginalRenderers
        {
            get { return originalRenderers; }
            // Stores the array reference itself, so later changes to that array show here.
            set { originalRenderers = value; }
        }
    }
}
