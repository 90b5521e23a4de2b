/*
 * Holds the 3D viewing settings for an assembly: camera, triangulation coefficient and projection
 * mode.
 */
using MiviNor.Interface.ModelViewer;

namespace MiviNor.Interface
{
    public interface IToolAssemblyVisualization
    {
        ModelViewer.ICameraModel Camera { get; set; }
        double TriangulationCoefficient { get; set; }
        bool UsePerspectiveCamera { get; set; }
    }
}
