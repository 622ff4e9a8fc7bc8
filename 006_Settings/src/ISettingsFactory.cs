/*
 * Builds the settings object graph. Mementos come from CreateItem, the CreateNew builders and
 * CreateSessionMemento; materials come from their mementos, and extruders pair a material with an
 * extruder memento. Most section settings then read an ISessionMemento, and many also need an
 * extruder and an IExtrusionCalculator, so materials and extruders have to exist before them.
 */
using Settings.Entities;
using Settings.Entities.Brim;
using Settings.Entities.Infill;
using Settings.Entities.Inset;
using Settings.Entities.Overhang;
using Settings.Entities.Skirt;
using Settings.Entities.Support;
using Settings.Material;
using Settings.Memento;
using Settings.Printer;

namespace Settings {
	public interface ISettingsFactory {
		
		T CreateItem<T>() where T : class, ISettingsMemento;
		T CreateItem<T>(T item) where T : class, ISettingsMemento;

		IMaterialP CreateMaterialP(IMaterialPMemento memento);
		IMaterialF CreateMaterialF(IMaterialFMemento memento);
		
		IExtruderPMemento CreateNewExtruderP();
		IExtruderPFMemento CreateNewExtruderPF();
		ILayupRule CreateNewLayupRule();
		ILayupRule CreateNewLayupRule(ILayupRule layupRule);
		IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento();
		IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento(IGlobalVariableSettingsMemento globalVariableSettingsMemento);
		ISessionMemento CreateSessionMemento();

		IHolder CreateHolder();
		/// <summary>
		/// CreatExtruderP needs the IMaterialP from CreateMaterialP, and CreatExtruderPF needs both
		/// a plastic and a fiber material.
		/// </summary>
		IExtruderP CreatExtruderP(IMaterialP material, IExtruderPMemento extruder);
		IExtruderPF CreatExtruderPF(IMaterialP materialP, IMaterialF materialF, IExtruderPFMemento extruder);

		IGlobalSettings CreateGlobalSettings(ISessionMemento memento);
		IBrimSettings CraeteBrimSettings(ISessionMemento memento, IExtruderP extruderP, IExtrusionCalculator calculator);

		IInfillSettings CreateInfillSettings(ISessionMemento memento);
		/// <summary>
		/// Overhang infill takes the Inset0 and InsetX plastic settings as inputs, so those have to
		/// be created first.
		/// </summary>
		IOverhangInfillSettings CreateOverhangInfillSettings(ISessionMemento memento, IInset0PlasticSettings inset0Plastic, IInsetXPlasticSettings insetXPlasticSettings);
		IOverhangInsetSettings CreateOverhangInsetSettings(ISessionMemento memento);
		IInfillFiberSettings CreateInfillFiberSettings(ISessionMemento memento, IExtruderPF extruder);

		/// <summary>
		/// Both fiber base builders take only the session and the calculator, with no extruder.
		/// </summary>
		Entities.Infill.IInfillFiberSettingsBase CreateInfillFiberSolidSettings(ISessionMemento memento, IExtrusionCalculator calculator);
		Entities.Infill.IInfillFiberSettingsBase CreateInfillFiberCellularSettings(ISessionMemento memento, IExtrusionCalculator calculator);
		/// <summary>
		/// Plastic solid and cellular infill also take the IInfillSettings from
		/// CreateInfillSettings.
		/// </summary>
		IInfillPlasticSolidSettings CreateInfillPlasticSolidSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings);
		IInfillPlasticCellularSettings CreateInfillPlasticCellularSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings);

		/// <summary>
		/// Unlike the other section builders, CreateInsetSettings takes no session memento.
		/// </summary>
		IInsetSettings CreateInsetSettings();
		IInset0PlasticSettings CreateInset0PlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator);
		IInsetXPlasticSettings CreateInsetXPlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator);
		IInsetFiberSettings CreateInsetFiberSettings(ISessionMemento memento, IExtruderPF extruderPf, IExtrusionCalculator calculator);

		ISkirtSettings CreateSkirtSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator);
		/// <summary>
		/// Support needs two plastic extruders, one for regular support and one for the interface,
		/// plus the Inset0 plastic settings.
		/// </summary>
		ISupportCalculatedSettings CreateSupportCalculatedSettings(
			ISessionMemento memento,
			IExtruderP extruder,
			IExtruderP interfaceExtruder,
			IExtrusionCalculator calculator,
			IInset0PlasticSettings inset0Plastic);
	}
}
