/*
 * Extruder contract for printing both plastic and fiber. It tracks current and total extrusion
 * amounts for each material, along with fiber cut data and nozzle-contact radii. Updates pass
 * deltas, and each material has a plain reset and a Full reset. It exposes the fiber and plastic
 * materials separately.
 */
using Newtonsoft.Json;

namespace Settings.Printer
{
    public interface IExtruderPF : IExtruder
    {
        #region
        double ExtrusionAmountPlastic { get; }
        double TotalExtrusionAmountPlastic { get; }
        double ExtrusionAmountFiber { get; }
        /// <summary>
        /// Unlike the plastic total, the fiber total is nullable, so a reader must handle the case
        /// where it has no value.
        /// </summary>
        double? TotalExtrusionAmountFiber { get; }
        double CutDistance { get; set; }
        /// <summary>
        /// CutDistance, FiberDelay and both nozzle-contact radii are doubles, and each has a
        /// read-only int UM companion.
        /// </summary>
        int CutDistanceUM { get; }
        double ExtraLengthF { get; }
        double FiberDelay { get; set; }
        int FiberDelayUM { get; }
        string CutCode { get; }
        double NozzleContactRadius { get; }
        int NozzleContactRadiusUM { get; }
        double NozzleContactRadiusExtended { get; }
        int NozzleContactRadiusExtendedUM { get; }
        Settings.Material.IMaterialF MaterialF { get; }
        Settings.Material.IMaterialP MaterialP { get; }

        void UpdateExtrusionAmountPlastic(double deltaExtrusionAmount);
        void UpdateExtrusionAmountFiber(double deltaExtrusionAmountMm);
        void ResetExtrusionPlastic();
        void ResetExtrusionFiber();
        void ResetExtrusionPlasticFull();
        void ResetExtrusionFiberFull();
        #endregion
    }
}
