/*
 * Groups a list of CompositeDTO entries into one record value.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// Record equality compares the Items list by reference, not by contents.
/// </summary>
public record CompositeDTOs(List<CompositeDTO> Items);
