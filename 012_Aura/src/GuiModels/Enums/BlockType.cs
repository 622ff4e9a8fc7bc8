namespace Aura.Models.Enums
{
    /// <summary>
    /// The kinds of G-code geometry the code viewer draws; each name is also the viewer layer or
    /// motion style that holds that kind.
    /// </summary>
    public enum BlockType
    {
        Travel,
        MoveP,
        MoveF,
        ExtrudeP,
        ExtrudePF,
        Retract,
        Cut,
        ToolPathSimulator,
        ToolPathRapidToNext
    }
}
