using System.Collections.Generic;
using SettingsDB.Settings;

namespace SettingsDB.Helpers
{
    /// <summary>
    /// Writes records to and reads them from a settings file (ExportImportHelper).
    /// </summary>
    public interface IExportImportHelper
    {
        void Export<T>(IEnumerable<T> settings, string path) where T : class, IBaseSettings;

        IList<T> Import<T>(string path) where T : class, IBaseSettings;

        void Update<T>(string path, T obj) where T : class, IBaseSettings;
    }

    /// <summary>
    /// Extrusion widths and extrusion per millimetre (ExtrusionCalculator).
    /// </summary>
    public interface IExtrusionCalculator
    {
        int GetEWPlasticUM(double coeff, int nozzleDiameterUM);

        int GetEWUMFL(double coeffToNormal, int ewUM);

        double GetExtrusionPlasticPerMMPlasticExtruder(int ewUM, double extrusionMultiplier, int filamentDiameterUM, int layerThicknessUM);

        double GetExtrusionPlasticPerMMCompositeExtruder(int layerThicknessUM, int ewUM, int fiberDiameterUM, int filamentDiameterUM, double extrusionMultiplier);
    }
}
