/*
 * Immutable record of a feeder's index and FeederType, both fixed by the constructor, which takes
 * the index first and then the type.
 */
using SettingsDB.Enums;
using Aura.Models.Enums;
using System;

namespace SettingsDB.Settings.PrintSettings
{
    public class FeederData
    {
        private readonly FeederType _type;
        private readonly int _index;

        public FeederType Type
        {
            get { return _type; }
        }

        public int Index
        {
            get { return _index; }
        }

        public FeederData(int index, FeederType feederType)
        {
            _index = index;
            _type = feederType;

        }

    }
}
