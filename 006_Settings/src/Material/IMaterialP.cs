
/*
 * Read-only plastic material data, which CreatExtruderP takes when building an extruder. It covers
 * filament diameter and extrusion multiplier, temperatures, retraction, coasting, wipe and z-hop
 * values, cooling and fan limits, and cost data.
 */
namespace Settings.Material {
	public interface IMaterialP {
		string Name { get; }
		string PlasticType { get; }
		string Color { get; }

		double FilamentDiameter { get; }
		int FilamentDiameterUM { get; }

		double ExtrusionMultiplierP { get; }
		int TemperaturePrint { get; }
		int TemperatureOnFLs { get; }

		/// <summary>
		/// Several lengths come twice, as a double and as a UM int, such as FirstLayersHeightMM and
		/// FirstLayersHeightUM.
		/// </summary>
		double FirstLayersHeightMM { get; }
		int FirstLayersHeightUM { get; }

		bool EnablePreheat { get; }
		int TemperaturePreheat { get; }
		int TemperatureWait { get; }

		int BedHeatupTemperature { get; }
		int BedHeatupOnFLs { get; }

		/// <summary>
		/// Retraction has separate lengths for travel and for extruder change, and separate minimum
		/// travels for crossing and for not crossing perimeters.
		/// </summary>
		int RetractionSpeed { get; }
		double RetractionLengthOnTravel { get; }
		double RetractionLengthOnChangingExtruder { get; }
		double RetractMinimumTravelOnCrossing { get; }
		double RetractMinimumTravelNoCrossing { get; }
		double CoastBeforeRetractLength { get; }
		int CoastBeforeRetractLengthUM { get; }
		double WipeNozzleLength { get; }
		int WipeNozzleLengthUM { get; }

		int ExtraSpeedP { get; }
		double ExtraLengthP { get; }
		double ExtraLengthPOnToolChange { get; }

		double ZHopP { get; }
		int ZHopPUM { get; }

		bool EnablePrintCooling { get; }
		double FirstLayersFanHeightMM { get; }
		int FirstLayersFanHeightUM { get; }
		int FirstLayersFanSpeed { get; }
		int MinimumFanSpeed { get; }
		int MaximumFanSpeed { get; }
		double MinLayerTimeForCooling { get; }

		double Density { get; }
		double CostPerSpool { get; }
		double SpoolWeight { get; }
		string Description { get; }
		int Version { get; }



	}
}
