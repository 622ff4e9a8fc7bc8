/*
 * Bundles a list of PlasticDTO items into one record value.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// Record equality compares Items by list reference, not element contents.
    /// </summary>
    public record PlasticDTOs(List<PlasticDTO> Items);
}
