using Settings.Memento;
using Settings.Printer;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Aura.Engine.Util.Extensions;

namespace Settings.Entities.Skirt
{
	/// <summary>
	/// Defines the settings for a skirt around a print
	/// </summary>
	public class SkirtSettings : ISkirtSettings
	{
		/// <summary>
		/// Holds the first-layer thickness in microns, used as layer height, not a width.
		/// </summary>
		private readonly int _fLWidth;
		private readonly IExtruderPMemento _extruderMemento;
		private readonly IMaterialPMemento _materialMemento;
		private readonly IExtrusionCalculator _extrusionCalculator;
		private readonly IBrimSettingsMemento _brimSettingsMemento;
		private readonly bool _generateBrim;
		private readonly ISessionMemento _sessionMemento;

		/// <summary>
		/// When false the constructor returns early, leaving width, speed, loops, distance and
		/// filament use at their defaults.
		/// </summary>
		private readonly bool _generateSkirt;
		/// <summary>
		/// Whether or not to generate the skirt
		/// </summary>
		public bool GenerateSkirt => _generateSkirt;

		/// <summary>
		/// Derived value, recomputed only when EWUM actually changes.
		/// </summary>
		private double _extrusionFilamentPerMM;
		/// <summary>
		/// The filament extruded per mm, based on the skirt
		/// </summary>
		public double ExtrusionFilamentPerMM { get { return _extrusionFilamentPerMM; } private set { _extrusionFilamentPerMM = value; } }

		private int _ewUM;
		/// <summary>
		/// The Extrusion Width for the skirt, in um
		/// </summary>
		public int EWUM
		{
			get { return _ewUM; }
			private set
			{
				// Skipping equal values avoids a recalculation; it also means an EWUM of 0 never
				// triggers one.
				if (_ewUM == value) return;
				_ewUM = value;
				CalculateExtrusionFilamentPerMM();
			}
		}

		private int _speed;
		/// <summary>
		/// The speed to extrude the skirt, in mm/s
		/// </summary>
		public int Speed { get { return _speed; } private set { _speed = value; } }

		private double _distance;
		/// <summary>
		/// The distance from the print to draw the skirt, in mm
		/// </summary>
		public double Distance { get { return _distance; } private set { _distance = value; } }

		/// <summary>
		/// The distance from the model to the skirt, in um
		/// </summary>
		public int DistanceUM => (int)(Distance * 1000);

		/// <summary>
		/// Total amount of loops for the skirt
		/// </summary>
		[ExcludeFromCodeCoverage]
		public int Loops { get; set; }

		/// <summary>
		/// Extruder to use for the skirt
		/// </summary>
		public IExtruderP Extruder { get; private set; }

		/// <summary>
		/// Creates a new instance. The printer used must not be a layup printer.
		/// </summary>
		/// <param name="calculator"></param>
		/// <param name="session"></param>
		/// <param name="extruder"></param>
		public SkirtSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator)
		{
			// Stored before the early return so GenerateSkirt and Extruder are set even when no
			// skirt is made.
			_sessionMemento = session;
			_extrusionCalculator = calculator;

			Extruder = extruder;
			_generateSkirt = _sessionMemento.Profile.GlobalVariableSettingsMemento.TrueGenerateSkirt;

			if (_generateSkirt == false) return;

			_brimSettingsMemento = _sessionMemento.Profile.BrimSettingsMemento;
			_generateBrim = _sessionMemento.Profile.GlobalVariableSettingsMemento.TrueGenerateBrim;

			// SingleOrDefault throws if two extruders share the id; no match leaves the memento
			// null and CalculateEW then throws.
			var extruderPMemento = _sessionMemento.Printer.ExtrudersP.SingleOrDefault(x => x.TrueExtruderIndex == extruder.ExtruderIndex);
			_extruderMemento = extruderPMemento;
			// Takes the first material entry for the extruder; a missing one leaves
			// _materialMemento null.
			var extruderPMaterial = _sessionMemento.ExtrudersPMaterials.FirstOrDefault(x => x.Index == extruder.ExtruderIndex);
			_materialMemento = extruderPMaterial?.Material;

			// Must be set before CalculateEW, since setting EWUM immediately computes filament use
			// from this layer height.
			_fLWidth = _sessionMemento.Profile.GlobalSettingsMemento.TrueFLThickness.ToUM();
			Speed = _sessionMemento.Profile.GlobalSettingsMemento.TrueFLSpeed;
			Loops = _sessionMemento.Profile.SkirtSettingsMemento.TrueLoops;

			// Runs after the mementos are resolved, as it reads the nozzle diameter and indirectly
			// the material.
			CalculateEW();
			Distance = _sessionMemento.Profile.SkirtSettingsMemento.TrueDistance;
		}

		private void CalculateEW()
		{
			// Width comes from a fixed factor 1.35 applied with the nozzle diameter in microns.
			EWUM = _extrusionCalculator.GetEWPlasticUM(1.35, _extruderMemento.TrueNozzleDiameter.ToUM());
		}

		private void CalculateExtrusionFilamentPerMM()
		{
			// Material and skirt extrusion multipliers are multiplied, e.g. 1.1 and 0.9 give 0.99.
			ExtrusionFilamentPerMM = _extrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(
				ewUM: EWUM,
				extrusionMultiplier: _materialMemento.TrueExtrusionMultiplierP * _sessionMemento.Profile.SkirtSettingsMemento.TrueExtrusionMultiplierP,
				filamentDiameterUM: _materialMemento.TrueFilamentDiameter.ToUM(),
				layerThicknessUM: _fLWidth);
		}

	}
}
