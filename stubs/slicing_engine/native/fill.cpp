// Stands in for the native engine's fill (CreateFill, FillSurface, DeleteFill, FreePolylineArray):
// concentric fill only, done for real by repeated inward offsets with the Clipper library.
#include "slicing_engine.h"

#include <clipper.hpp>

#include <cmath>
#include <cstring>
#include <new>
#include <vector>

namespace {

// Coordinates arrive in mm; Clipper works on integers, so they are held in nanometres.
const double Scale = 1000000.0;

class Fill {
public:
    virtual ~Fill() {}
    virtual ClipperLib::Paths Generate(const ClipperLib::Paths& outline, const FillParamsC& params) const = 0;
};

// Closed loops, the first on the outline itself and each next one a fixed distance further in,
// until nothing is left. The call gives no line width, so the fill keeps its own (0.4 mm) and
// spaces the loops by width / density.
class FillConcentric : public Fill {
public:
    double spacing = 0.4;

    ClipperLib::Paths Generate(const ClipperLib::Paths& outline, const FillParamsC& params) const override
    {
        ClipperLib::Paths loops;
        if (!(params.density > 0.0f))
            return loops;
        const double distance = spacing / params.density * Scale;

        ClipperLib::ClipperOffset offset;
        offset.ArcTolerance = 0.005 * Scale;
        offset.AddPaths(outline, ClipperLib::jtRound, ClipperLib::etClosedPolygon);
        for (int step = 0;; ++step) {
            ClipperLib::Paths ring;
            offset.Execute(ring, -distance * step);
            if (ring.empty())
                break;
            loops.insert(loops.end(), ring.begin(), ring.end());
        }
        return loops;
    }
};

ClipperLib::Path ToPath(const PolygonC& polygon, bool outer)
{
    ClipperLib::Path path;
    path.reserve(polygon.num_points);
    for (int i = 0; i < polygon.num_points; ++i)
        path.emplace_back(static_cast<ClipperLib::cInt>(std::llround(polygon.points[i].x * Scale)),
                          static_cast<ClipperLib::cInt>(std::llround(polygon.points[i].y * Scale)));
    // The contour is turned counter-clockwise and the holes clockwise, whatever order the caller
    // gave, so that offsetting shrinks the contour and grows the holes.
    if (ClipperLib::Orientation(path) != outer)
        ClipperLib::ReversePath(path);
    return path;
}

PolylineArrayC* ToPolylineArray(const ClipperLib::Paths& loops)
{
    PolylineArrayC* array = new PolylineArrayC();
    array->num_polylines = static_cast<int>(loops.size());
    array->polylines = new PolylineC[loops.size()];
    for (std::size_t i = 0; i < loops.size(); ++i) {
        const ClipperLib::Path& loop = loops[i];
        PolylineC& polyline = array->polylines[i];
        // A loop comes back as a polyline that ends on its first point, so it closes.
        polyline.num_points = static_cast<int>(loop.size() + 1);
        polyline.points = new PointC[loop.size() + 1];
        for (std::size_t j = 0; j <= loop.size(); ++j) {
            const ClipperLib::IntPoint& p = loop[j % loop.size()];
            polyline.points[j].x = p.X / Scale;
            polyline.points[j].y = p.Y / Scale;
        }
    }
    return array;
}

} // namespace

SE_API void* CreateFill(const char* type)
{
    if (type != nullptr && std::strcmp(type, "Concentric") == 0)
        return new (std::nothrow) FillConcentric();
    return nullptr;
}

SE_API void DeleteFill(void* fill)
{
    delete static_cast<Fill*>(fill);
}

SE_API PolylineArrayC* FillSurface(void* fill, const ExPolygonC* expoly, const FillParamsC* fillParams)
{
    try {
        ClipperLib::Paths outline;
        if (expoly->contour.num_points > 0)
            outline.push_back(ToPath(expoly->contour, true));
        for (int i = 0; i < expoly->num_holes; ++i)
            if (expoly->holes[i].num_points > 0)
                outline.push_back(ToPath(expoly->holes[i], false));
        return ToPolylineArray(static_cast<Fill*>(fill)->Generate(outline, *fillParams));
    } catch (...) {
        return nullptr;
    }
}

SE_API void FreePolylineArray(PolylineArrayC* array)
{
    if (array == nullptr)
        return;
    for (int i = 0; i < array->num_polylines; ++i)
        delete[] array->polylines[i].points;
    delete[] array->polylines;
    delete array;
}
