/*
 * Immutable pair of an extruder slot index and name, set once in the constructor and read through
 * getters; EntityPrintData builds one per entity.
 */
using System;

namespace SettingsDB.Settings.PrintSettings
{
    public class ExtruderPrintData
    {
        private readonly int _index;
        private readonly string _name;

        public int Index
        {
            get { return _index; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ExtruderPrintData(int index, string name)
        {
            _index = index;
            _name = name;
        }
    }
}
