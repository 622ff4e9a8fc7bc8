/*
 * Plastic-only extruder that adds nozzle diameter, a material, its memento and current and total
 * plastic extrusion amounts.
 */
namespace Settings.Printer
{
    public interface IExtruderP : IExtruder
    {
        double NozzleDiameter { get; set; }
        int NozzleDiameterUM { get; }
        double ExtrusionAmountPlastic { get; }
        double TotalExtrusionAmountPlastic { get; }
        Settings.Material.IMaterialP Material { get; }
        Settings.Memento.IExtruderPMemento ExtruderPMemento { get; }

        /// <summary>
        /// Takes a delta rather than an absolute amount. The plain reset and the Full reset are
        /// separate methods.
        /// </summary>
        void UpdateExtrusionAmountPlastic(double deltaExtrusionAmountMm);
        void ResetExtrusionPlastic();
        void ResetExtrusionPlasticFull();
    }
}
