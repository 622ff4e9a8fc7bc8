namespace Aura.Engine.Util
{
    /// <summary>
    /// Numbers of the printer's extruders: the plastic extruder comes first, the fiber
    /// (composite) extruder after it.
    /// </summary>
    public static class Constants
    {
        public const int PlasticExtruder = 0;
        public const int FiberExtruder = 1;
    }
}
