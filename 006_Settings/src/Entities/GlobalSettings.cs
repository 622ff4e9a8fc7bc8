using Settings.Memento;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Entities
{
	/// <summary>
	/// Defines the global settings of a session
	/// </summary>
	public class GlobalSettings : IGlobalSettings
	{
		/// <summary>
		/// All values are copied once from the profile at construction; later profile edits do not
		/// reach this instance.
		/// </summary>
		private double _flewCoeffToNormal;
		/// <summary>
		/// FLEW Coeff To Normal
		/// </summary>
		public double FLEWCoeffToNormal { get { return _flewCoeffToNormal; } private set { _flewCoeffToNormal = value; } }

		/// <summary>
		/// Also read by SkirtSettings as the skirt layer height in microns, e.g. 0.1 mm becomes 100
		/// um.
		/// </summary>
		private double _flThickness;
		/// <summary>
		/// FLEW layer thickness in mm
		/// </summary>
		public double FLThickness { get { return _flThickness; } private set { _flThickness = value; } }

		/// <summary>
		/// FLEW layer thickness in um
		/// </summary>
		public int FLThicknessUM => (int)(FLThickness * 1000);

		/// <summary>
		/// The same profile speed is reused as the skirt speed.
		/// </summary>
		private int _flSpeed;
		/// <summary>
		/// FLEW extrusion speed in mm/s
		/// </summary>
		public int FLSpeed { get { return _flSpeed; } private set { _flSpeed = value; } }

		/// <summary>
		/// The UM form truncates, so 0.2999 mm gives 299 um rather than 300.
		/// </summary>
		private double _macroLayerHeight;
		/// <summary>
		/// Layer height for macro layer, in mm
		/// </summary>
		public double MacroLayerHeight { get { return _macroLayerHeight; } private set { _macroLayerHeight = value; } }

		/// <summary>
		/// Layer height for macro layer, in um
		/// </summary>
		public int MacroLayerHeightUM => (int)(MacroLayerHeight * 1000);

		private double _trimGapRatio;
		/// <summary>
		/// Trimming gap when processing with the trimmers
		/// </summary>
		public double TrimGapRatio { get { return _trimGapRatio; } private set { _trimGapRatio = value; } }

		/// <summary>
		/// Whether or not to do a Z-Hop at the start of each retract.
		/// </summary>
		public bool DoZHopWhenRetract { get; set; }

		/// <summary>
		/// Whether or not to avoid crossing perimeters
		/// </summary>
		public bool DoAvoidCrossingPerimeters { get; set; }

		/// <summary>
		/// Whether or not to generate a wipe tower
		/// </summary>
		public bool GenerateWipeTower { get; private set; }

		/// <summary>
		/// Whether or not to do retraction only when crossing perimeters
		/// </summary>
		public bool DoRetractOnlyWhenCrossingPerimeters { get; private set; }

		/// <summary>
		/// Whether or not to do retraction when a layer changes
		/// </summary>
		public bool DoRetractOnLayerChange { get; private set; }

		/// <summary>
		/// Whether or not to do coasting at the end when retracting
		/// </summary>
		public bool DoCoastBeforeRetract { get; private set; }

		/// <summary>
		/// Whether or not to do nozzle wipe in layers when switching tools
		/// </summary>
		public bool DoWipeNozzle { get; private set; }

		/// <summary>
		/// Minimum layer time in seconds
		/// </summary>
		public double MinLayerTimeForSlowing { get; private set; }

		/// <summary>
		/// Creates an instance based on the currenst selected Profile
		/// </summary>
		/// <param name="session"></param>
		public GlobalSettings(ISessionMemento session)
		{
			// Reads session.Profile and its mementos without null checks; a session lacking a
			// profile throws here.
			FLEWCoeffToNormal = session.Profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;
			FLThickness = session.Profile.GlobalSettingsMemento.TrueFLThickness;
			FLSpeed = session.Profile.GlobalSettingsMemento.TrueFLSpeed;
			MacroLayerHeight = session.Profile.GlobalSettingsMemento.TrueMacroLayerHeight;
			TrimGapRatio = session.Profile.GlobalSettingsMemento.TrueTrimGapRatio;
			// The two flags from here on without private setters can still be changed by callers
			// after construction.
			DoZHopWhenRetract = session.Profile.GlobalSettingsMemento.TrueDoZHop;
			DoAvoidCrossingPerimeters = session.Profile.GlobalSettingsMemento.TrueDoAvoidCrossingPerimeters;

			// Read from the variable-settings memento, unlike the other values, which come from
			// GlobalSettingsMemento.
			GenerateWipeTower = session.Profile.GlobalVariableSettingsMemento.TrueGenerateWipeTower;
			DoRetractOnlyWhenCrossingPerimeters = session.Profile.GlobalSettingsMemento.TrueDoRetractOnlyWhenCrossingPerimeters;
			DoRetractOnLayerChange = session.Profile.GlobalSettingsMemento.TrueDoRetractOnLayerChange;
			DoCoastBeforeRetract = session.Profile.GlobalSettingsMemento.TrueDoCoastAtEnd;
			DoWipeNozzle = session.Profile.GlobalSettingsMemento.TrueDoWipeNozzle;
			MinLayerTimeForSlowing = session.Profile.GlobalSettingsMemento.TrueMinLayerTimeForSlowing;
		}
	}
}
