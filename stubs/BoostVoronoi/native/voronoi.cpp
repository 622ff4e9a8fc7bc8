// Native part of the BoostVoronoi stand-in (see ../BoostVoronoi.cs): builds the segment Voronoi
// diagram with Boost.Polygon (Debian's libboost-dev, header-only) and hands back its vertices,
// edges and cells as flat arrays, indices in the diagram's own order (-1 for none).
#include <boost/polygon/segment_data.hpp>
#include <boost/polygon/voronoi.hpp>

#include <cstdint>
#include <vector>

#define BV_API extern "C" __attribute__((visibility("default")))

using boost::polygon::voronoi_diagram;
typedef boost::polygon::point_data<int> Point;
typedef boost::polygon::segment_data<int> Segment;

// segments: x1, y1, x2, y2 per segment. Returns the diagram, to be read and then freed.
BV_API void* voronoi_construct(const int64_t* segments, int count, int* vertexCount, int* edgeCount, int* cellCount)
{
    std::vector<Segment> input;
    for (int i = 0; i < count; i++) {
        const int64_t* s = segments + 4 * i;
        input.push_back(Segment(Point((int)s[0], (int)s[1]), Point((int)s[2], (int)s[3])));
    }
    voronoi_diagram<double>* diagram = new voronoi_diagram<double>();
    boost::polygon::construct_voronoi(input.begin(), input.end(), diagram);
    *vertexCount = (int)diagram->num_vertices();
    *edgeCount = (int)diagram->num_edges();
    *cellCount = (int)diagram->num_cells();
    return diagram;
}

// vertices: x, y per vertex.
// edges: start vertex, end vertex, primary, linear, finite, twin, cell, next edge in its cell.
// cells: source segment index, source (0 segment, 1 its start point, 2 its end point), an edge.
BV_API void voronoi_read(void* handle, double* vertices, int64_t* edges, int64_t* cells)
{
    const voronoi_diagram<double>& diagram = *static_cast<voronoi_diagram<double>*>(handle);
    const voronoi_diagram<double>::vertex_type* v0 = diagram.vertices().data();
    const voronoi_diagram<double>::edge_type* e0 = diagram.edges().data();
    const voronoi_diagram<double>::cell_type* c0 = diagram.cells().data();

    for (const auto& vertex : diagram.vertices()) {
        *vertices++ = vertex.x();
        *vertices++ = vertex.y();
    }
    for (const auto& edge : diagram.edges()) {
        *edges++ = edge.vertex0() ? edge.vertex0() - v0 : -1;
        *edges++ = edge.vertex1() ? edge.vertex1() - v0 : -1;
        *edges++ = edge.is_primary();
        *edges++ = edge.is_linear();
        *edges++ = edge.is_finite();
        *edges++ = edge.twin() - e0;
        *edges++ = edge.cell() - c0;
        *edges++ = edge.next() - e0;
    }
    for (const auto& cell : diagram.cells()) {
        *cells++ = cell.source_index();
        *cells++ = cell.contains_segment() ? 0
            : cell.source_category() == boost::polygon::SOURCE_CATEGORY_SEGMENT_START_POINT ? 1 : 2;
        *cells++ = cell.incident_edge() ? cell.incident_edge() - e0 : -1;
    }
}

BV_API void voronoi_free(void* handle)
{
    delete static_cast<voronoi_diagram<double>*>(handle);
}
