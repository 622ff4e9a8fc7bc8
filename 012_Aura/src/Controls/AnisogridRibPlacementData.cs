/*
 * Holds one AnisogridRibPlacement value together with its caption string.
 */
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace Aura.Controls
{
    public class AnisogridRibPlacementData
    {
        public AnisogridRibPlacement AnisogridRibPlacement { get; set; }
        public string AnisogridRibPlacementCaption { get; set; }
    }
}
