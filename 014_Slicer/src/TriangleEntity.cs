/*
 * Turns a list of floating-point triangles into an indexed mesh with integer coordinates, merging
 * vertices closer than a fixed distance and dropping faces that collapse or repeat. SetTriangles
 * fills the Vertices and Faces lists together: each face stores indices into Vertices, and each
 * vertex records in usedByFacesList the indices of the faces that use it, which the duplicate-face
 * check reads. The bounding box is stored in the same scaled integer units as the vertices.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace Slicer
{
    public class TriangleEntity : ITriangleEntity
    {
        private readonly string _name;
        private IntPoint _boxMin;
        private IntPoint _boxMax;
        private const int MINIMUM_TWO_VERTICES_DISTANCE = 30;//A file with only vertices 3 units appart have not been identified  by the other method as same otherwise let's say parts that should have been removed won't be.

        /// <summary>
        /// May hold fewer than three entries per triangle, because merged points share one index;
        /// each face's vertexIndex values point into this list.
        /// </summary>
        private List<OptimizedPoint3> _vertices;
        private List<OptimizedFace> _faces;
        public string Name => _name;
        public IntPoint BoxMin { get => _boxMin; private set => _boxMin = value; }

        public IntPoint BoxMax{ get => _boxMax; private set => _boxMax = value; }

        public List<OptimizedPoint3> Vertices { get => _vertices; private set => _vertices = value; }
        public List<OptimizedFace> Faces { get => _faces; private set => _faces = value; }

        public TriangleEntity(string name)
        {
            _name = name;
            Vertices = new List<OptimizedPoint3>();
            Faces = new List<OptimizedFace>();
        }

        public void SetTriangles(List<Triangle> triangles, Aura.Models.Entities.Point3D boxMin,
            Aura.Models.Entities.Point3D boxMax)
        {
            // Coordinates are multiplied by 1000 and truncated toward zero, so 1.2345 becomes
            // 1234; vertices use the same scaling, so they compare directly with the box.
            BoxMin = new IntPoint((int) (boxMin.X * 1000), (int) (boxMin.Y * 1000), (int) (boxMin.Z * 1000));
            BoxMax = new IntPoint((int) (boxMax.X * 1000), (int) (boxMax.Y * 1000), (int) (boxMax.Z * 1000));

            // Maps a grid-cell key to the indices of vertices already added in that cell; only
            // vertices that share a key are compared for merging, so a lookup never scans the
            // whole list.
            var hashVertices = new Dictionary<int, List<int>>();
            // Each triangle adds at most three vertices and one face, so neither list grows during
            // the loop.
            Vertices.Capacity = triangles.Count * 3;
            Faces.Capacity = triangles.Count;
            foreach (Triangle tri in triangles)
            {
                var face = new OptimizedFace();

                for (int i = 0; i < 3; i++)
                {
                    int vx = (int) (tri.Vertices[i].X * 1000);
                    int vy = (int) (tri.Vertices[i].Y * 1000);
                    int vz = (int) (tri.Vertices[i].Z * 1000);
                    // Each coordinate is rounded to a 30-unit cell by (v + 15) / 30, and the three
                    // cell numbers are XORed after shifting Y by 10 bits and Z by 20; for example,
                    // X values 1234 and 1240 both give cell 41, and being 6 units apart they
                    // merge.
                    IntPoint point = new IntPoint(vx, vy, vz);
                    
                    //Find a point that is close enough to be merged with another point
                    var vertexHashCode = (int)((point.X + MINIMUM_TWO_VERTICES_DISTANCE / 2) / MINIMUM_TWO_VERTICES_DISTANCE ^ ((point.Y + MINIMUM_TWO_VERTICES_DISTANCE / 2) / MINIMUM_TWO_VERTICES_DISTANCE << 10) ^ ((point.Z + MINIMUM_TWO_VERTICES_DISTANCE / 2) / MINIMUM_TWO_VERTICES_DISTANCE << 20));
                    int indexToUse = 0;
                    bool generateNewIndex = true;
                    if (hashVertices.ContainsKey(vertexHashCode))
                    {
                        // Takes the first earlier vertex in the cell that lies within the
                        // distance; later candidates are not checked.
                        for (var index = 0; index < hashVertices[vertexHashCode].Count; index++)
                        {
                            if (IntPointHelper.Length(Vertices[hashVertices[vertexHashCode][index]].position - point) < MINIMUM_TWO_VERTICES_DISTANCE)
                            {
                                indexToUse = hashVertices[vertexHashCode][index];
                                generateNewIndex = false;
                                break;
                            }
                        }
                    }
                    
                    // No close vertex was found, so the point becomes a new vertex; its index is
                    // the current count, recorded in its cell before it is appended so that index
                    // matches its position.
                    if(generateNewIndex)
                    {
                        if(!hashVertices.ContainsKey(vertexHashCode))
                            hashVertices.Add(vertexHashCode, new List<int>());
                        hashVertices[vertexHashCode].Add(Vertices.Count);
                        indexToUse = Vertices.Count;
                        Vertices.Add(new OptimizedPoint3(point));
                    }

                    face.vertexIndex[i] = indexToUse;
                }

                // If merging left fewer than three distinct corners, the face is degenerate and is
                // skipped; its vertices stay in the list.
                if (face.vertexIndex[0] != face.vertexIndex[1] && face.vertexIndex[0] != face.vertexIndex[2] && face.vertexIndex[1] != face.vertexIndex[2])
                {
                    //Discard faces that already exists...
                    var foundExistingFace = false;
                    // A face already exists when some face index appears in the face lists of all
                    // three corners, meaning an earlier face uses the same three vertices in any
                    // order.
                    foreach (var faceIndex1 in Vertices[face.vertexIndex[0]].usedByFacesList)
                    {
                        foreach (var faceIndex2 in Vertices[face.vertexIndex[1]].usedByFacesList)
                        {
                            foreach (var faceIndex3 in Vertices[face.vertexIndex[2]].usedByFacesList)
                            {
                                if (faceIndex1 == faceIndex2 && faceIndex1 == faceIndex3)
                                {
                                    foundExistingFace = true;
                                }
                            }
                        }
                    }

                    if (!foundExistingFace)
                    {
                        // Faces.Count is read before Faces.Add, so it is the index the new face
                        // will get.
                        Vertices[face.vertexIndex[0]].usedByFacesList.Add(Faces.Count);
                        Vertices[face.vertexIndex[1]].usedByFacesList.Add(Faces.Count);
                        Vertices[face.vertexIndex[2]].usedByFacesList.Add(Faces.Count);
                        Faces.Add(face);
                    }
                }
            }
        }
    }
}
