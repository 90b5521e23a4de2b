/*
 * Holds a set of polylines, each an ordered list of points; the copy constructor builds new lists
 * for the outer collection and every polyline.
 */
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace MiviNor.Client.MeshGeometry
{
    public class Wireframe
    {
        public IList<List<Vector3>> Polylines { get; }

        public Wireframe()
        {
            Polylines = new List<List<Vector3>>();
        }

        public Wireframe(Wireframe other)
        {
            Polylines = other.Polylines.Select(p => p.Select(v => new Vector3(v.X, v.Y, v.Z)).ToList()).ToList();
        }
    }
}
