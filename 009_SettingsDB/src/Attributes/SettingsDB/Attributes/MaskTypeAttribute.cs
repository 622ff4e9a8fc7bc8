using System;
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace SettingsDB.Attributes.SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the the path to tools by type mask. <seealso cref="Aura.Models.Enums.MaskType"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MaskTypeAttribute : Attribute
    {
        /// <summary>
        /// Valid only on properties; it records which tool mask type the property's path belongs
        /// to.
        /// </summary>
        private MaskType valueMaskType;
        /// <summary>
        /// Mask type. <seealso cref="Aura.Models.Enums.MaskType"/>
        /// </summary>
        public MaskType ValueMaskType
        {
            get { return valueMaskType; }
            set { valueMaskType = value; }
        }
        /// <summary>
        /// Sets the mask type.
        /// </summary>
        public MaskTypeAttribute(MaskType valueType)
        {
            // Stores the given mask type unchanged, with no range check on the enum value.
            ValueMaskType = valueType;
        }
    }
}
