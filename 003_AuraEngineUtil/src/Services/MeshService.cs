/*
 * Reads 3D meshes from files, streams or base64-encoded gzip text through g3's format readers,
 * then mirrors, rotates, scales, translates or centers them in place. String input is decoded and
 * decompressed into memory and handed to the stream loader, and LoadMeshesAsync runs the path
 * loader in parallel. Every loader returns the meshes as IDeformableMesh and throws when the
 * reader reports anything but Ok. The transform and centering methods change the meshes they are
 * given and return nothing.
 */
using Aura.Models.Entities;
using Aura.Models.Enums;
using g3;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace Aura.Engine.Util.Services
{
    /// <summary>
    /// Service for loading, converting and transforming 3D meshes
    /// </summary>
    public class MeshService : IMeshService
    {
        public MeshService() { }

        /// <summary>
        /// Fails early with FileNotFoundException before the reader runs. One file may yield
        /// several meshes; the builder collects them all, and they are returned together with the
        /// path unchanged.
        /// </summary>
        public (string modelPath, List<IDeformableMesh> meshes) LoadMesh(string modelPath)
        {
            if (File.Exists(modelPath) == false)
                throw new FileNotFoundException("The following 3D model file was not found: " + modelPath);

            DMesh3Builder myMesh = new DMesh3Builder();
            var fileReadResult = StandardMeshReader.ReadFile(modelPath, new ReadOptions(), myMesh);

            if (fileReadResult.code != IOCode.Ok)
                throw new Exception($"Error loading mesh '{modelPath}' from file. ({fileReadResult.code}: {fileReadResult.message})");

            return (modelPath, myMesh.Meshes.Select(a => (IDeformableMesh)a).ToList());
        }

        public static (string modelPath, List<IDeformableMesh> meshes) LoadMesh(Stream modelStream, ModelType modelType)
        {
            DMesh3Builder myMesh = new DMesh3Builder();
            // The enum's name is passed as the format string the reader uses to choose a parser,
            // so it must name a format the reader knows. The path in the result is empty because
            // no file is involved.
            var fileReadResult = StandardMeshReader.ReadFile(modelStream, modelType.ToString(), new ReadOptions(), myMesh);

            if (fileReadResult.code != IOCode.Ok)
                throw new Exception($"Error loading mesh of type '{modelType}' from file. ({fileReadResult.code}: {fileReadResult.message})");

            return ("", myMesh.Meshes.Select(a=>(IDeformableMesh)a).ToList());
        }

        public static List<IDeformableMesh> ConvertStringToMesh(string model, ModelType modelType = ModelType.Other)
        {
            List<IDeformableMesh> modelMeshes = null;
            using (var memStr = new MemoryStream())
            {
                // Convert.FromBase64String throws FormatException on text that is not valid
                // base64.
                using (var memStream = new MemoryStream(Convert.FromBase64String(model)))
                using (GZipStream decompressionStream = new GZipStream(memStream, CompressionMode.Decompress, true))
                {
                    decompressionStream.CopyTo(memStr);
                    // CopyTo leaves the position at the end of the buffer, so the stream is
                    // rewound here; without this, the reader would start at the end and find no
                    // data.
                    memStr.Seek(0, SeekOrigin.Begin);
                    decompressionStream.Flush();
                    decompressionStream.Close();

                    modelMeshes = LoadMesh(memStr, modelType).meshes;
                }
            }

            return modelMeshes;
        }

        /// <summary>
        /// Transforms given meshes based on the given mirror, rotation, scale and translation properties
        /// </summary>
        /// <param name="meshes"></param>
        /// <param name="mt"></param>
        public static void TransformMeshes(IEnumerable<IDeformableMesh> meshes, ModelTransformation mt)
        {
            // Each mesh gets mirroring, rotation, scaling and then translation, and each null
            // property skips its step. The first three act about the origin, and translation comes
            // last, so its offset is not itself rotated or scaled.
            foreach (var mesh in meshes)
            {
                if (mt.Mirror != null)
                {
                    // Vertex IDs can have gaps, so the loop runs up to MaxVertexID and skips IDs
                    // that IsVertex rejects.
                    int nv = mesh.MaxVertexID;
                    for (int i = 0; i < nv; ++i)
                    {
                        if (mesh.IsVertex(i) == false)
                            continue;

                        Vector3d v = mesh.GetVertex(i);
                        if (mt.Mirror.X == true)
                        {
                            v.x = -v.x;
                        }

                        if (mt.Mirror.Y == true)
                        {
                            v.y = -v.y;
                        }

                        if (mt.Mirror.Z == true)
                        {
                            v.z = -v.z;
                        }
                        mesh.SetVertex(i, v);
                        // Normals are negated on the same axes as the positions, so they stay
                        // consistent with the mirrored geometry.
                        if (mesh.HasVertexNormals == true)
                        {
                            Vector3f normal = mesh.GetVertexNormal(i);
                            if (mt.Mirror.X == true) normal.x = -normal.x;
                            if (mt.Mirror.Y == true) normal.y = -normal.y;
                            if (mt.Mirror.Z == true) normal.z = -normal.z;
                            mesh.SetVertexNormal(i, normal);
                        }
                    }

                    // Mirroring across one plane (or three) turns every triangle's winding inside
                    // out, so the orientation is reversed to keep normals pointing outward; two
                    // mirrored planes make a rotation and keep it. Only DMesh3 supports this
                    // here; any other mesh type throws after its vertices have already been
                    // changed.
                    bool windingFlips = ((mt.Mirror.X ? 1 : 0) + (mt.Mirror.Y ? 1 : 0) + (mt.Mirror.Z ? 1 : 0)) % 2 == 1;
                    if (windingFlips && mesh is DMesh3)
                    {
                        (mesh as DMesh3).ReverseOrientation(false);
                    }
                    else if (windingFlips)
                        throw new System.Exception("Move model to left and bae exception");
                }


                if (mt.Rotation != null)
                {
                    // AngleRadians is converted to degrees for g3's axis-angle Quaterniond
                    // constructor; for example, π/2 becomes 90.
                    var transformationAngle = mt.Rotation.AngleRadians * 180 / Math.PI;
                    var axisVector = new Vector3d(mt.Rotation.AxisVector.X, mt.Rotation.AxisVector.Y, mt.Rotation.AxisVector.Z);
                    MeshTransforms.Rotate(mesh, Vector3d.Zero, new Quaterniond(axisVector, transformationAngle));
                }

                if (mt.Scale != null)
                {
                    // Scaling is about the origin, not the mesh centre. With a scale of (3,3,3), a
                    // vertex at (2,1,0) ends up at (6,3,0).
                    MeshTransforms.Scale(mesh,
                    new Vector3d(mt.Scale.X, mt.Scale.Y, mt.Scale.Z),
                    new Vector3d(0, 0, 0));
                }

                if (mt.Translation != null)
                {
                    MeshTransforms.Translate(mesh, new Vector3d(mt.Translation.X, mt.Translation.Y, mt.Translation.Z));
                }
            }
        }

        public async Task<List<(string path, List<IDeformableMesh> meshes)>> LoadMeshesAsync(List<string> modelPaths)
        {
            var tasks = new List<Task<(string path, List<IDeformableMesh> meshes)>>();
            foreach (var model in modelPaths)
            {
                // Each path is loaded on a thread-pool task. Task.WhenAll keeps the results in
                // input order; if any load throws, awaiting rethrows and no results are returned.
                var result = Task.Run(() => { return LoadMesh(model); });
                tasks.Add(result);
            }
            var items = await Task.WhenAll(tasks);
            return items.ToList();
        }

        /// <summary>
        /// Moves the given mesh to the center of the build plate (on the X and Y axis) 
        /// so that it is ready for printing AND for previewing.
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="buildPlateWidth"></param>
        /// <param name="buildPlateDepth"></param>
        public void CenterMesh(IDeformableMesh mesh, double buildPlateWidth, double buildPlateDepth)
        {
            // A null mesh is ignored, with no exception.
            if (mesh == null)
                return;

            var bounds = MeshMeasurements.Bounds(mesh, null);
            var meshCenter = (bounds.Max + bounds.Min) / 2;
            var buildPlateCenter = new Vector3d(buildPlateWidth / 2, buildPlateDepth / 2, 0);
            // Z comes from the bottom of the bounds rather than its middle, so the shift puts the
            // lowest point on z = 0 while X and Y centres line up. Example: bounds
            // (0,0,5)–(10,20,15) on a 200 by 100 plate give a mesh centre of (5,10,5) and a plate
            // centre of (100,50,0), so the mesh moves by (95,40,-5).
            meshCenter.z = bounds.Min.z;

            MeshTransforms.Translate(mesh, buildPlateCenter - meshCenter);
        }
    }
}
