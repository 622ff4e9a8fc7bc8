// Stands in for the native slicing engine behind 003's NativeMethods (DllImport "slicing_engine.dll",
// Cdecl): the entry points and struct layouts declared there, field for field.
#ifndef SLICING_ENGINE_H
#define SLICING_ENGINE_H

#include <cstddef>

#if defined(_WIN32)
#define SE_API extern "C" __declspec(dllexport)
#else
#define SE_API extern "C" __attribute__((visibility("default")))
#endif

struct PointC {
    double x;
    double y;
};

struct PolygonC {
    PointC* points;
    int num_points;
};

struct ExPolygonC {
    PolygonC contour;
    PolygonC* holes;
    int num_holes;
};

struct ExPolygonsC {
    ExPolygonC* expolygon;
    int num_expolygon;
};

struct ExPolygonsLayerC {
    ExPolygonsC* shell;
    ExPolygonsC* regular_support;
    ExPolygonsC* interface_support;
    int shellCount;
    int regularSupportCount;
    int interfaceSupportCount;
    int layerIndex;
};

struct ExPolygonsLayerMapC {
    void* layers;
};

struct PolylineC {
    PointC* points;
    int num_points;
};

struct PolylineArrayC {
    PolylineC* polylines;
    int num_polylines;
};

// Booleans are 4-byte Win32 BOOLs on the managed side.
struct FillParamsC {
    double filter_out_gap_fill;
    float density;
    float anchor_length;
    float anchor_length_max;
    int dont_adjust;
};

struct SupportParamsC {
    int enable_support;
    int support_type;
    int support_style;
    int support_threshold_angle;
    float tree_support_branch_distance;
    float tree_support_branch_diameter;
    float tree_support_branch_angle;
    float tree_support_branch_diameter_angle;
    float initial_layer_print_height;
    float layer_height;
};

SE_API void* CreateFill(const char* type);
SE_API void DeleteFill(void* fill);
SE_API PolylineArrayC* FillSurface(void* fill, const ExPolygonC* expoly, const FillParamsC* fillParams);
SE_API void FreePolylineArray(PolylineArrayC* array);

SE_API ExPolygonsLayerMapC* CreateSupport(const unsigned char* byteArray, std::size_t dataSize, const SupportParamsC* supportParams);
SE_API void FreeExPolygonsLayerMapC(ExPolygonsLayerMapC* layers);
SE_API int GetExPolygonsLayerMapCSize(const ExPolygonsLayerMapC* mapPtr);
SE_API void GetExPolygonsLayerMapCKeys(const ExPolygonsLayerMapC* mapPtr, int* keys);
SE_API int GetExPolygonsLayerMapCValue(const ExPolygonsLayerMapC* mapPtr, int key, ExPolygonsLayerC* result);

#endif
