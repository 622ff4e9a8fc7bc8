using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute value a property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ValueAttributeObject : Attribute
    {
        /// <summary>
        /// Base for the object-valued attributes Default, MinValue and MaxValue; the AttributeUsage
        /// declared here is inherited by them.
        /// </summary>
        private object value;
        /// <summary>
        /// The value of the attribute
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Value attribute
        /// </summary>
        public ValueAttributeObject(object value)
        {
            // Boxes any value, so a null value is accepted.
            Value = value;
        }
    }
}
