using System;

namespace Aura.Models.Attributes
{
    /// <summary>
    /// Marks a limits property with the editions that show the setting; it carries the same mask
    /// as the first argument of the property's ValueInfo.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueAttribute : Attribute
    {
        public LM.Enums.Edition Edition { get; }

        public ValueAttribute(LM.Enums.Edition edition)
        {
            Edition = edition;
        }
    }
}
