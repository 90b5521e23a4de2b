/*
 * Holds the viewer settings for a tool assembly: a triangulation coefficient and a camera that can
 * switch between orthographic and perspective projection. Each switch replaces Camera with a new
 * camera of the other kind built from the current one, so the pose is carried over.
 */
using MiviNor.Interface;
using MiviNor.Interface.ModelViewer;
using ICameraModel = MiviNor.Interface.ModelViewer.ICameraModel;

namespace MiviNor.Data.ModelViewer
{
    public class ToolAssemblyVisualization : IToolAssemblyVisualization
    {
        public double TriangulationCoefficient { get; set; }

        private bool _usePerspectiveCamera;
        public bool UsePerspectiveCamera
        {
            get
            {
                return _usePerspectiveCamera;
            }
            // Does nothing when the value is unchanged, so assigning the same flag again does not
            // rebuild the camera or reset its zoom. Assigning Camera directly does not update this
            // flag, so the two can disagree.
            set
            {
                if (value == _usePerspectiveCamera)
                {
                    return;
                }
                if (value)
                {
                    Camera = new PerspectiveCameraModel(Camera);
                }
                else
                {
                    Camera = new OrthographicCameraModel(Camera);
                }
                _usePerspectiveCamera = value;
            }
        }

        /// <summary>
        /// The default is orthographic to match the false default of _usePerspectiveCamera. The
        /// constructor's assignment of false therefore returns early and keeps this instance.
        /// </summary>
        public ICameraModel Camera { get; set; } = new OrthographicCameraModel();

        public ToolAssemblyVisualization(double triangulationCoefficient)
        {
            UsePerspectiveCamera = false;
            TriangulationCoefficient = triangulationCoefficient;
        }
    }
}
