/*
 * Marks a property with a list of value names, supplied at construction or assigned later through
 * ValueNames; both constructors start the list as a new, non-null list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Settings.Memento
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DataNamesAttribute : Attribute
    {
        protected List<string> _valueNames { get; set; }


        public List<string> ValueNames
        {
            get { return _valueNames; }
            set { _valueNames = value; }
        }


        public DataNamesAttribute()
        {
            _valueNames = new List<string>();
        }


        public DataNamesAttribute(params string[] valueNames)
        {
            // Copies the params array into a new list, so later changes to the array don't reach
            // the attribute.
            _valueNames = valueNames.ToList();
        }
    }
}
