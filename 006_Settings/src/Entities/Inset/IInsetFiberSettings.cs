/*
 * Read-only settings for fiber perimeters: extrusion and width, outer and inner counts, arc
 * limits, lengths for start, slowing and tension, and the composite extruder.
 */
using Settings.Printer;

namespace Settings.Entities.Inset {
	public interface IInsetFiberSettings {
		bool GenerateFiberPerimeters { get; }
		double ExtrusionFiberPerMM { get; }
		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }

		double ExtrusionFiberRegularPercent { get; }
		int EWUM { get; }
		double SpeedCoefficient { get; }
		int OuterCount { get; }
		int InnerCount { get; }

		/// <summary>
		/// Speed limits come in start, normal and finish groups, each with max, min and min-limit
		/// values.
		/// </summary>
		int StartMaxSpeed { get; }
		int StartMinSpeed { get; }
		int StartMinLimitSpeed { get; }

		int NormalMaxSpeed { get; }
		int NormalMinSpeed { get; }
		int NormalMinLimitSpeed { get; }

		int FinishMinSpeed { get; }
		int FinishMinLimitSpeed { get; }
		int FinishMaxSpeed { get; }

		double MinRadius { get; }
		double MaxArcSegmentLength { get; }

		double StartLength { get; }
		double SlowLength { get; }
		double TensionLength { get; }
		double PlasticAfterCutCoeff { get; }

		IExtruderPF Extruder { get; }
	}
}
