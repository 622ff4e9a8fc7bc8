using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute value a property
    /// How to use 
    ///     [DataName("Тип")]
    ///     public LM ValueLMachine { get; set; }
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ValueAttributeString : Attribute
    {
        /// <summary>
        /// Base for DataName and DataNameOver; its AttributeUsage limits them to properties.
        /// </summary>
        private string value;
        /// <summary>
        /// The value of the attribute
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Value attribute
        /// </summary>
        public ValueAttributeString(string value)
        {
            // Stores the column name as given, with no trimming or null check.
            Value = value;
        }
    }
}
