/*
 * Text markers and regular expressions for matching G-code comments, moves and their coordinate
 * values.
 */
namespace Aura.Util
{
    public static class RegularExpressionPatterns
    {
        public const string REGEX_CUT_PATTERN_COMMENT = @"; Start to cut";
        public const string REGEX_EXCHANGE_PATTERN_COMMENT = @"; switch extruder type to:";
        public const string REGEX_CURRENT_LAYER_PATTERN_COMMENT = @"; LAYER:";
        public const string REGEX_CURRENT_MACRO_LAYER_PATTERN_COMMENT = @"; MACROLAYER:";
        public const string REGEX_RETRACT_PATTERN_COMMENT = @"; Retract";
        public const string REGEX_SESSION_INFO_COMMENT = @";SESSION";
        public const string REGEX_PRINTER_INFO_COMMENT = @";PRINTINFO";
        /// <summary>
        /// Matches G0 or G1 only when no extrusion letter follows anywhere on the line; "G1 X10 Y5"
        /// matches, "G1 X10 E0.5" does not.
        /// </summary>
        public const string REGEX_JUMP_PATTERN = @"^(G[01])(?!.*(?:E|V|U|EA|EB|EC|ED|EE|EF))";
        public const string REGEX_EXTRUDE_PATTERN = @"^G1";
        /// <summary>
        /// X and Y are each optional and may carry "="; "G1 X12.5 Y3" captures "12.5" and "3".
        /// </summary>
        public const string REGEX_XY_VALUE_PATTERN = @"(?:G[01] )(?:X=?(\d+\.?\d*))?[\s]*(?:Y=?(\d+\.?\d*))?";
        public const string REGEX_Z_SHIFT_PATTERN = @"^(?:G[01] Z=?(\d+\.?\d*))(?:\s+[A-Z]=?\d+(?:\.\d+)?)*";
        /// <summary>
        /// Captures only integer digits, so "F1500.5" yields "1500".
        /// </summary>
        public const string REGEX_F_VALUE_PATTERN = @"F=?(\d+)";
    }
}
