/*
 * Bridge speed and fan percent, with a memento pair to snapshot and restore them.
 */
namespace Settings.Entities.Bridge {
	public interface IBridgeSettings {
		[Advanced]
		int Speed { get; set; }

		[Advanced]
		int BridgeFanSpeedPercent { get; set; }

		BridgeSettingsMemento CreateMemento();
		void LoadMemento(BridgeSettingsMemento memento);
	}
}
