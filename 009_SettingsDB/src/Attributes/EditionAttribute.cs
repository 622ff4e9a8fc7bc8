using System;
using LM.Enums;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute the editions, which is set properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditionAttribute : Attribute
    {
        /// <summary>
        /// Valid only on properties, as set by AttributeUsage, and holds a single edition per
        /// attribute.
        /// </summary>
        private Edition valueEdition;
        /// <summary>
        /// Edition which is set properties. <seealso cref="LM.Edition"/>
        /// </summary>
        public Edition ValueEdition
        {
            get { return valueEdition; }
            set { valueEdition = value; }
        }
        /// <summary>
        /// Edition which is set properties. <seealso cref="LM.Edition"/>
        /// </summary>
        /// <param name="valueEdition">Edition</param>
        public EditionAttribute(Edition valueEdition)
        {
            // Goes through the setter, so the field and the property always hold the same value.
            ValueEdition = valueEdition;
        }
    }
}
