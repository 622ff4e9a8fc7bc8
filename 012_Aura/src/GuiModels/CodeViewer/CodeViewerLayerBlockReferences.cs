/*
 * Two small holders for code-viewer geometry: a block-reference list created on demand, and an
 * empty toolpath for one entity type whose layer is named after that type.
 */
using System.Collections.Generic;
using Eyeshot = devDept.Eyeshot.Entities;

namespace Aura.GuiModels.CodeViewer
{
  public class CodeViewerLayerBlockReferences
  {
    private List<Eyeshot.BlockReference> _eyeshotEntity;

    public List<Eyeshot.BlockReference> BlockReferenceList {
      // Created on first read, so the getter never returns null.
      get { return _eyeshotEntity ?? (_eyeshotEntity = new List<Eyeshot.BlockReference>()); }
    }
  }

  public class CodeViewerGeometryEntity
  {
    public Models.Enums.EntityType Type { get; }
    public Eyeshot.Toolpath ToolpathEntity { get; }
    
    public CodeViewerGeometryEntity( Models.Enums.EntityType type ) {
      Type = type;
      // The toolpath starts with no motions, is colored by entity, and has line weight 1.5.
      ToolpathEntity = new Eyeshot.Toolpath( new List<Eyeshot.Toolpath.Motion>(), 0 ) {
        LayerName = type.ToString(), ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity, LineWeight = 1.5f };
    }
  }
}
