namespace Aura.Models.Entities.Project;

/// <summary>
/// Toolpath step
/// </summary>
public class ToolpathStep
{
    /// <summary>
    /// X coordinate of start point of step
    /// </summary>
    public double X { get; set; }
    /// <summary>
    /// Y coordinate of start point of step
    /// </summary>
    public double Y { get; set; }
    /// <summary>
    /// Z coordinate of start point of step
    /// </summary>
    public double Z { get; set; }
    /// <summary>
    /// Index of layer of the step
    /// </summary>
    public int LayerIndex { get; set; }
    /// <summary>
    /// Index of line to which step is
    /// </summary>
    public int LineIndex { get; set; }
    /// <summary>
    /// Semantic type of line to which step is
    /// </summary>
    public int LineType { get; set; }

    /// <summary>
    /// ToolpathStep constructor
    /// </summary>
    /// <param name="x">X - coordinate</param>
    /// <param name="y">Y - coordinate</param>
    /// <param name="z">Z - coordinate</param>
    /// <param name="layerIndex">Index of layer of the step</param>
    /// <param name="lineIndex">Index of line to which step is</param>
    /// <param name="lineType">Semantic type of line to which step is</param>
    public ToolpathStep(double x, double y, double z, int layerIndex, int lineIndex, int lineType)
    {
        // Values are stored as given, without range checks. A step stores only its start point, so
        // a segment's end is the next step's start. LayerIndex, LineIndex and LineType are plain
        // integers whose meaning rests with the caller.
        X = x;
        Y = y;
        Z = z;
        LayerIndex = layerIndex;
        LineIndex = lineIndex;
        LineType = lineType;
    }
}
