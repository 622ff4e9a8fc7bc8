/*
 * Immutable record holding one part with its layup rules, mask parts and enable flags.
 */
using Aura.Models.Entities.Project;
using Aura.Models.Enums;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Project;

/// <summary>
/// Type is written as its enum member name rather than a number.
/// </summary>
public record PartDTO(Guid Id, string Name, [property: JsonConverter(typeof(StringEnumConverter))] ModelType? Type, string Model,
    List<LayupRuleDTO> LayupRules, List<MaskPartDTO> MaskParts, bool IsEnabled, bool IsLayupsEnabled, bool IsMasksEnabled);
