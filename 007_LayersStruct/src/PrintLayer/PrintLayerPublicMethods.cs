/*
 * Holds a layer's state: its height and indices, the per-model layers, skirt, brim and support
 * lists, the wipe tower loops, and the per-extruder entity groups that Prepare fills and
 * GenerateBlocksToCollection prints. The constructor starts every collection empty and creates
 * fibre preparation only when the profile allows fibre. IsEmpty decides whether anything printable
 * remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayerFirst;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.Util;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Enums;
using SettingsDB.Models;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer : IPrintLayer
    {
        /// <summary>
        /// Null unless the profile's AllowGenerateFiber was set at construction.
        /// </summary>
        private readonly IFiberPreparation _fiberPreparation;
        private readonly IPPBlocksBuilderHelperWrapper _blocksBuilderHelper;
        /// <summary>
        /// Optional. When null, Prepare plans no tower loops and GenerateBlocksToCollection prints
        /// none.
        /// </summary>
        private readonly IWipeTower _wipeTower;
        private readonly SessionSet _sessionSet;
        /// <summary>
        /// Declared as IEnumerable, but the constructor, the setters and Prepare all store lists
        /// here.
        /// </summary>
        private IEnumerable<ISupportIsland> _supportThin;
        private IEnumerable<ISupportIsland> _supportThick;
        private List<ISupportIsland> _supportInterfaces;

        public long AbsoluteZUM { get; }
        public int LayerIndex { get; }
        public int MacroLayerIndex { get; }
        // Case maybe dangerous, but for a saving time of calling function with constant value
        private int _flThicknessUM => _sessionSet.Profile.FLThicknessUM;
        public bool IsLayerEntityMacro { get; }
        public List<List<Segment>> WTPrintPolygons { get; private set; }
        public List<List<Segment>> WTPrintPolygonsBrim { get; private set; }
        public bool HasInset0 { get; set; } = false;
        /// <summary>
        /// Holds Prepare's summed estimate until GenerateBlocksToCollection divides it by the slow
        /// coefficient.
        /// </summary>
        public double PrintTime { get; private set; }
        public List<ExtruderEntities> ExtrudersEntities { get; set; }
        public List<IModelPrintLayer> Models { get; set; }
        public IModelBrim ModelBrim { get; set; }
        public IModelSkirt ModelSkirt { get; set; }

        /// <summary>
        /// Pairs an extruder with the entities it prints. Being a struct, it is copied by value,
        /// but copies still share the same Entities list.
        /// </summary>
        public struct ExtruderEntities
        {
            public ISEMPP Extruder
            {
                get => _extruder;
                set => _extruder = value;
            }

            public List<IGenerateBlocks> Entities
            {
                get => _entities;
                set => _entities = value;
            }

            private ISEMPP _extruder;
            private List<IGenerateBlocks> _entities;
        }

        public PrintLayer(long absoluteZUM, int layerIndex, int macroLayerIndex, bool isLayerEntityMacro
            , SessionSet sessionSet, IPPBlocksBuilderHelperWrapper blocksBuilderHelper
            , ILayerStructFactory layerStructFactory, IWipeTower wipeTower = null)
        {
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
            MacroLayerIndex = macroLayerIndex;
            Models = new List<IModelPrintLayer>();
            _sessionSet = sessionSet;
            _wipeTower = wipeTower;
            IsLayerEntityMacro = isLayerEntityMacro;
            WTPrintPolygons = new List<List<Segment>>();
            WTPrintPolygonsBrim = new List<List<Segment>>();
            _blocksBuilderHelper = blocksBuilderHelper;
            _supportThick = new List<ISupportIsland>();
            _supportThin = new List<ISupportIsland>();
            _supportInterfaces = new List<ISupportIsland>();

            // Fibre preparation uses the fibre inset slot and exists only when the profile allows
            // fibre.
            if (_sessionSet.Profile.AllowGenerateFiber)
                _fiberPreparation =
                    layerStructFactory.CreateFiberPreparation(sessionSet.InsetFiberSlot, sessionSet);
        }

        public bool IsEmpty()
        {
            // Returns false as soon as one model is not empty or any of the three support
            // collections has items; otherwise true.
            if ((Models != null && Models.Any() && Models.Count(p => !p.IsEmpty()) != 0)
                || (SupportThick.TrueAny() ||
                    (SupportInterface.TrueAny() || SupportThin.TrueAny())))
                return false;
            return true;
        }
    }
}
