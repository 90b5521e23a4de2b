/*
 * Pairs a triangulation coefficient with a camera; the constructor stores the coefficient and
 * creates a CameraModel in its default pose.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class ToolAssemblyVisualization : IToolAssemblyVisualization
    {
        public double TriangulationCoefficient
        { get; set; }

        public ICameraModel Camera
        { get; set; }

        public ToolAssemblyVisualization(double triangulationCoefficient)
        {
            this.Camera = new CameraModel();
            this.TriangulationCoefficient = triangulationCoefficient;
        }
    }
}
