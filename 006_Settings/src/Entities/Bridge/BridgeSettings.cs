/*
 * Holds two bridge settings, a speed and a fan speed percentage. It copies them into a value-type
 * memento and reads them back, so callers can save the pair and restore it later. SetDefault
 * resets them to 20 and 100.
 */
using Aura.Engine.Util;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Entities.Bridge
{
    /// <summary>
    /// A memento is a struct, so it is copied on assignment. A snapshot returned by CreateMemento
    /// therefore keeps its values when the settings change afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct BridgeSettingsMemento
    {
        public int Speed { get; set; }
        public int BridgeFanSpeedPercent { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class BridgeSettings : IBridgeSettings
    {
        private int _speed;
        private int _bridgeFanSpeedPercent;
        
        public int Speed
        {
            get => _speed;
            set => _speed = value;
        }

        public int BridgeFanSpeedPercent { get => _bridgeFanSpeedPercent; set => _bridgeFanSpeedPercent = value; }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            Speed = 20;
            BridgeFanSpeedPercent = 100;
        }

        public BridgeSettingsMemento CreateMemento()
        {
            BridgeSettingsMemento bridgeSettingsMemento = new BridgeSettingsMemento();
            bridgeSettingsMemento.Speed = Speed;
            bridgeSettingsMemento.BridgeFanSpeedPercent = BridgeFanSpeedPercent;
            return bridgeSettingsMemento;
        }

        public void LoadMemento(BridgeSettingsMemento memento)
        {
            Speed = memento.Speed;
            BridgeFanSpeedPercent = memento.BridgeFanSpeedPercent;
        }
    }
}
