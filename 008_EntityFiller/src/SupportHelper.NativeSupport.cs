/*
 * Produces per-layer support polygons, keyed by SupportLayerData, as a pair of regular and
 * interface areas. With tree fill, GetLibSupportData turns the profile into a native parameter
 * struct, the mesh bytes go to the native library, and the layer map it returns is converted and
 * then freed. Otherwise a chain of async stages works on one shared supportData collection,
 * checking cancellation after most stages. When a top or bottom interface is enabled, that chain
 * ends with a macro-layer pass.
 */
using Aura.Models.Entities;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using Slicer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Support'un temel boyutlarını ayarlar.
        /// Konfigürasyonu verilen ayarlara göre hazırlar.
        /// </summary>
        static NativeMethods.SupportParamsC GetLibSupportData(SessionSet session)
        {
            NativeMethods.SupportParamsC paramC = new NativeMethods.SupportParamsC();
            // The native side gets 1 for TREE fill and 0 for any other fill type.
            paramC.support_type = session.Profile.SupportFillType == SupportInfillType.TREE ? 1 : 0;
            paramC.tree_support_branch_diameter = (float)session.Profile.TreeSupportBranchDiameter;
            paramC.tree_support_branch_diameter_angle = (float)session.Profile.TreeSupportBranchDiameterAngle;
            paramC.tree_support_branch_distance = (float)session.Profile.TreeSupportBranchDistance;
            paramC.tree_support_branch_angle = (float)session.Profile.TreeSupportBranchAngle;
            // The native layer height is the macro height divided by the inset ratio; for example,
            // 0.3 / 3 gives 0.1.
            var layerHeight = session.Profile.MacroLayerHeight / session.Profile.Inset0RatioToMacro;
            paramC.layer_height = (float)layerHeight;
            paramC.initial_layer_print_height = (float)session.Profile.FLThickness;
            // Any TreeSupportStyle not listed in the switch leaves the value at 0.
            int supportStyle = 0;
            switch (session.Profile.CurrentTreeSupportStyle)
            {
                case TreeSupportStyle.Slim:
                    supportStyle = 3;
                    break;
                case TreeSupportStyle.Strong:
                    supportStyle = 4;
                    break;
                case TreeSupportStyle.Hybrid:
                    supportStyle = 5;
                    break;
                case TreeSupportStyle.ORGANIC:
                    supportStyle = 6;
                    break;
            }
            paramC.support_style = supportStyle;
            paramC.enable_support = session.Profile.GenerateSupport;
            paramC.support_threshold_angle = session.Profile.TreeSupportThresholdAngle;
            return paramC;
        }

        /// <summary>
        /// Kütüphaneye null bile dönebilir
        /// Bu durum desteğin hiç oluşamadığı durumlarda ortaya çıkabiliyor.
        /// Destek, model üzerinden topolojik yüzey iskeletleri çıkarılıp,
        /// katman katman butonlanabilmesi için bu büyük katmanların gönderildiği Rust katmanında, destek için gerekli iskelet
        /// kümelenmel tespit edilemediği için, Rust struct'larında hiçbir şey dönmeden oluyor.
        /// Bu durumda da geri dönüşte null alıyoruz ve bunu da sorun olmasın diye
        /// support çıkartılmadı olarak değerlendirip destek çıkartılmadı diye dönüyoruz.
        /// </summary>
        public static async Task<Dictionary<SupportLayerData, (List<List<List<IntPoint>>> support, List<List<List<IntPoint>>> interfaceSupport)>> GenerateSupportAsync(List<SupportLayerData> supportLayers,
            List<List<SupportLayerData>> macroLayers, SessionSet session, Point3D originPoint, byte[] meshData, CancellationToken ct)
        {
            if (session.Profile.SupportFillType == SupportInfillType.TREE)
            {
                var treeSupport = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                NativeMethods.SupportParamsC paramC = GetLibSupportData(session);
                // The buffer length goes along with the bytes as an IntPtr, because the native
                // call gets no managed array length.
                IntPtr supportMap = NativeMethods.CreateSupport(meshData, (IntPtr)meshData.Length, ref paramC);
                // A zero handle means the library produced no support, so an empty dictionary is
                // returned rather than null.
                if (supportMap == IntPtr.Zero)
                {
                    return new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                }

                // The finally block frees the native map even if a conversion throws. This tree
                // path does not check ct.
                try
                {
                    // ToDictionary throws if two support layers share a LayerIndex.
                    var layersByIndex = supportLayers.ToDictionary(layer => layer.LayerIndex);
                    // The key array is sized from the map's count and then filled by the native
                    // call.
                    int[] layerKeys = new int[NativeMethods.GetExPolygonsLayerMapCSize(supportMap)];
                    NativeMethods.GetExPolygonsLayerMapCKeys(supportMap, layerKeys);
                    // One struct is reused for every key; each successful lookup overwrites it.
                    NativeMethods.ExPolygonsLayerC layerC = default(NativeMethods.ExPolygonsLayerC);
                    foreach (var key in layerKeys)
                    {
                        // A key whose value can't be read is skipped, and so is a key with no
                        // matching managed layer. The result can therefore hold fewer entries than
                        // supportLayers.
                        if (!NativeMethods.GetExPolygonsLayerMapCValue(supportMap, key, out layerC))
                            continue;
                        if (!layersByIndex.TryGetValue(key, out SupportLayerData layer))
                            continue;

                        var regularSupport = new List<List<List<IntPoint>>>();
                        // Conversion needs both a non-null pointer and a positive count; otherwise
                        // the empty list stays, so neither slot is ever null on this path.
                        if (layerC.regular_support != IntPtr.Zero && layerC.regularSupportCount > 0)
                        {
                            regularSupport = ConvertExPolygons(layerC.regular_support, originPoint);
                        }

                        var interfaceSupport = new List<List<List<IntPoint>>>();
                        if (layerC.interface_support != IntPtr.Zero && layerC.interfaceSupportCount > 0)
                        {
                            interfaceSupport = ConvertExPolygons(layerC.interface_support, originPoint);
                        }

                        treeSupport.Add(layer, (regularSupport, interfaceSupport));
                    }
                }
                finally
                {
                    NativeMethods.FreeExPolygonsLayerMapC(supportMap);
                }

                return treeSupport;
            }

            // supportData is the same collection as layerOffsets, and every later stage receives
            // it.
            var layerOffsets = await GenerateLayerOffsetsForSupportsAsync(supportLayers, session, ct);
            var supportData = layerOffsets;
            ct.ThrowIfCancellationRequested();

            if (session.Profile.GenerateInternalSupport)
            {
                // This stage runs only when internal support is enabled.
                FillAbovePartArea(supportData);
                ct.ThrowIfCancellationRequested();
            }

            // The self-support distance is multiplied by four; for example, 250 gives 1000.
            var selfSufficientDistance = 4 * session.Profile.SelfSupportDistanceUM;

            await FillTopContactAreaAsync(supportData, session, ct);
            ct.ThrowIfCancellationRequested();
            // The result is checked against cancellation right after this call.
            await FillWholeSupportAreaAsync(supportData, selfSufficientDistance, ct);

            ct.ThrowIfCancellationRequested();


            if (session.Profile.GenerateSupportBottomInterface == true)
            {
                // This stage runs only when a bottom interface is requested, before the whole
                // support areas are generated.
                await HorisontalElectricUnifier(supportData, session, ct);
                ct.ThrowIfCancellationRequested();
            }

            await GenerateWholeSupportAreasAsync(supportData, session, ct);
            ct.ThrowIfCancellationRequested();

            Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)> supportAreas = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
            // If either interface is enabled, the areas are merged across macro layers, interface
            // regions are derived, and the support is split back per layer.
            if (session.Profile.GenerateSupportBottomInterface || session.Profile.GenerateSupportTopInterface)
            {
                // The dictionary built here serves both the macro-layer merge and the final split.
                var supportsForMacroLayers = ToDictionary(supportData);
                var unitedContact = await ProcessMacrolayersSupportAreasAsync(supportsForMacroLayers, macroLayers, session, ct);
                ct.ThrowIfCancellationRequested();
                var seperatedSupport = await GenerateInterfaceAreaAsync(unitedContact, session, ct);
                ct.ThrowIfCancellationRequested();
                var support = await SplitSupportAreaAsync(seperatedSupport, supportsForMacroLayers, session, ct);
                supportAreas = support;

            }
            else
            {
                // Without interfaces, each layer's WholeSupportArea is used as it is.
                var support = new Dictionary<SupportLayerData, (List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)>();
                foreach (var supportLayer in supportData)
                {
                    var layer = supportLayer.Item1;
                    var area = supportLayer.Item2.WholeSupportArea;
                    // Here the interface slot is null, unlike the tree path, where it is an empty
                    // list.
                    support.Add(layer, (area, null));
                }
                supportAreas = support;
            }

            return supportAreas;
        }
    }
}
