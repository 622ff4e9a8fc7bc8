/*
 * Common extruder contract covering the index, X, Y and Z offsets, fan presence and index,
 * temperature and heat-up speed.
 */
namespace Settings.Printer
{
    public interface IExtruder
    {
        #region Coordinates & Index & Temperature & Speed
        /// <summary>
        /// The index, temperature and heat-up speed can be set, while the offsets and fan data are
        /// read-only.
        /// </summary>
        int ExtruderIndex { get; set; }
        double OffsetX { get; }
        double OffsetY { get; }
        double OffsetZ { get; }
        bool HasFan { get; }
        int FanIndex { get; }
        int Temperature { get; set; }
        double HeatupSpeed { get; set; }
        #endregion
    }
}
