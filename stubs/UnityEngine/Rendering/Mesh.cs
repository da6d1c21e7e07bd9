// Stand-in for the engine's Mesh and MeshFilter: meshes are assets with no geometry here; a
// MeshFilter keeps which mesh it shows.
namespace UnityEngine
{
    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
