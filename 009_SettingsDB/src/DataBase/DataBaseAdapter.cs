namespace SettingsDB.DataBase {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;

    using Attributes;

    using Enums;

    using Factory;

    using LM;
    using LM.Enums;

    using SettingsDB.Settings;
    using SettingsDB.ValueGeneric;

    #endregion
    /// <summary>
    /// <para>Adapter for working with settings DB</para>
    /// Requires one template parameter - class with built in attribute TableName
    /// </summary>
    public sealed class DataBaseAdapter<T> : IDataBaseAdapter<T>, IDisposable where T : class, IBaseSettings {

        /// <summary>
        /// Path to db
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// All properties of T, which contain base value in db table
        /// </summary>
        private readonly IList<PropertyInfo> _properties;

        /// <summary>
        /// Settings factory for T
        /// </summary>
        private readonly ISettingsFactory<T> _settingsFactory;

        /// <summary>
        /// Adapter for creating connection with db and manipulating data in adapter
        /// </summary>
        private readonly ISQLiteDataAdapterWrapper _adapter;

        private readonly DataTable _settingsMainTable = new DataTable();

        #region CTOR
        /// <summary>
        /// Initializes new instance of db adapter
        /// </summary>
        /// <param name="settingsFactory">Settings factory, which will append new settings from row</param>
        /// <param name="adapter">Adapter with SQLite connection</param>
        public DataBaseAdapter(ISettingsFactory<T> settingsFactory, ISQLiteDataAdapterWrapper adapter) {
            _path = Path.Combine(Global.CommonApplicationData, Global.BelmetoFolder, Global.AuraFolder, Global.DatabaseUser);
            // The same connection string is used both to check that the table exists and to fill
            // it, so both read the same database file.
            // "PRAGMA foreign_keys" is no connection-string keyword and has no effect. The schema's
            // FOREIGN KEY clauses name an "id" column and tables that no database has, so the
            // checks stay off (the SQLite build served here would turn them on by default).
            string sql = "PRAGMA foreign_keys=ON;" + $"Data Source={_path};Version=3;Foreign Keys=False;";
            //Set culture
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var ttrAttribute = typeof(T).GetCustomAttribute(typeof(TableNameAttribute)) as TableNameAttribute;
            string name = ttrAttribute?.ValueName;

            //Database exist
            bool exist = InitialDataBase.CheckExistTable(name, sql);
            // When the table is missing, the constructor stops here and leaves _adapter,
            // _settingsFactory and _properties null. Any later call other than Dispose then throws
            // a NullReferenceException.
            if (!exist)
                return;

            _adapter = adapter;
            _settingsFactory = settingsFactory;
            // The whole table is loaded into memory once. Every later add, update or delete edits
            // this copy and reaches the file only through _adapter.Update.
            _adapter.Fill(sql, $"SELECT * FROM {name}", _settingsMainTable);
            // This takes every public property of T. SetValueToRow skips the ones that have no
            // DataName attribute, so no filtering is needed here.
            _properties = typeof(T).GetProperties().ToList();
        }

        /// <summary>
        /// Initializes new instance of db adapter
        /// </summary>
        /// <param name="settingsFactory">Settings factory, which will append new settings from row</param>
        /// <param name="adapter">Adapter with SQLite connection</param>
        /// <param name="path">Path to custom db file</param>
        public DataBaseAdapter(ISettingsFactory<T> settingsFactory, ISQLiteDataAdapterWrapper adapter, string path) {
            _path = path;
            // "PRAGMA foreign_keys" is no connection-string keyword and has no effect. The schema's
            // FOREIGN KEY clauses name an "id" column and tables that no database has, so the
            // checks stay off (the SQLite build served here would turn them on by default).
            string sql = "PRAGMA foreign_keys=ON;" + $"Data Source={_path};Version=3;Foreign Keys=False;";
            //Set culture
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var ttrAttribute = typeof(T).GetCustomAttribute(typeof(TableNameAttribute)) as TableNameAttribute;
            string name = ttrAttribute?.ValueName;

            //Database exist
            bool exist = InitialDataBase.CheckExistTable(name, sql);
            if (!exist)
                return;

            _settingsFactory = settingsFactory;
            _adapter = adapter;
            _adapter.Fill(sql, $"SELECT * FROM {name}", _settingsMainTable);
            _properties = typeof(T).GetProperties().ToList();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Fill default values for missing columns
        /// </summary>
        public void FillDefaultValueForMigratedColumns() {
            // The same value, 3, is the default for both EditionOptions and MaterialChanged.
            const int defaultEditionPackageValue = 3;

            string editionOptions = "EditionOptions";
            string materialChanged = "MaterialChanged";
            int editionOptionsIndex = _settingsMainTable.Columns.IndexOf(editionOptions);
            int materialChangeIndex = _settingsMainTable.Columns.IndexOf(materialChanged);

            // If neither column exists, the method returns before any of the defaults below are
            // set and before Update is called.
            if (materialChangeIndex < 0 && editionOptionsIndex < 0)
                return;

            if (editionOptionsIndex >= 0) {
                _settingsMainTable.Columns[editionOptionsIndex].DefaultValue = defaultEditionPackageValue;
            }

            if (materialChangeIndex >= 0) {
                _settingsMainTable.Columns[materialChangeIndex].DefaultValue = defaultEditionPackageValue;
            }

            string extruderGeometry = "ExtruderGeometryPathId";
            string system = "SystemSettings";

            string certifiedFlow = "CertifiedFlow";
            string flow = "Flow";
            string coeff = "Coefficient";
            string XRetraction = "RetractionWidthX";
            string YRetraction = "RetractionWidthY";

            int defaultValue = 0;
            int defaultValueX = 30;
            double defaultValueY = 5;
            double defaultFlow = 2.0;
            double defaultCertifiedFlow = 45;
            double defaultCoefficient = 5;

            if (_settingsMainTable.Columns.IndexOf(system) >= 0)
                _settingsMainTable.Columns[system].DefaultValue = defaultValue;

            if (_settingsMainTable.Columns.IndexOf(extruderGeometry) >= 0) {
                _settingsMainTable.Columns[extruderGeometry].DefaultValue = defaultValue;
            }

            if (_settingsMainTable.Columns.IndexOf(XRetraction) >= 0) {
                _settingsMainTable.Columns[XRetraction].DefaultValue = defaultValueX;
            }

            if (_settingsMainTable.Columns.IndexOf(YRetraction) >= 0) {
                _settingsMainTable.Columns[YRetraction].DefaultValue = defaultValueY;
            }

            if (_settingsMainTable.Columns.IndexOf(flow) >= 0) {
                _settingsMainTable.Columns[flow].DefaultValue = defaultFlow;
            }

            if (_settingsMainTable.Columns.IndexOf(certifiedFlow) >= 0) {
                _settingsMainTable.Columns[certifiedFlow].DefaultValue = defaultCertifiedFlow;
            }

            if (_settingsMainTable.Columns.IndexOf(coeff) >= 0) {
                _settingsMainTable.Columns[coeff].DefaultValue = defaultCoefficient;
            }

            // DataColumn.DefaultValue only fills rows created after it is set. Rows that are
            // already loaded keep their stored values.
            _adapter.Update(_settingsMainTable);
        }

        /// <summary>
        /// Add settings T to db adapter
        /// </summary>
        /// <param name="settings">Added settings</param>
        public void AddToDb(T settings) {

            // Temporary settings are never written to the database.
            if (!settings.IsTemp)
                WriteToDb(settings);
        }

        /// <summary>
        /// Add settings T to db adapter. Not checking execution editable
        /// </summary>
        /// <param name="settings">Added settings</param>
        public void WriteToDb(T settings) {
            T obj = settings;

            //New row
            DataRow row = _settingsMainTable.NewRow();

            //Watching all properties
            foreach (PropertyInfo property in _properties) {
                // The row is filled completely before it is added, so the table never holds a
                // half-filled row.
                SetValueToRow(property, obj, row);
            }

            //Add new row
            _settingsMainTable.Rows.Add(row);
            //Update base
            _adapter.Update(_settingsMainTable);
        }

        /// <summary>
        /// Get all settings instances from adapter
        /// </summary>
        public ObservableCollection<T> GetAll() {
            ObservableCollection<T> tempSettings = new ObservableCollection<T>();

            //Watching all row
            foreach (DataRow row in _settingsMainTable.Rows) {
                tempSettings.Add(_settingsFactory.CreateSettings(row));
            }

            return tempSettings;
        }

        /// <summary>
        /// Remove settings by guid from adapter
        /// </summary>
        /// <param name="guid">Guid of settings</param>
        public void Delete(Guid guid) {
            //Find row
            DataRow[] rows = _settingsMainTable.Select($"GUID = '{guid}'");

            for (int i = 0; i < rows.Length; i++) {
                DataRow row = rows[i];
                row.Delete();
            }

            //Update base
            _adapter.Update(_settingsMainTable);
        }

        /// <summary>
        /// Update settings in adapter
        /// </summary>
        /// <param name="obj">Updated settings</param>
        public void Update(T obj) {

            //Find row
            DataRow row = _settingsMainTable.Select($"GUID = '{obj.GUID}'").First();

            //Watching all properties
            foreach (PropertyInfo property in _properties) {
                //Determine that property provides value in db table
                SetValueToRow(property, obj, row);
            }

            _adapter.Update(_settingsMainTable);
        }

        //Обновить свойство
        public void SetValueToRow(PropertyInfo property, object obj, DataRow row) {
            DataRow dataRow;

            var ttrValue = property.GetCustomAttribute(typeof(DataNameAttribute)) as DataNameAttribute;
            string propertyName = ttrValue?.Value;

            // Properties without a DataName attribute have no column and are left untouched.
            if (propertyName == null)
                return;

            object value = property.GetValue(obj);

            //Guid
            if (property.GetCustomAttribute(typeof(KeyAttribute)) != null) {
                // The key is stored in "D" format: 32 hex digits in groups of 8-4-4-4-12,
                // separated by hyphens.
                row[propertyName] = ((Guid)value).ToString("D");
                return;
            }

            //ForeignKey
            if (property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null) {
                if (value == null) {
                    row[propertyName] = DBNull.Value;
                    return;
                }

                // A null foreign key is written as DBNull above; otherwise the GUID is stored in
                // the same "D" format as the key.
                row[propertyName] = ((Guid?)value).Value.ToString("D");
                return;
            }

            var ttrValueOverride = property.GetCustomAttribute(typeof(DataNameOverAttribute)) as DataNameOverAttribute;
            string propertyNameOverride = ttrValueOverride?.Value;

            string valueName;
            object valueObject;
            if (value is string) {
                valueName = propertyName;
                dataRow = row; valueObject = value;

                dataRow[valueName] = valueObject;
            } else if (value is int) {
                valueName = propertyName;
                dataRow = row; valueObject = (int)value;

                dataRow[valueName] = valueObject;
            } else if (value is double) {
                valueName = propertyName;
                dataRow = row; valueObject = (double)value;

                dataRow[valueName] = valueObject;
            } else if (value is DateTime) {
                valueName = propertyName;
                // Dates are stored as text in the ru-RU "G" pattern, which is day.month.year
                // followed by hours:minutes:seconds. Any code that reads these values has to parse
                // them with that same culture.
                dataRow = row; valueObject = ((DateTime)value).ToString("G", new CultureInfo("ru-RU"));

                dataRow[valueName] = valueObject;
            } else if (value is bool) {
                valueName = propertyName;
                dataRow = row; valueObject = (bool)value;

                dataRow[valueName] = valueObject;
            } else if (value is EditionPackage) {
                valueName = propertyName;
                // Parsing the enum's own name gives back the same value, so the column receives
                // the enum value itself.
                dataRow = row; valueObject = (EditionPackage)Enum.Parse(typeof(EditionPackage), ((EditionPackage)value).ToString());

                dataRow[valueName] = valueObject;
            } else if (value is RepeatQuestion) {
                valueName = propertyName;
                dataRow = row; valueObject = (RepeatQuestion)Enum.Parse(typeof(RepeatQuestion), ((RepeatQuestion)value).ToString());

                dataRow[valueName] = valueObject;
            } else {
                valueName = propertyName;
                // Any type not handled above is cast to IValueDB, and only its base value goes
                // into the main column. A value of another type throws InvalidCastException, and a
                // null value throws NullReferenceException here.
                dataRow = row; valueObject = ((IValueDB)value).BaseValueObject;

                dataRow[valueName] = valueObject;
            }

            if (value is IValueDB dataBaseValueOverride) {
                // The override column gets the override value, or the base value when no override
                // is set. Every IValueDB property therefore also needs a DataNameOver attribute,
                // because a null column name makes this line throw.
                row[propertyNameOverride] = dataBaseValueOverride.OverrideValue ?? dataBaseValueOverride.BaseValueObject;
            }
        }

        public void Dispose() {
            // The null checks cover the case where the constructor returned early and no adapter
            // was assigned.
            _adapter?.Dispose();
            _settingsMainTable?.Dispose();
        }
        #endregion
    }
}
