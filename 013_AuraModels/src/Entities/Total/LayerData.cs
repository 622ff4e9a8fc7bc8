/*
 * Value type pairing a layer's height in micrometres, its micro and macro indices, the settings
 * set in force and its LayerEntity. Copies are independent, so setting LayerEntity on a copy
 * leaves the original unchanged.
 */
using Aura.Models.Entities.Builders;
using System;

namespace Aura.Models.Entities.Total {
	public struct LayerData {
		public readonly SettingsSetTotal SettingsSet { get; }
		public int AbsoluteZUM { get; private set; }
		public readonly int MicroLayerIndex { get; }
		public readonly int MacroLayerIndex { get; }
		public LayerEntity LayerEntity { get; set; }
		public LayerData(
				double absoluteZmm,
				int microLayerIndex,
				int macroLayerIndex,
				SettingsSetTotal settingsSet,
				LayerEntity layerEntity) {
			// Convert.ToInt32 rounds to the nearest integer, so 0.2 mm still becomes 200 µm when
			// floating-point error leaves the product slightly off.
			AbsoluteZUM = Convert.ToInt32(absoluteZmm * 1000);
			MicroLayerIndex = microLayerIndex;
			SettingsSet = settingsSet;
			MacroLayerIndex = macroLayerIndex;
			LayerEntity = layerEntity;
		}
		public LayerData(int absoluteZum, int microLayerIndex, int macroLayerIndex, SettingsSetTotal settingsSet, LayerEntity layerEntity) {
			AbsoluteZUM = absoluteZum;
			MicroLayerIndex = microLayerIndex;
			LayerEntity = layerEntity;
			MacroLayerIndex = macroLayerIndex;
			SettingsSet = settingsSet;
		}
		public override string ToString() => LayerEntity.ToString();
	}
}
