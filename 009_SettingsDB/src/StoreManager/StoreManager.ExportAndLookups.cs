/*
 * Exports settings together with their child records, and provides lookups that link printers,
 * extruders, materials, profiles and sessions. Printer and profile exports first drop temp copies
 * that share a GUID with another item, then write the parent and, for each parent, its child
 * settings (extruders, slots, slot-extruder-material links, or profile-material links) to the same
 * path. The lookups read the factory's setting stores and mostly match records on both GUID and
 * IsTemp, so a temp copy and a saved copy of one item are kept apart.
 */
using Aura.Util.Extensions;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SettingsDB.StoreManager
{
  public partial class StoreManager
  {
    /// <summary>
    /// Wraps a single item in a list so it goes through the same type dispatch as a list export.
    /// </summary>
    protected virtual void Export<TModel>(TModel item, string path) where TModel : class, IBaseSettings
    {
      Export(new List<TModel>() { item }, path);
    }

    /// <summary>
    /// Dispatches on the runtime type argument. Child types such as extruders, slots and link
    /// records reach the final helper call unfiltered, so the graph exports below do not recurse
    /// further.
    /// </summary>
    protected virtual void Export<TModel>(IList<TModel> items, string path) where TModel : class, IBaseSettings
    {
      if (typeof(TModel) == typeof(PrinterSettings)) //PrinterSettings multiple export
      {
        // Printers are de-duplicated before the graph export, so a removed temp copy also takes
        // none of its children with it.
        var printers = this.FilterNonTempDuplicates(items, path);
        ExportPrinterGraph(printers, path);
        return;
      }
      else if (typeof(TModel) == typeof(ProfileSettings))  //ProfileSettings + PMSettings multiple export
      {
        var profiles = this.FilterNonTempDuplicates(items, path);
        ExportProfileGraph(profiles, path);
        return;
      }
      else if (typeof(TModel) == typeof(PlasticSettings) || typeof(TModel) == typeof(CompositeSettings)) //single materials multiple export
      {
        var filtered = this.FilterNonTempDuplicates(items, path);
        _factory.ExportImportHelper.Export(filtered, path);
        return;
      }
      _factory.ExportImportHelper.Export(items, path);
    }



    /// <summary>
    /// Writes the printers first, then each printer's extruders and slots, then the
    /// slot-extruder-material links that point at those extruders.
    /// </summary>
    private void ExportPrinterGraph<TModel>(IList<TModel> items, string path) where TModel : class, IBaseSettings
    {
      _factory.ExportImportHelper.Export(items, path);

      // All links are read once, outside the loop, and then filtered for each printer.
      var semStore = _factory.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll();

      foreach (var printer in items.Cast<PrinterSettings>())
      {
        var extPToExport = _factory.GetSettingStore<ExtruderPSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList();
        var extCToExport = _factory.GetSettingStore<ExtruderCSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList();
        var slotSettings = _factory.GetSettingStore<SlotSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList();

        Export(extPToExport, path);
        Export(extCToExport, path);
        Export(slotSettings, path);

        var semToExport = new List<SlotExtruderMaterialSetting>();
        // A link is kept only if its extruder GUID and IsTemp flag both match an extruder exported
        // for this printer, so links of another printer's temp copy are left out.
        semToExport.AddRange(semStore.Where(x => x.ExtruderPGuid.HasValue && extPToExport.Any(y => y.GUID == x.ExtruderPGuid && y.IsTemp == x.IsTemp)));
        semToExport.AddRange(semStore.Where(x => x.ExtruderCGuid.HasValue && extCToExport.Any(y => y.GUID == x.ExtruderCGuid && y.IsTemp == x.IsTemp)));

        Export(semToExport, path);
      }
    }

    /// <summary>
    /// Profile-material links are matched on both profile GUID and IsTemp, and the full PMSettings
    /// store is re-read for each profile.
    /// </summary>
    private void ExportProfileGraph<TModel>(IList<TModel> items, string path) where TModel : class, IBaseSettings
    {
      _factory.ExportImportHelper.Export(items, path);
      foreach (var profile in items.Cast<ProfileSettings>())
      {
        var pmsettings = _factory.GetSettingStore<PMSettings>().ReadAll()
          .Where(x => x.ProfileGuid == profile.GUID && x.IsTemp == profile.IsTemp)
          .ToList();

        Export(pmsettings, path);
      }
    }

    /// <summary>
    /// Get list of items without temp items that share their guid with another item
    /// </summary>
    private IList<T> FilterNonTempDuplicates<T>(IList<T> items, string path) where T : class, IBaseSettings
    {
      // Example: A(temp), A(saved), B(temp) gives duplicate GUIDs {A}, and the result is A(saved),
      // B(temp). If two temp items share a GUID and no saved item has it, both are dropped.
      var filtered = items;
      var duplicateGuids = filtered.GroupBy(x => x.GUID).Where(x => x.Count() > 1).Select(x => x.Key).ToList();

      var filteredList = new List<T>();
      foreach (var setting in items)
      {
        if (duplicateGuids.Contains(setting.GUID) && setting.IsTemp)
          continue; // It is added temp item 
        filteredList.Add(setting);
      }

      return filteredList;
    }

    /// <summary>
    /// Lazily chains P extruders before C extruders, and the result is not materialised.
    /// </summary>
    protected virtual IEnumerable<IExtruder> GetAllExtruders()
    {
      return _factory.GetSettingStore<ExtruderPSettings>().Settings
        .Concat(_factory.GetSettingStore<ExtruderCSettings>().Settings.Cast<IExtruder>());
    }

    /// <summary>
    /// An ExtruderPGuid wins when both GUIDs are set; null is returned when neither is set.
    /// </summary>
    protected virtual IExtruder GetExtruderBySEM(SlotExtruderMaterialSetting sem)
    {
      if (sem.ExtruderPGuid.HasValue)
      {
        return _factory.GetSettingStore<ExtruderPSettings>().Read(sem.ExtruderPGuid.Value, sem.IsTemp);
      }
      if (sem.ExtruderCGuid.HasValue)
      {
        return _factory.GetSettingStore<ExtruderCSettings>().Read(sem.ExtruderCGuid.Value, sem.IsTemp);
      }
      return null;
    }

    public virtual List<ExtruderCSettings> GetExtrudersCByPrinter(PrinterSettings printer)
    {
      return _factory.GetSettingStore<ExtruderCSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList();
    }

    public virtual List<ExtruderPSettings> GetExtrudersPByPrinter(PrinterSettings printer)
    {
      return _factory.GetSettingStore<ExtruderPSettings>().ReadByParent(printer.GUID, printer.IsTemp).ToList();
    }

    public virtual void CreateAndAddNewExtruderP(PrinterSettings printer)
    {
      _factory.GetSettingStore<ExtruderPSettings>().CreateAndAdd(printer.GUID, printer.IsTemp);
    }

    public virtual void CreateAndAddNewExtruderC(PrinterSettings printer)
    {
      _factory.GetSettingStore<ExtruderCSettings>().CreateAndAdd(printer.GUID, printer.IsTemp);
    }

    /// <summary>
    /// Plastics come before composites, and the result is materialised into a list.
    /// </summary>
    protected virtual IList<IMaterial> GetAllMaterials()
    {
      return _factory.GetSettingStore<PlasticSettings>().Settings
        .Concat(_factory.GetSettingStore<CompositeSettings>().Settings.Cast<IMaterial>())
        .ToList();
    }

    public virtual IMaterial GetMaterial(Guid guid, bool isTemp)
    {
      // Plastics are searched first, so a composite with the same GUID and flag is only returned
      // when no plastic matches; null when neither matches.
      var material = _factory.GetSettingStore<PlasticSettings>().Settings.FirstOrDefault(e => e.GUID == guid && e.IsTemp == isTemp) as IMaterial;
      if (material != null) return material;

      return _factory.GetSettingStore<CompositeSettings>().Settings.FirstOrDefault(e => e.GUID == guid && e.IsTemp == isTemp);
    }

    public virtual IEnumerable<PrinterSettings> GetAllPrinters()
    {
      // Approved (preset) printers are listed first, and the rest follow by name.
      return _factory.GetSettingStore<PrinterSettings>().Settings.OrderByDescending(e => e.IsBelmetoApproved.Total)
        .ThenBy(e => e.Name.Total);
    }

    /// <summary>
    /// Reads with the session's IsTemp flag, so a temp session resolves to the temp copy of its
    /// printer.
    /// </summary>
    protected virtual PrinterSettings GetPrinterBySession(SessionSettings sessionSettings)
    {
      if (sessionSettings.PrinterGuid.HasValue)
        return _factory.GetSettingStore<PrinterSettings>().Read(sessionSettings.PrinterGuid.Value, sessionSettings.IsTemp);

      return null;
    }

    /// <summary>
    /// Get current printer or the Composer A4 otherwise
    /// </summary>
    protected virtual PrinterSettings GetPrinterBySessionOrDefault(SessionSettings sessionSettings)
    {
      // Falls back to the first approved printer when the session has no printer GUID or the read
      // returns null.
      return GetPrinterBySession(sessionSettings) ?? GetComposerA4();
    }

    protected virtual PrinterSettings GetComposerA4()
    {
      // Returns the first approved printer in store order, or null if none is approved.
      return _factory.GetSettingStore<PrinterSettings>().Settings.FirstOrDefault(e => e.IsBelmetoApproved.Total);
    }

    public virtual IEnumerable<ProfileSettings> GetAppropriateProfiles(IEnumerable<PlasticSettings> plastics, IEnumerable<CompositeSettings> composites)
    {
      var plasticList = plastics.ToList();
      var compositesList = composites.ToList();

      // When neither material list has items by TrueAny, returns an empty list without scanning
      // any profiles.
      if (!plasticList.TrueAny() && !compositesList.TrueAny())
        return new List<ProfileSettings>();

      var plasticGuids = plasticList.Select(pls => pls.GUID).ToList();
      var compositeGuids = compositesList.Select(cps => cps.GUID).ToList();

      var result = new List<ProfileSettings>();
      foreach (var profile in _factory.GetSettingStore<ProfileSettings>().Settings)
      {
        if (IsProfileAppropriate(profile, plasticGuids, compositeGuids))
          result.Add(profile);
      }
      // Temp profiles come first, then names containing "Master", then alphabetical order by
      // name.
      return result.OrderByDescending(e => e.IsTemp)
        .ThenByDescending(e => e.Name.Total.Contains("Master"))
        .ThenBy(e => e.Name.Total);
    }

    /// <summary>
    /// A universal profile always qualifies. A profile that disallows fiber ignores composites, so
    /// with plastics {P1} and composites {C9} it qualifies if it covers P1 alone.
    /// </summary>
    protected virtual bool IsProfileAppropriate(ProfileSettings profile, List<Guid> plasticGuids, List<Guid> compositeGuids)
    {
      if (profile.IsUniversal.Total) return true; // Show all Universal profile

      if (!profile.AllowGenerateFiber.Total)
      {
        // Profile without fiber is checked for plastics only
        return !HasUnsupportedMaterials(profile, plasticGuids);
      }

      return !HasUnsupportedMaterials(profile, plasticGuids) && !HasUnsupportedMaterials(profile, compositeGuids);
    }

    protected virtual bool HasUnsupportedMaterials(ProfileSettings profile, List<Guid> materialGuids)
    {
      // Matches profile-material links on profile GUID only, without IsTemp, so temp and saved
      // copies of a profile share the same links.
      var pmGuids = _factory.GetSettingStore<PMSettings>().Settings.Where(pm => pm.ProfileGuid == profile.GUID).Select(pm => pm.GetMaterialGuid());
      // Set difference: materials {M1, M2} against links covering {M1} leaves {M2}, so the result
      // is true. An empty material list always gives false.
      return materialGuids.Except(pmGuids).Any();
    }

    /// <summary>
    /// Returns null when the session has no profile GUID; otherwise reads with the session's IsTemp
    /// flag.
    /// </summary>
    protected virtual ProfileSettings GetProfileBySession(SessionSettings sessionSettings)
    {
      if (sessionSettings.ProfileGuid.HasValue)
        return _factory.GetSettingStore<ProfileSettings>().Read(sessionSettings.ProfileGuid.Value, sessionSettings.IsTemp);

      return null;
    }

    public string CopyFileToTemp(string path)
    {
      // A fresh GUID as the file name gives each copy its own path under the temp projects folder.
      var newPath = Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder, Global.TempProjects, Guid.NewGuid().ToString());

      // Clearing runs before the copy, so the file written here is not among what that call
      // handles; File.Copy throws if the source is missing or the target folder does not exist.
      ClearTempProjectsFolder();
      File.Copy(path, newPath, overwrite: true);
      return newPath;
    }
  }
}
