/*
 * Indexed triangle mesh: vertices are kept as FH3DVector in one list and triangles in another,
 * both created empty and replaceable only within the assembly.
 */
using System.Collections.Generic;

namespace ElmeBex.Geometry
{
    public class FH3DMesh
    {
        public FH3DMesh()
        {
            Vertexs = new List<FH3DVector>();
            Triangles = new List<FH3DTriangle>();
        }

        public List<FH3DVector> Vertexs { get; internal set; }

        public List<FH3DTriangle> Triangles { get; internal set; }
    }
}
