using System;
using System.ComponentModel;

namespace SettingsDB.Settings
{
    /// <summary>
    /// A settings record of the store: a GUID key, and whether it is a temporary copy.
    /// Implemented by BaseSettings and BaseSettingsContainer.
    /// </summary>
    public interface IBaseSettings : INotifyPropertyChanged
    {
        Guid GUID { get; }

        bool IsTemp { get; set; }

        void SetGuid(Guid guid);

        void FillFrom(IBaseSettings settings);

        bool EqualsWithoutTemp(object obj);

        void SyncEdition();
    }

    /// <summary>
    /// A record stored under a parent record (BaseSettingsWithParent).
    /// </summary>
    public interface IBaseSettingsWithParent : IBaseSettings
    {
        Guid ParentGUID { get; set; }
    }

    public interface IBaseSettingsWithName : IBaseSettings
    {
        ValueGeneric.ValueSimple<string> Name { get; }
    }

    /// <summary>
    /// The update side of BaseSettings: filling from another record and the downgrade check.
    /// </summary>
    public interface IBaseSettingsUpdate
    {
        bool CheckDowngradeSettings();

        void FillFromAndSetToBaseAndOverride(IBaseSettings settings);

        void FillFromAndSetToOverride(IBaseSettings settings);

        int GetVersion();
    }

    /// <summary>
    /// A record that carries the approval flag of the factory settings.
    /// </summary>
    public interface IBelmetoApproved
    {
        ValueGeneric.ValueSimple<bool> IsBelmetoApproved { get; }
    }

    /// <summary>
    /// A record bound to the edition package it was made under.
    /// </summary>
    public interface ILicensedSettings
    {
        LM.Enums.EditionPackage EditionPackage { get; }
    }

    /// <summary>
    /// A plastic or composite extruder of a printer.
    /// </summary>
    public interface IExtruder : IBaseSettingsWithParent, IBaseSettingsWithName
    {
        ValueGeneric.ValueMaxMin<double> OffsetX { get; }

        ValueGeneric.ValueMaxMin<double> OffsetY { get; }

        ValueGeneric.ValueMaxMin<double> OffsetZ { get; }

        ValueGeneric.ValueMaxMin<double> HeatupSpeed { get; }

        ValueGeneric.ValueSimple<bool> HasFan { get; }

        ValueGeneric.ValueMaxMin<int> FanIndex { get; }
    }

    /// <summary>
    /// A plastic or composite material.
    /// </summary>
    public interface IMaterial : IBaseSettingsWithName
    {
        ValueGeneric.ValueSimple<bool> EnablePrintCooling { get; }
        int FirstLayersHeightUM { get; }
        ValueGeneric.ValueMaxMin<int> TemperaturePrint { get; }
        ValueGeneric.ValueMaxMin<int> TemperatureOnFLs { get; }
        ValueGeneric.ValueSimple<bool> EnablePreheat { get; }
        ValueGeneric.ValueMaxMin<double> ExtraLengthPOnToolChange { get; }
        ValueGeneric.ValueMaxMin<double> RetractionLengthOnTravel { get; }
        ValueGeneric.ValueMaxMin<int> TemperaturePreheat { get; }
        ValueGeneric.ValueMaxMin<int> TemperatureWait { get; }
        ValueGeneric.ValueMaxMin<int> BedTemperature { get; }
        ValueGeneric.ValueMaxMin<int> BedTemperatureOnFLs { get; }
        ValueGeneric.ValueMaxMin<int> ChamberTemperature { get; }
    }
}
