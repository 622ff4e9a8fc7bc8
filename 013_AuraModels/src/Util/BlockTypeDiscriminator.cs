/*
 * Lists the post-processing block kinds in alphabetical order. Each member's implicit value is its
 * position, from Acceleration at 0 to Unparking at 31.
 */
namespace Aura.Models.DTO.Engine
{
    /// <summary>
    /// Tells which post-processing block class a PPBlockDTO carries, so its Value can be cast.
    /// </summary>
    public enum BlockTypeDiscriminator
    {
        /// <summary>
        /// Adding a member anywhere but the end renumbers every member after it.
        /// </summary>
        Acceleration,
        BedHeatupFast,
        BedHeatupSlow,
        ChamberHeatupFast,
        ChamberHeatupSlow,
        ChangeExtruder,
        Comment,
        CurrentEntityType,
        CurrentLayer,
        CurrentMacroLayer,
        CustomText,
        Cut,
        Delay,
        EndReinforcedPolygon,
        Extrude,
        ExtruderHeatupFast,
        ExtruderHeatupSlow,
        FanOn,
        Home,
        Jerk,
        LayersCount,
        Move,
        Parking,
        ResetExtrusion,
        Retract,
        SetAbsolutePositioning,
        SetExtruderMode,
        SetUnitsToMM,
        StartReinforcedPolygon,
        SynchronizeMotions,
        Travel,
        Unparking,
    }
}
