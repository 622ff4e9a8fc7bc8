/*
 * Records one fan by its fixed index, together with a power percentage that starts at 0 and
 * changes only through UpdateFanPercent.
 */
using System;

namespace SettingsDB.Settings.PrintSettings
{
    public class FanData
    {
        private readonly int _index;
        private int _powerPercent;

        public int Index
        {
            get { return _index; }
        }

        public int PowerPercent
        {
            get { return _powerPercent; }
            private set { _powerPercent = value; }
        }

        public FanData(int index)
        {
            _index = index;
        }

        public void UpdateFanPercent(int percent)
        {
            // Stores the value as given; no clamp to 0–100 is applied.
            PowerPercent = percent;
        }

    }
}
