/*
 * Wraps an entity model with editable, observed collections of layup rules and mask rules. It is
 * built either fresh or from a stored EntityWithLayupData, and ToEntityWithLayupData writes it
 * back into the inherited stored fields. Whenever a rule collection changes, its Has...Ext flag is
 * recomputed, and once that collection is empty the matching Enable... flag on the base is
 * switched off. Construction regenerates the entity and records its bounding-box extent as
 * InitialSize. Clone builds every copied rule with a new GUID, and Dispose detaches the handlers
 * before clearing both collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Settings.ProjectSettings;
using Aura.Util;
using devDept.Eyeshot;
using devDept.Geometry;
using Unity.Interception.Utilities;

namespace Aura.CORE {
  public class EntityAssembly : EntityWithLayupData, ICloneable, IDisposable {

    private bool _isFrozen;
    private bool _isSelected;
    private bool _hasLayupDataExt;
    ObservableCollection<LayupRule> _layupRulesExt;
    private bool _hasMaskDataExt;
    ObservableCollection<MaskRuleExt> _maskRulesExt;

    private bool _isEdit;

    public EntityModel EntityModel { get; private set; }
    public bool IsFrozen {
      get { return _isFrozen; }
      set {
        _isFrozen = value;
        OnPropertyChanged( nameof( IsFrozen ) );
      }
    }

    public bool IsSelected {
      get { return _isSelected; }
      set {
        _isSelected = value;
        OnPropertyChanged( nameof( IsSelected ) );
      }
    }

    /// <summary>
    /// Extent of the bounding box (BoxMax minus BoxMin), set by InitSize and carried over unchanged
    /// by Clone.
    /// </summary>
    public Point3D InitialSize { get; private set; }

    public bool HasLayupDataExt {
      get { return _hasLayupDataExt; }
      set {
        _hasLayupDataExt = value;
        OnPropertyChanged( nameof( HasLayupDataExt ) );
      }
    }

    /// <summary>
    /// The old collection is unsubscribed before it is replaced, so a discarded collection can no
    /// longer change the flags. HasLayupDataExt is then recomputed, because a new collection raises
    /// no CollectionChanged of its own.
    /// </summary>
    public ObservableCollection<LayupRule> LayupRulesExt {
      get { return _layupRulesExt; }
      private set {
        if ( _layupRulesExt != null ) {
          _layupRulesExt.CollectionChanged -= OnLayupRulesExtCollectionChanged;
        }
        _layupRulesExt = value;
        if ( _layupRulesExt != null ) {
          _layupRulesExt.CollectionChanged += OnLayupRulesExtCollectionChanged;
        }

        HasLayupDataExt = _layupRulesExt != null && _layupRulesExt.Count > 0;
        OnPropertyChanged( nameof( LayupRulesExt ) );
      }
    }

    public bool HasMaskDataExt {
      get { return _hasMaskDataExt; }
      set {
        _hasMaskDataExt = value;
        OnPropertyChanged( nameof( HasMaskDataExt ) );
      }
    }

    /// <summary>
    /// Unlike the layup setter, this does not recompute HasMaskDataExt, so the constructors set
    /// that flag after assigning.
    /// </summary>
    public ObservableCollection<MaskRuleExt> MaskRulesExt {
      get { return _maskRulesExt; }
      private set {
        if ( _maskRulesExt != null ) {
          _maskRulesExt.CollectionChanged -= OnMaskDataCollectionChanged;
        }
        _maskRulesExt = value;
        if ( _maskRulesExt != null ) {
          _maskRulesExt.CollectionChanged += OnMaskDataCollectionChanged;
        }
        OnPropertyChanged( nameof( MaskRulesExt ) );
      }
    }

    public bool IsEdit {
      get { return _isEdit; }
      set {
        _isEdit = value;
        OnPropertyChanged( nameof( IsEdit ) );
      }
    }

    //----------------------------------------------------------------------------------
    public EntityAssembly( EntityModel entityModel, bool enabled, bool isSelected,
                           bool enabledLayupData, bool enableMaskData ) :
      base( enabled, enableMaskData, enabledLayupData ) {
      GUID = Guid.NewGuid();
      EntityModel = entityModel;
      LayupRulesExt = new ObservableCollection<LayupRule>();
      MaskRulesExt = new ObservableCollection<MaskRuleExt>();
      HasLayupDataExt = _layupRulesExt != null && _layupRulesExt.Count > 0;
      // Needed here because assigning MaskRulesExt leaves HasMaskDataExt untouched.
      HasMaskDataExt = MaskRulesExt != null && MaskRulesExt.Count > 0;
      IsSelected = isSelected;
      // Must run after EntityModel is set, since InitSize reads its entity.
      InitSize();
    }

    /// <summary>
    /// Keeps the stored GUID and rebuilds the entity model from the stored model string, name and
    /// type on the given layer. Each stored mask rule is wrapped in a MaskRuleExt for that layer.
    /// IsSelected is not set here and stays false.
    /// </summary>
    public EntityAssembly( EntityWithLayupData entityWithLayupData, Layer layer )
      : base( entityWithLayupData.IsEnabled, entityWithLayupData.EnableMaskData, entityWithLayupData.EnableLayupData ) {
      GUID = entityWithLayupData.GUID;
      EntityModel = new EntityModel( entityWithLayupData.Model, entityWithLayupData.ModelName, entityWithLayupData.ModelType,
        layer );
      LayupRulesExt = new ObservableCollection<LayupRule>( entityWithLayupData.LayupRules );
      MaskRulesExt = new ObservableCollection<MaskRuleExt>( entityWithLayupData.MaskRules.Select( a => {
        var mask = new MaskRuleExt( a, layer );
        return mask;
      } ) );

      HasLayupDataExt = _layupRulesExt != null && _layupRulesExt.Count > 0;
      HasMaskDataExt = MaskRulesExt != null && MaskRulesExt.Count > 0;
      InitSize();
    }

    //---------------------------------------------------------------------------------
    private void OnLayupRulesExtCollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e ) {
      HasLayupDataExt = _layupRulesExt != null && _layupRulesExt.Count > 0;
      if ( !HasLayupDataExt ) {
        EnableLayupData = false;
      }
    }

    private void OnMaskDataCollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e ) {
      HasMaskDataExt = MaskRulesExt != null && MaskRulesExt.Count > 0;
      if ( !HasMaskDataExt ) {
        EnableMaskData = false;
      }
    }

    /// <summary>
    /// Regenerates the entity with 0.1 and refreshes its bounding box so BoxMin and BoxMax are
    /// current. For example, a box from (0,0,0) to (10,20,5) gives InitialSize (10,20,5).
    /// </summary>
    private void InitSize() {
      EntityModel.Entity.Regen( 0.1 );
      EntityModel.Entity.UpdateBoundingBox( new TraversalParams() );
      InitialSize = EntityModel.Entity.BoxMax - EntityModel.Entity.BoxMin;
    }

    /// <summary>
    /// Null installs an empty collection and disables layup data. A non-empty list enables it only
    /// when the entity had no rules before; otherwise the existing flag is kept. An empty list
    /// clears HasLayupDataExt through the setter but leaves EnableLayupData as it was.
    /// </summary>
    public void SetLayupRules( System.Collections.Generic.List<LayupRule> datas ) {
      if ( datas == null ) {
        LayupRulesExt = new ObservableCollection<LayupRule>();
        EnableLayupData = false;
        return;
      }
      // layup data gets enabled when rules are set for the first time
      if ( !HasLayupDataExt && datas.Count > 0 ) {
        EnableLayupData = true;
      }
      LayupRulesExt = new ObservableCollection<LayupRule>( datas );
    }

    /// <summary>
    /// Every existing mask drops one place (Priority++), so the new mask, built with priority 1,
    /// comes first. Its layer index comes from GetFirstPass over the existing indices. The new mask
    /// is returned, not added to MaskRulesExt.
    /// </summary>
    public MaskRuleExt GetEntityModelsAsMasks( EntityModel model, ProfileSettings profile ) {
      MaskRulesExt.ForEach( a => { a.Priority++; } );
      var layerIndex = MaskRulesExt.Select(a => a.LayerIndex ).ToList().GetFirstPass();
      var result = new MaskRuleExt( model, layerIndex, 1, profile, GUID, IsTemp );
      return result;
    }

    public MaskRuleExt CloneMask( MaskRuleExt mask ) {
      // Count + 1 places the copy last; with 3 masks it gets priority 4. The copy is returned, not
      // added.
      var priority = MaskRulesExt.Count + 1;
      var layerIndex = MaskRulesExt.Select(a => a.LayerIndex ).ToList().GetFirstPass();
      var result = new MaskRuleExt( mask, mask.ParentGUID, mask.IsTemp ) { Priority = priority, LayerIndex = layerIndex };
      return result;
    }

    /// <summary>
    /// The masks after it move up one priority, so the priorities stay 1 to the count; they move
    /// first, so those who follow the removal see the new priorities.
    /// </summary>
    public void RemoveMask( MaskRuleExt mask ) {
      // For example, with priorities 1 to 4, removing priority 2 turns 3 and 4 into 2 and 3.
      MaskRulesExt.Where( a => a.Priority > mask.Priority ).ForEach( a => { a.Priority--; } );
      MaskRulesExt.Remove( mask );
    }

    /// <summary>
    /// The object initializer runs after the constructor, so its values win. IsSelected is passed
    /// in but then forced to false. The rule collections go through their setters, which hook the
    /// handlers to the new object.
    /// </summary>
    public object Clone() {
      var newGuid = Guid.NewGuid();
      var result = new EntityAssembly( (EntityModel)EntityModel.Clone(),
        IsEnabled, IsSelected, EnableLayupData, EnableMaskData ) {
        GUID = newGuid,
        IsFrozen = IsFrozen,
        InitialSize = InitialSize,
        EnableLayupData = EnableLayupData,
        IsSelected = false,
        LayupRulesExt = new ObservableCollection<LayupRule>(LayupRulesExt.Select( a => new LayupRule(a,newGuid, false ) ) ),
        MaskRulesExt = new ObservableCollection<MaskRuleExt>( MaskRulesExt.Select( a => new MaskRuleExt( a, newGuid, false ) ) ),
        HasMaskDataExt = HasMaskDataExt,
        HasLayupDataExt = HasLayupDataExt,
        EnableMaskData = EnableMaskData,
      };
      return result;
    }

    /// <summary>
    /// Copies the editable state into the inherited stored fields and returns this same object, not
    /// a copy. Masks are converted through ToMaskRule, while layup rules go into a new list holding
    /// the same rule instances.
    /// </summary>
    public EntityWithLayupData ToEntityWithLayupData() {
      MaskRules = MaskRulesExt.Select( a => a.ToMaskRule() ).ToList();
      LayupRules = LayupRulesExt.ToList();
      ModelType = EntityModel.ModelType.ToString();
      ModelName = EntityModel.Name;
      Model = EntityModel.ConvertEntityToString();
      return this;
    }

    /// <summary>
    /// The cast is direct, so obj must be an EntityAssembly. Rule collections are compared in
    /// order, so the same rules in a different order count as unequal.
    /// </summary>
    public override bool EqualsWithoutTemp( object obj ) {
      var other = (EntityAssembly)obj;
      return base.EqualsWithoutTemp( obj ) && IsSelected == other.IsSelected && IsFrozen == other.IsFrozen && InitialSize == other.InitialSize &&
             HasLayupDataExt == other.HasLayupDataExt && LayupRulesExt.SequenceEqual( other.LayupRulesExt ) &&
             HasMaskDataExt == other.HasMaskDataExt && MaskRulesExt.SequenceEqual( other.MaskRulesExt ) && Equals( EntityModel, other.EntityModel );
    }

    /// <summary>
    /// Handlers are removed before Clear, so clearing does not switch off EnableMaskData or
    /// EnableLayupData. Afterwards both collections are empty and no longer drive the flags.
    /// </summary>
    public void Dispose() {
      _maskRulesExt.CollectionChanged -= OnMaskDataCollectionChanged;
      _maskRulesExt.Clear();
      _layupRulesExt.CollectionChanged -= OnLayupRulesExtCollectionChanged;
      _layupRulesExt.Clear();
    }
  }
}
