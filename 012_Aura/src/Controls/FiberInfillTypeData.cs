/*
 * Holds one fiber infill type value together with its caption string.
 */
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace Aura.Controls
{
    public class FiberInfillTypeData
    {
        public FiberInfillType InfillType { get; set; }
        public string InfillTypeCaption { get; set; }
    }
}
