/*
 * Keeps a triangle's vertices in a list with capacity three. The parameterless constructor starts
 * the list empty, and the other adds the three given points.
 */
using System.Collections.Generic;

namespace Aura.Models.Entities {
	public class Triangle {
		private List<Point3D> _vertices;
		public List<Point3D> Vertices { get => _vertices; set => _vertices = value; }

		public Triangle() {
			Vertices = new List<Point3D>(3);
		}

		public Triangle(Point3D v1, Point3D v2, Point3D v3) {
			Vertices = new List<Point3D>(3) { v1, v2, v3 };
		}
	}
}
