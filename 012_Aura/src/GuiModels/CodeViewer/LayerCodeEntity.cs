/*
 * Layer entry that adds a block type to name, color and visibility.
 */
using Aura.Models.Enums;
using System;

namespace Aura.GuiModels.CodeViewer
{
  public class LayerCodeEntity : LayerEntity
  {
    public BlockType Type { get; set; }
  }
}
