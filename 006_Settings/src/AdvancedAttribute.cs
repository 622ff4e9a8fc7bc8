/*
 * Declares an empty attribute with no members, used as a marker on code elements.
 */
using System;

namespace Settings
{
    public class AdvancedAttribute : Attribute
    {
    }
}
