/*
 * Holds one mesh item, set once at construction in a private field.
 */
namespace ElmeBex.SceneGraph
{
    public class FHInteractiveMesh
    {
        public FHInteractiveMesh(FHMeshItem inMesh)
        {
            mMesh = inMesh;
        }

        private FHMeshItem mMesh;
    }
}
