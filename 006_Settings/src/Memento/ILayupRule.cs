/*
 * Declares a bindable contract for a layup rule: fiber generation flags, perimeter counts, infill
 * percent and type, and grid geometry for the rhombic, isogrid and anisogrid patterns. Each
 * setting is a nullable, settable value paired with a read-only, non-nullable True member. The
 * True members carry Json.NET's JsonIgnore attribute, while the nullable values and AngleList do
 * not. Fiber angles are stored as a single string rather than a list, and two methods sit beside
 * that string: one returning a bool and one returning a List<int>.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Newtonsoft.Json;

using Settings.Entities.Infill;
using Aura.Models.Enums;


namespace Settings.Memento;
public interface ILayupRule : INotifyPropertyChanged
{
    /// <summary>
    /// JsonIgnore tells Json.NET to skip this computed member, so serialization keeps only the
    /// nullable setting beside it.
    /// </summary>
    [JsonIgnore]
    bool TrueUseLayupRules { get; }
    bool? UseLayupRules { get; set; }

    bool? GenerateFiberPerimeters { get; set; }
    [JsonIgnore]
    bool TrueGenerateFiberPerimeters { get; }

    bool? GenerateFiberInfill { get; set; }
    [JsonIgnore]
    bool TrueGenerateFiberInfill { get; }

    int? Inset0Count { get; set; }
    [JsonIgnore]
    int TrueInset0Count { get; }

    int? InsetXPOnlyCount { get; set; }
    [JsonIgnore]
    int TrueInsetXPOnlyCount { get; }

    int? OuterPlasticWhenFiberCount { get; set; }
    [JsonIgnore]
    int TrueOuterPlasticWhenFiberCount { get; }

    int? InnerPlasticWhenFiberCount { get; set; }
    [JsonIgnore]
    int TrueInnerPlasticWhenFiberCount { get; }

    int? InsetFOuterCount { get; set; }
    [JsonIgnore]
    int TrueInsetFOuterCount { get; }

    int? InsetFInnerCount { get; set; }
    [JsonIgnore]
    int TrueInsetFInnerCount { get; }

    int? InfillCPercent { get; set; }
    [JsonIgnore]
    int TrueInfillCPercent { get; }

    FiberInfillType? FiberInfillType { get; set; }
    [JsonIgnore]
    FiberInfillType TrueFiberInfillType { get; }

    /// <summary>
    /// AngleList has no True counterpart and is a string rather than numbers. Callers that need
    /// integers therefore use GetTrueAngles, and CheckAngleList gives a bool result about the list.
    /// </summary>
    string AngleList { get; set; }
    bool CheckAngleList();
    List<int> GetTrueAngles();

    int? RombicGridFirstRibAngle { get; set; }
    [JsonIgnore]
    int TrueRombicGridFirstRibAngle { get; }

    int? RombicGridSecondRibAngle { get; set; }
    [JsonIgnore]
    int TrueRombicGridSecondRibAngle { get; }

    int? RombicGridDensity { get; set; }
    [JsonIgnore]
    int TrueRombicGridDensity { get; }

    int? IsogridOrientation { get; set; }
    [JsonIgnore]
    int TrueIsogridOrientation { get; }

    int? IsogridDensity { get; set; }
    [JsonIgnore]
    int TrueIsogridDensity { get; }

    int? AnisogridOrientation { get; set; }
    [JsonIgnore]
    int TrueAnisogridOrientation { get; }

    int? AnisogridAngleBetweenMainRibs { get; set; }
    [JsonIgnore]
    int TrueAnisogridAngleBetweenMainRibs { get; }

    int? AnisogridDensity { get; set; }
    [JsonIgnore]
    int TrueAnisogridDensity { get; }

    void SetDefault();
}
