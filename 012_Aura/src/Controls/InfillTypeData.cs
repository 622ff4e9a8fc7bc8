/*
 * Holds one infill type value together with its caption string.
 */
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace Aura.Controls
{
    public class InfillTypeData
    {
        public InfillType InfillType { get; set; }
        public string InfillTypeCaption { get; set; }
    }
}
