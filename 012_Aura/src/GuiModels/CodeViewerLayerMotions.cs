/*
 * Pairs a travel range with an optional move range of motion indices, each tagged with a block
 * type.
 */
namespace Aura.GuiModels
{
  public class CodeViewerLayerMotions
  {
    public MotionStyleRange TravelStyleRange { get; set; }
    public MotionStyleRange MoveStyleRange { get; set; }
  }

  public class MotionStyleRange
  {
    public int StartIndex { get; set; }
    public int EndIndex { get; set; }
    public string BlockType { get; set; }
  }
}
