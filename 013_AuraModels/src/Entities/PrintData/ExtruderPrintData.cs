/*
 * Names an extruder by its slot index and name. Both values are fixed when the object is built.
 */
namespace Aura.Models.Entities.PrintData
{
    public class ExtruderPrintData
    {
        public int Index => _index;

        public string Name => _name;

        private readonly int _index;

        private readonly string _name;

        public ExtruderPrintData(int index, string name)
        {
            _index = index;
            _name = name;
        }
    }
}
