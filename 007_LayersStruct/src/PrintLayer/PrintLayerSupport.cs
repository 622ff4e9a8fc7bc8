/*
 * Exposes the three support lists read-only and lets callers replace them. The setters keep the
 * caller's list without copying it.
 */
using System.Collections.Generic;
using MSClipperLib;
using Aura.Engine.Util.Services;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using System.Linq;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using SettingsDB.Enums;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.Util;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer
    {
        /// <summary>
        /// Thin and thick getters copy into a new list on each call, so a returned collection does
        /// not change when the field is later replaced or edited.
        /// </summary>
        public IReadOnlyCollection<ISupportIsland> SupportThin
            => _supportThin.ToList().AsReadOnly();

        public void SetSupportThin(List<ISupportIsland> thins)
            => _supportThin = thins;

        public IReadOnlyCollection<ISupportIsland> SupportThick
            => _supportThick.ToList().AsReadOnly();

        public void SetSupportThick(List<ISupportIsland> thicks)
            => _supportThick = thicks;

        /// <summary>
        /// Unlike the other two, this wraps the live list, so later edits to that same list show
        /// through until the field is replaced.
        /// </summary>
        public IReadOnlyCollection<ISupportIsland> SupportInterface
            => _supportInterfaces.AsReadOnly();

        public void SetSupportInterfaces(List<ISupportIsland> interfaces)
            => _supportInterfaces = interfaces;
    }
}
