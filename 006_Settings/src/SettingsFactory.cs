/*
 * Builds the library's settings objects from one shared factory. It first makes settings mementos,
 * either fresh with defaults or from an existing memento. It then builds material and extruder
 * objects that wrap those mementos. Last, it builds brim, infill, inset, overhang, skirt and
 * support settings from a session memento plus extruders and an extrusion calculator. The
 * constructor arguments fix an order: materials and extruder mementos come before extruders, and
 * the Inset0 and InsetX plastic settings must exist before overhang infill or support settings can
 * be made.
 */
using Settings.Entities;
using Settings.Entities.Brim;
using Settings.Entities.Inset;
using Settings.Entities.Skirt;
using Settings.Entities.Support;
using Settings.Entities.Overhang;
using Settings.Entities.Infill;
using Settings.Material;
using Settings.Memento;
using Settings.Printer;
using System.Diagnostics.CodeAnalysis;

namespace Settings
{
	[ExcludeFromCodeCoverage]
	public class SettingsFactory : ISettingsFactory
	{
		/// <summary>
		/// Shared instance, created by GetInstance on its first call and returned unchanged by
		/// every later call; nothing in the class resets it.
		/// </summary>
		private static SettingsFactory instance;
		public static ISettingsFactory GetInstance()
		{
			if (instance == null)
			{
				instance = new SettingsFactory();
			}
			return instance;
		}

		/// <summary>
		/// Create material object
		/// </summary>
		public IMaterialP CreateMaterialP(IMaterialPMemento memento) { return new MaterialP(memento); }
		/// <summary>
		/// Chooses a default creator by comparing the type argument itself against four memento
		/// interfaces, so T must be the interface and not an implementing class.
		/// CreateItem&lt;IPrinterMemento&gt;() returns a PrinterMemento after SetDefault, while
		/// CreateItem&lt;PrinterMemento&gt;() matches nothing and throws NotImplementedException,
		/// as does any other memento type such as IGlobalVariableSettingsMemento.
		/// </summary>
		public T CreateItem<T>() where T : class, ISettingsMemento
		{
			var type = typeof(T);
			if (type == typeof(IMaterialPMemento))
				return CreateNewMaterialPMemento() as T;
			if (type == typeof(IMaterialFMemento))
				return CreateNewMaterialFMemento() as T;
			if (type == typeof(IPrinterMemento))
				return CreateNewPrinter() as T;
			if (type == typeof(IProfileMemento))
				return CreateNewProfile() as T;

			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Dispatches on the runtime type of the argument, testing interfaces in a fixed order, so
		/// an object implementing several takes the first match. A null item fails every test and
		/// throws NotImplementedException. Each branch passes a value typed as the interface, so
		/// the call binds to the matching non-generic overload below instead of recursing here.
		/// </summary>
		public T CreateItem<T>(T item) where T : class, ISettingsMemento
		{
			if (item is IMaterialPMemento itemMaterialP)
				return CreateItem(itemMaterialP) as T;
			if (item is IMaterialFMemento itemMaterialF)
				return CreateItem(itemMaterialF) as T;
			if (item is IPrinterMemento itemPrinter)
				return CreateItem(itemPrinter) as T;
			if (item is IProfileMemento itemProfile)
				return CreateItem(itemProfile) as T;
			throw new System.NotImplementedException();
		}


		/// <summary>
		/// Non-generic overloads that build a new memento from the given one through the class
		/// constructor, doing the same as the matching CreateNew methods that take a memento.
		/// </summary>
		public IMaterialPMemento CreateItem(IMaterialPMemento item) => new MaterialPMemento(item);
		public IMaterialFMemento CreateItem(IMaterialFMemento item) => new MaterialFMemento(item);
		public IPrinterMemento CreateItem(IPrinterMemento item) => new PrinterMemento(item);
		public IProfileMemento CreateItem(IProfileMemento item) => new ProfileMemento(item);

		/// <summary>
		/// Create new plastic memento
		/// </summary>
		public IMaterialPMemento CreateNewMaterialPMemento()
		{
			// SetDefault runs before the memento is returned, so callers get default values; the
			// fiber, printer, extruder and profile creators follow the same pattern.
			var material = new MaterialPMemento();
			material.SetDefault();
			return material;
		}

		/// <summary>
		/// Create new plastic memento with same data
		/// </summary>
		public IMaterialPMemento CreateNewMaterialPMemento(IMaterialPMemento memento)
		{
			return new MaterialPMemento(memento);
		}

		/// <summary>
		/// Create material object
		/// </summary>
		public IMaterialF CreateMaterialF(IMaterialFMemento memento) { return new MaterialF(memento); }

		/// <summary>
		/// Create new fiber memento
		/// </summary>
		public IMaterialFMemento CreateNewMaterialFMemento()
		{
			var material = new MaterialFMemento();
			material.SetDefault();
			return material;
		}

		/// <summary>
		/// Create new fiber memento with same data
		/// </summary>
		public IMaterialFMemento CreateNewMaterialFMemento(IMaterialFMemento memento)
		{
			return new MaterialFMemento(memento);
		}
		public IPrinterMemento CreateNewPrinter()
		{
			var printer = new PrinterMemento();
			printer.SetDefault();
			return printer;
		}

		public IPrinterMemento CreateNewPrinter(IPrinterMemento memento)
		{
			return new PrinterMemento(memento);
		}

		public IExtruderPMemento CreateNewExtruderP()
		{
			ExtruderPMemento extruder = new ExtruderPMemento();
			extruder.SetDefault();
			return extruder;
		}

		public IExtruderPFMemento CreateNewExtruderPF()
		{
			ExtruderPFMemento extruder = new ExtruderPFMemento();
			extruder.SetDefault();
			return extruder;
		}



		public IProfileMemento CreateNewProfile()
		{
			var profile = new ProfileMemento();
			profile.SetDefault();
			return profile;

		}

		public IProfileMemento CreateNewProfile(IProfileMemento memento)
		{
			return new ProfileMemento(memento);

		}
		/// <summary>
		/// Unlike the memento creators above, the layup rule and the global variable memento are
		/// returned straight from their constructors with no SetDefault call.
		/// </summary>
		public ILayupRule CreateNewLayupRule()
		{
			return new LayupRule();

		}

		/// <summary>
		/// LayupRule copy constructor
		/// </summary>
		/// <param name="layupRule"></param>
		public ILayupRule CreateNewLayupRule(ILayupRule layupRule)
		{
			return new LayupRule(layupRule);
		}

		public IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento()
		{
			return new GlobalVariableSettingsMemento();
		}
		public IGlobalVariableSettingsMemento CreateNewGlobalVariableSettingsMemento(IGlobalVariableSettingsMemento globalVariableSettingsMemento)
		{
			return new GlobalVariableSettingsMemento(globalVariableSettingsMemento);
		}


		/// <summary>
		/// The session memento is given this factory as its constructor argument.
		/// </summary>
		public ISessionMemento CreateSessionMemento()
		{
			return new SessionMemento(this);
		}
		public IHolder CreateHolder()
		{
			return new Holder();
		}

		public IExtruderP CreatExtruderP(IMaterialP material, IExtruderPMemento extruder)
		{
			return new ExtruderP(material, extruder);
		}

		/// <summary>
		/// A combined extruder needs both a plastic and a fiber material plus its extruder memento;
		/// CreateMaterialP and CreateMaterialF supply the two materials.
		/// </summary>
		public IExtruderPF CreatExtruderPF(IMaterialP materialP, IMaterialF materialF, IExtruderPFMemento extruder)
		{
			return new ExtruderPF(materialP, materialF, extruder);
		}

		public IGlobalSettings CreateGlobalSettings(ISessionMemento memento)
		{
			return new GlobalSettings(memento);
		}

		public IBrimSettings CraeteBrimSettings(ISessionMemento memento, IExtruderP extruderP, IExtrusionCalculator calculator)
		{
			return new BrimSettings(memento, extruderP, calculator);
		}

		public IInfillSettings CreateInfillSettings(ISessionMemento memento)
		{
			return new InfillSettings(memento);
		}

		/// <summary>
		/// Needs the Inset0 and InsetX plastic settings already built, so
		/// CreateInset0PlasticSettings and CreateInsetXPlasticSettings must run first.
		/// </summary>
		public IOverhangInfillSettings CreateOverhangInfillSettings(ISessionMemento memento, IInset0PlasticSettings inset0Plastic, IInsetXPlasticSettings insetXPlasticSettings)
		{
			return new OverhangInfillSettings(memento, inset0Plastic, insetXPlasticSettings);
		}

		public IOverhangInsetSettings CreateOverhangInsetSettings(ISessionMemento memento)
		{
			return new OverhangInsetSettings(memento);
		}

		public IInfillPlasticSolidSettings CreateInfillPlasticSolidSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings)
		{
			return new InfillPlasticSolidSettings(memento, extruder, calculator, infillSettings);
		}
		public IInfillPlasticCellularSettings CreateInfillPlasticCellularSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator, IInfillSettings infillSettings)
		{
			return new InfillPlasticCellularSettings(memento, extruder, calculator, infillSettings);
		}

