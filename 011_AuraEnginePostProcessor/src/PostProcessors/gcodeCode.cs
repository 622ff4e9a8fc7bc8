namespace Aura.Engine.PostProcessor.PostProcessors
{
    /// <summary>
    /// G-code pieces that <see cref="PostProcessorSk3"/> builds its lines from. The line pieces
    /// follow the Marlin output (an axis letter with a leading space, the feed word "F"); the
    /// layer lines are comments, and the time-left line opens the quote that the caller closes.
    /// </summary>
    internal static class gcodeCode
    {
        internal const string LinearMove = "G1";
        internal const string XComponent = " X";
        internal const string YComponent = " Y";
        internal const string ZComponent = " Z";
        internal const string Space = " ";
        internal const string SetSpeed = "F";
        internal const string NewLine = "\n";

        /// <summary>{0}: layer number.</summary>
        internal const string CurrentLayer = ";LAYER:{0}";
        internal const string TimeLeft = ";TIME_LEFT:\"";
        /// <summary>{0}: layer number.</summary>
        internal const string EndLayerComment = ";END_LAYER_CHANGE:{0}";
        /// <summary>{0}: layer count.</summary>
        internal const string LayersCountComment = ";LAYER_COUNT:{0}";
    }
}
