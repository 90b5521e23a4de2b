/*
 * Holds the four WPF colors, Amibient, Diffuse, Emissive and Specular, for lighting a mesh
 * surface.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace MiviNor.Client.MeshGeometry
{
    public class MaterialProperties
    {
        public Color Amibient { get; set; }
        public Color Diffuse { get; set; }
        public Color Emissive { get; set; }
        public Color Specular { get; set; }
    }
}
