// Stands in for the native engine's tree and organic support (CreateSupport and the layer-map
// calls): a plain stand-in whose map holds no layer, so no tree support is generated.
#include "slicing_engine.h"

#include <map>
#include <new>

namespace {

typedef std::map<int, ExPolygonsLayerC> LayerMap;

const LayerMap& Layers(const ExPolygonsLayerMapC* mapPtr)
{
    return *static_cast<const LayerMap*>(mapPtr->layers);
}

} // namespace

SE_API ExPolygonsLayerMapC* CreateSupport(const unsigned char* byteArray, std::size_t dataSize, const SupportParamsC* supportParams)
{
    try {
        ExPolygonsLayerMapC* map = new ExPolygonsLayerMapC();
        map->layers = new LayerMap();
        return map;
    } catch (...) {
        return nullptr;
    }
}

SE_API void FreeExPolygonsLayerMapC(ExPolygonsLayerMapC* layers)
{
    if (layers == nullptr)
        return;
    delete static_cast<LayerMap*>(layers->layers);
    delete layers;
}

SE_API int GetExPolygonsLayerMapCSize(const ExPolygonsLayerMapC* mapPtr)
{
    return static_cast<int>(Layers(mapPtr).size());
}

SE_API void GetExPolygonsLayerMapCKeys(const ExPolygonsLayerMapC* mapPtr, int* keys)
{
    for (const auto& entry : Layers(mapPtr))
        *keys++ = entry.first;
}

SE_API int GetExPolygonsLayerMapCValue(const ExPolygonsLayerMapC* mapPtr, int key, ExPolygonsLayerC* result)
{
    const LayerMap& layers = Layers(mapPtr);
    LayerMap::const_iterator found = layers.find(key);
    if (found == layers.end())
        return 0;
    *result = found->second;
    return 1;
}
