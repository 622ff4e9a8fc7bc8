namespace Aura.GuiModels.Enums
{
    /// <summary>
    /// What the code viewer shows of the sliced layers: the code blocks (moves, travels and the
    /// extrude, retract and cut markers) or the print geometry by feature.
    /// </summary>
    public enum BlockModes
    {
        BLOCKS,
        GEOMETRY
    }
}