		public IInfillFiberSettings CreateInfillFiberSettings(ISessionMemento memento, IExtruderPF extruder)
		{
			return new InfillFiberSettings(memento, extruder);
		}
		/// <summary>
		/// The fiber solid and cellular variants take no extruder, only the session memento and
		/// calculator, and both are returned through the shared IInfillFiberSettingsBase interface.
		/// </summary>
		public IInfillFiberSettingsBase CreateInfillFiberSolidSettings(ISessionMemento memento,IExtrusionCalculator calculator)
		{
			return new InfillFiberSolidSettings(memento, calculator);
		}
		public IInfillFiberSettingsBase CreateInfillFiberCellularSettings(ISessionMemento memento, IExtrusionCalculator calculator)
		{
			return new InfillFiberCellularSettings(memento, calculator);
		}

		/// <summary>
		/// Takes no arguments, unlike the other inset creators, which all take the session memento.
		/// </summary>
		public IInsetSettings CreateInsetSettings()
		{
			return new InsetSettings();
		}
		public IInset0PlasticSettings CreateInset0PlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator)
		{
			return new Inset0PlasticSettings(memento, extruder, calculator);
		}
		public IInsetXPlasticSettings CreateInsetXPlasticSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator)
		{
			return new InsetXPlasticSettings(memento, extruder, calculator);
		}
		public IInsetFiberSettings CreateInsetFiberSettings(ISessionMemento memento, IExtruderPF extruderPf, IExtrusionCalculator calculator)
		{
			return new InsetFiberSettings(memento, extruderPf, calculator);
		}

		public ISkirtSettings CreateSkirtSettings(ISessionMemento memento, IExtruderP extruder, IExtrusionCalculator calculator)
		{
			return new SkirtSettings(memento, extruder, calculator);
		}

		/// <summary>
		/// Takes a main extruder and a separate interface extruder plus the Inset0 plastic
		/// settings, which must be created beforehand.
		/// </summary>
		public ISupportCalculatedSettings CreateSupportCalculatedSettings(ISessionMemento memento, IExtruderP extruder, IExtruderP interfaceExtruder, IExtrusionCalculator calculator, IInset0PlasticSettings inset0Plastic)
		{
			return new SupportCalculatedSettings(memento, extruder, interfaceExtruder, calculator, inset0Plastic);
		}
	}
}
