/*
 * Triangle given by three uint vertex ids plus a normal vector.
 */
namespace ElmeBex.Geometry
{
    public class FH3DTriangle
    {
        public FH3DTriangle()
        {
            Normale = new FH3DVector(0.0, 0.0, 1.0);
        }

        /// <summary>
        /// Normale is not set here and stays null, whereas the parameterless constructor sets it to
        /// +Z.
        /// </summary>
        public FH3DTriangle(uint v1, uint v2, uint v3)
        {
            VertexId1 = v1;
            VertexId2 = v2;
            VertexId3 = v3;
        }

        public uint VertexId1 { get; set; }

        public uint VertexId2 { get; set; }

        public uint VertexId3 { get; set; }

        public FH3DVector Normale { get; set; }
    }
}
