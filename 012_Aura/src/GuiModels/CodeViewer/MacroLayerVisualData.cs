/*
 * Holds the geometry drawn per layer. A macro layer keeps its index, first code line and a list of
 * micro layers. Each micro layer keeps its Z height, one toolpath holder per entity type (created
 * on first read), raw motions, and style records. CreateTravelIntervalStyle opens a style record,
 * AddMoveIntervalStyle adds to the newest one, and GetStyleRanges turns the records into
 * print-simulation intervals. LayerIndexAndHeightInMm reports the selected layer index and height
 * to the view, remembering the index it replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.Util;
using Aura.Models.Enums;
using devDept.Geometry;

namespace Aura.GuiModels.CodeViewer
{
  /// <summary>
  /// MacroLayerVisualData carries the micro layers needed for the display of the current macro layer.
  /// </summary>
  public class MacroLayerVisualData
  {
    private readonly List<MicroLayerVisualData> _microLayers;
    public int MacroLayerIndex { get; set; }
    public int CodeStartLine { get; }
    /// <summary>
    /// Returns the same list instance, so callers fill it directly.
    /// </summary>
    public List<MicroLayerVisualData> MicroLayers => _microLayers;

    //-----------------------------------------------------------------------
    public MacroLayerVisualData( int macroLayerIndex, int codeLineNumber = 0 ) 
    {
      _microLayers = new List<MicroLayerVisualData>();
      MacroLayerIndex = macroLayerIndex;
      // Set only here; it defaults to 0 when no line number is given.
      CodeStartLine = codeLineNumber;
    }
  }

  public class MicroLayerVisualData
  {
    /// <summary>
    /// Backing fields for the toolpath holders below; each stays null until its property is read.
    /// </summary>
    private CodeViewerGeometryEntity _inset0EntityList;
    private CodeViewerGeometryEntity _microInfillPlasticEntityList;
    private CodeViewerGeometryEntity _overhangMicroInfillEntityList;
    private CodeViewerGeometryEntity _overhangSolidInfillEntityList;
    private CodeViewerGeometryEntity _insetXpEntityList;
    private CodeViewerGeometryEntity _infillSolidPlasticEntityList;
    private CodeViewerGeometryEntity _infillCellularPlasticEntityList;
    private CodeViewerGeometryEntity _infillInsetXfEntityList;
    private CodeViewerGeometryEntity _infillFiberEntityList;
    private CodeViewerGeometryEntity _brimEntityList;
    private CodeViewerGeometryEntity _skirtEntityList;
    private CodeViewerGeometryEntity _supportThickEntityList;
    private CodeViewerGeometryEntity _supportInterfaceEntityList;
    private CodeViewerGeometryEntity _wipeTowerEntityList;

    public double ZHeightInMm { get; set; }
    public int MicroLayerIndex { get; set; }

    public CodeViewerGeometryEntity Inset0EntityList => _inset0EntityList ?? ( _inset0EntityList = 
    new CodeViewerGeometryEntity( EntityType.INSET0 ) );

    public CodeViewerGeometryEntity MicroInfillPlasticEntityList => _microInfillPlasticEntityList ?? ( _microInfillPlasticEntityList = new CodeViewerGeometryEntity( EntityType.MICRO_INFILL_P ) );

    public CodeViewerGeometryEntity OverhangMicroInfillEntityList => _overhangMicroInfillEntityList ?? ( _overhangMicroInfillEntityList = new CodeViewerGeometryEntity( EntityType.OVERHANG_MICRO_INFILL ) );
    
    public CodeViewerGeometryEntity OverhangSolidInfillEntityList => _overhangSolidInfillEntityList ?? ( _overhangSolidInfillEntityList = new CodeViewerGeometryEntity( EntityType.OVERHANG_SOLID_INFILL ) );

    public CodeViewerGeometryEntity InsetXpEntityList => _insetXpEntityList ?? ( _insetXpEntityList = new CodeViewerGeometryEntity( EntityType.INSET_XP ) );

    public CodeViewerGeometryEntity InfillSolidPlasticEntityList => _infillSolidPlasticEntityList ??
      (_infillSolidPlasticEntityList = new CodeViewerGeometryEntity( EntityType.INFILL_SOLID_P ) );

    public CodeViewerGeometryEntity InfillCellularPlasticEntityList =>
      _infillCellularPlasticEntityList ?? ( _infillCellularPlasticEntityList = new CodeViewerGeometryEntity( EntityType.INFILL_CELLULAR_P ) );

    public CodeViewerGeometryEntity InfillInsetXfEntityList => _infillInsetXfEntityList ?? ( _infillInsetXfEntityList = new CodeViewerGeometryEntity( EntityType.INSET_XF ) );

    public CodeViewerGeometryEntity InfillFiberEntityList => _infillFiberEntityList ?? ( _infillFiberEntityList = new CodeViewerGeometryEntity( EntityType.INFILL_FIBER ) );

    public CodeViewerGeometryEntity BrimEntityList => _brimEntityList ?? ( _brimEntityList = new CodeViewerGeometryEntity( EntityType.BRIM ) );

    public CodeViewerGeometryEntity SkirtEntityList => _skirtEntityList ?? ( _skirtEntityList = new CodeViewerGeometryEntity( EntityType.SKIRT ) );

    public CodeViewerGeometryEntity SupportThickEntityList => _supportThickEntityList ?? ( _supportThickEntityList = new CodeViewerGeometryEntity( EntityType.SUPPORT_THICK ) );
    
    public CodeViewerGeometryEntity SupportInterfaceEntityList => _supportInterfaceEntityList ?? ( _supportInterfaceEntityList = new CodeViewerGeometryEntity( EntityType.SUPPORT_INTERFACE ) );

    public CodeViewerGeometryEntity WipeTowerEntityList => _wipeTowerEntityList ?? ( _wipeTowerEntityList = new CodeViewerGeometryEntity( EntityType.WIPE_TOWER ) );

    // to set different styles for moves and travels
    
    public List<devDept.Eyeshot.Entities.PrintSimulationMesh.MotionInterval> MotionIntervalList => GetStyleRanges();
    // For Motions to visualize toolpath movements between machine points.
    public List<devDept.Eyeshot.Entities.Toolpath.Motion> Motions { get; }
    public CodeViewerLayerBlockReferences CodeBlockNonMotionList { get; }
    public List<CodeViewerLayerMotions> MotionIntervalStyles { get; }

    //--------------------------------------------------------------------------------
    public MicroLayerVisualData( int layerIndex, double zHeightInMm ) { 
      ZHeightInMm = zHeightInMm;
      MicroLayerIndex = layerIndex;
      Motions = new List<devDept.Eyeshot.Entities.Toolpath.Motion>();
      MotionIntervalStyles = new List<CodeViewerLayerMotions>();
      CodeBlockNonMotionList = new CodeViewerLayerBlockReferences();
    }

    /// <summary>
    /// Opens a new style record whose travel range starts and ends at index and has no move range
    /// yet.
    /// </summary>
    public void CreateTravelIntervalStyle( int index, string type ) {
      MotionIntervalStyles.Add( new CodeViewerLayerMotions(){ TravelStyleRange = new MotionStyleRange()
                                  { StartIndex = index, EndIndex = index, BlockType = type } });
    }
    /// <summary>
    /// Works only on the newest record; with no record the call is ignored. The first call sets the
    /// move range's start and type, and later calls only move its end. For example, calls with
    /// (10,12) and then (13,15) give 10 to 15.
    /// </summary>
    public void AddMoveIntervalStyle( int start, int end, string type ) {
      var style = MotionIntervalStyles.LastOrDefault();
      if ( style == null ) {
        return;
      }

      if ( style.MoveStyleRange == null ) {
        style.MoveStyleRange = new MotionStyleRange(){ StartIndex = start, EndIndex = end, BlockType = type };
      }
      
      style.MoveStyleRange.EndIndex = end;
    }
    /// <summary>
    /// Reading each property creates any missing holder as a side effect. Only toolpaths with
    /// motions are returned, always in the fixed order from Inset0 to WipeTower.
    /// </summary>
    public List<devDept.Eyeshot.Entities.Toolpath> GetAllGeometryToolpaths() {

      var toolpaths = new List<devDept.Eyeshot.Entities.Toolpath>();
      if ( Inset0EntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add(Inset0EntityList.ToolpathEntity);
      if ( MicroInfillPlasticEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( MicroInfillPlasticEntityList.ToolpathEntity);
      if ( OverhangMicroInfillEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( OverhangMicroInfillEntityList.ToolpathEntity);
      if ( OverhangSolidInfillEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( OverhangSolidInfillEntityList.ToolpathEntity);
      if ( InsetXpEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( InsetXpEntityList.ToolpathEntity);
      if ( InfillSolidPlasticEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( InfillSolidPlasticEntityList.ToolpathEntity);
      if ( InfillCellularPlasticEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( InfillCellularPlasticEntityList.ToolpathEntity);
      if ( InfillInsetXfEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( InfillInsetXfEntityList.ToolpathEntity);
      if ( InfillFiberEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( InfillFiberEntityList.ToolpathEntity);
      if ( BrimEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( BrimEntityList.ToolpathEntity);
      if ( SkirtEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( SkirtEntityList.ToolpathEntity);
      if ( SupportThickEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( SupportThickEntityList.ToolpathEntity);
      if ( SupportInterfaceEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( SupportInterfaceEntityList.ToolpathEntity);
      if ( WipeTowerEntityList.ToolpathEntity.MotionList.Count > 0 )
        toolpaths.Add( WipeTowerEntityList.ToolpathEntity);
      
      return toolpaths;
    }

    /// <summary>
    /// Consecutive records without a move are merged into one travel interval. Its end is the first
    /// travel start plus the number of merged move-less records, and it takes the block type of the
    /// record that closes it. For example, records with travel starts 3, 4 and 5, where only the
    /// last has move (6,9), give intervals (3,5) and (6,9). Records after the last move add
    /// nothing.
    /// </summary>
    private List<devDept.Eyeshot.Entities.PrintSimulationMesh.MotionInterval> GetStyleRanges() {
      var ranges = new List<devDept.Eyeshot.Entities.PrintSimulationMesh.MotionInterval>();
      bool first = true;
      int start = 0, end = 0;
      
      foreach ( var styleIndexedRanges in MotionIntervalStyles ) {
        if ( first ) {
          start = styleIndexedRanges.TravelStyleRange.StartIndex;
          end = start;
          first = false;
        }
        if ( styleIndexedRanges.MoveStyleRange == null ) {
          end++;
          continue;
        }

        ranges.Add( new devDept.Eyeshot.Entities.PrintSimulationMesh.MotionInterval( start, end, styleIndexedRanges.TravelStyleRange.BlockType ) );
        ranges.Add( new devDept.Eyeshot.Entities.PrintSimulationMesh.MotionInterval( styleIndexedRanges.MoveStyleRange.StartIndex,
                                                                                     styleIndexedRanges.MoveStyleRange.EndIndex,
                                                                                     styleIndexedRanges.MoveStyleRange.BlockType ) );
        // Resets so the next record starts a fresh travel interval from its own start index.
        first = true;
      }
      return ranges;
    }
  }
  public class LayerGeometryEntity : LayerEntity
  {
    public EntityType Type { get; set; }
  }

  public class LayerIndexAndHeightInMm : INotifyPropertyChanged
  {
    private int _layerIndex;
    private double _heightInMm;

    public int PreviousLayerIndex { get; set; }
    public int LayerIndex
    {
      get { return _layerIndex; }
      set
      {
        if ( value == _layerIndex )
          return;
        // Saved only when the index really changes, and before notifying, so handlers see both
        // values.
        PreviousLayerIndex = _layerIndex;
        _layerIndex = value;
        OnPropertyChanged();
      }
    }
    public double HeightInMm
    {
      get { return _heightInMm; }
      set
      {
        if ( value == _heightInMm )
          return;
        _heightInMm = value;
        OnPropertyChanged();
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged( [CallerMemberName]string caller = null )
    {
      PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( caller ) );
    }
  }
}
