/*
 * Declares asynchronous loading of mesh files, which returns each path with its meshes, and
 * centering a mesh on a build plate of given width and depth.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using g3;

namespace Aura.Engine.Util.Services
{
    public interface IMeshService
    {
        Task<List<(string path, List<IDeformableMesh> meshes)>> LoadMeshesAsync(List<string> modelPaths);
        void CenterMesh(IDeformableMesh mesh, double buildPlateWidth, double buildPlateDepth);
    }
}
