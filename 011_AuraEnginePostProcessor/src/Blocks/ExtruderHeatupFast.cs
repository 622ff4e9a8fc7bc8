/*
 * Records a target temperature for the extruder in one slot and does not override the time
 * estimate.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public  class ExtruderHeatupFast : SlotIndexBlock
    {
         private readonly int _temperature;
        public int Temperature => _temperature;

        public ExtruderHeatupFast(int slotIndex, int temperature)
            : base(slotIndex)
        {
            _temperature = temperature;
        }
    }
}
