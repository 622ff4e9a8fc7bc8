/*
 * String constants naming code blocks: two extrude variants, retract and cut.
 */
namespace Aura.Util
{
    public static class CodeBlockNames
    {
        public const string EXTRUDE_P = "ExtrudeP";
        public const string EXTRUDE_PF = "ExtrudePF";
        public const string RETRACT = "Retract";
        public const string CUT = "Cut";
    }
}
