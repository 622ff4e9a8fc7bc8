/*
 * Turns raw database column values into typed properties on a settings entity through reflection.
 * SetValue takes a property, the stored base value and an optional override, normalizes them and
 * reads the property's Default, MinValue and MaxValue attributes. It then picks a branch by the
 * property's exact type: the first match sets the property and returns, and a type with no branch
 * throws. ValueSimple and ValueMaxMin wrappers receive both values, while plain types such as
 * Guid, string and DateTime receive only the base value. CheckValue is a separate range check that
 * swaps an out-of-range number for a default.
 */
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Enums;
using SettingsDB.ValueGeneric;
using System;
using System.Drawing;
using System.Reflection;
using Aura.Models.Enums;
using LM.Enums;
using SettingsDB.Attributes;

namespace SettingsDB.Helpers
{
    public static class PropertyParserHelper
    {
        [ExcludeFromCodeCoverage]
        public static void SetValue(PropertyInfo property, object entity, object valueObject, object overValueObject)
        {
            // A null column arrives as DBNull.Value, while later code tests only for null, as the
            // Color branch does, or casts, so it is mapped here.
            if (overValueObject == DBNull.Value)
            {
                overValueObject = null;
            }

            // Attribute values stay boxed objects and are null when the attribute is absent; only
            // the ValueMaxMin branches use them.
            var defaultAttr = (DefaultAttribute)property.GetCustomAttribute(typeof(DefaultAttribute));
            var defaultValue = defaultAttr?.Value;

            var minValAttr = (MinValueAttribute)property.GetCustomAttribute(typeof(MinValueAttribute));
            var minVal = minValAttr?.Value;

            var maxValAttr = (MaxValueAttribute)property.GetCustomAttribute(typeof(MaxValueAttribute));
            var maxVal = maxValAttr?.Value;

            // Narrowing matters because the later casts unbox, and a boxed long cannot be unboxed
            // as int or as an enum. Outside int range the high bits are dropped unless the build
            // enables overflow checking, so 4294967297 becomes 1.
            if (valueObject is long)
            {
                var value2 = (long)valueObject;
                if (property.PropertyType != typeof(ValueMaxMin<long>))
                {
                    // Из-за SQLLite val: long -> val: int
                    valueObject = (int)value2;
                }
            }

            if (overValueObject is long)
            {
                var value2 = (long)overValueObject;
                if (property.PropertyType != typeof(ValueMaxMin<long>))
                {
                    // Из-за SQLLite val: long -> val: int
                    overValueObject = (int)value2;
                }
            }

            // An enum setting's override becomes that enum, as the base does below, so that an
            // override equal to the base is dropped.
            if (overValueObject is int && property.PropertyType.IsGenericType && property.PropertyType.GenericTypeArguments[0].IsEnum)
                overValueObject = Enum.ToObject(property.PropertyType.GenericTypeArguments[0], overValueObject);

            // Each branch tests one exact type and the listed types are distinct, so at most one
            // branch can match. A derived or Nullable form of a listed type matches none and
            // reaches the throw.
            if (property.PropertyType == typeof(ValueSimple<string>))
            {
                property.SetValue(entity, new ValueSimple<string>((string) valueObject, overValueObject), null);
                return;
            }


            if (property.PropertyType == typeof(ValueMaxMin<int>))
            {
                // Needs all three attributes to hold boxed ints, since null or a boxed double
                // cannot be cast to int and throws.
                property.SetValue(entity, new ValueMaxMin<int>((int) valueObject, overValueObject, (int) maxVal, (int) minVal, (int) defaultValue), null);
                return;
            }

            if (property.PropertyType == typeof(ValueMaxMin<double>))
            {
                // Same for doubles: an attribute written as an int literal, such as 5 rather than
                // 5.0, fails the unboxing cast.
                property.SetValue(entity, new ValueMaxMin<double>((double) valueObject, overValueObject, (double) maxVal, (double) minVal, (double) defaultValue), null);
                return;
            }            

            if (property.PropertyType == typeof(ValueSimple<bool>))
            {
                property.SetValue(entity, new ValueSimple<bool>((bool) valueObject, overValueObject), null);
                return;
            }

            // These enum casts unbox the base value directly. That works for a boxed int left by
            // the narrowing above when the enum's underlying type is int, while a boxed string
            // would throw.
            if (property.PropertyType == typeof(ValueSimple<KinematicsType>))
            {
                property.SetValue(entity, new ValueSimple<KinematicsType>((KinematicsType) valueObject, overValueObject), null);
                return;
            }            

            if (property.PropertyType == typeof(ValueSimple<PostprocessorType>))
            {
                property.SetValue(entity, new ValueSimple<PostprocessorType>((PostprocessorType) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<SlotType>))
            {
                property.SetValue(entity, new ValueSimple<SlotType>((SlotType) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<FiberPrintOrder>))
            {
                property.SetValue(entity, new ValueSimple<FiberPrintOrder>((FiberPrintOrder) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<AnisogridRibPlacement>))
            {
                property.SetValue(entity, new ValueSimple<AnisogridRibPlacement>((AnisogridRibPlacement) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<InfillType>))
            {
                property.SetValue(entity, new ValueSimple<InfillType>((InfillType) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<FiberInfillType>))
            {
                property.SetValue(entity, new ValueSimple<FiberInfillType>((FiberInfillType) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<MaskType>))
            {
                property.SetValue(entity, new ValueSimple<MaskType>((MaskType) valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<Color>))
            {
                // Colors are stored as HTML strings such as "#FF0000" or a color name, and a null
                // override is passed on as null rather than parsed.
                property.SetValue(entity, new ValueSimple<Color>(ColorTranslator.FromHtml((string) valueObject), overValueObject != null ? ColorTranslator.FromHtml((string) overValueObject) : null), null);
                return;
            }

            if (property.PropertyType == typeof(Guid))
            {
                // Guid.Parse throws FormatException on text that is not a GUID.
                property.SetValue(entity, Guid.Parse((string)valueObject), null);
                return;
            }

            if (property.PropertyType == typeof(string))
            {
                property.SetValue(entity, (string)valueObject, null);
                return;
            }

            if (property.PropertyType == typeof(bool))
            {
                property.SetValue(entity, (bool)valueObject, null);
                return;
            }

            if (property.PropertyType == typeof(int))
            {
                property.SetValue(entity, (int)valueObject, null);
                return;
            }

            if (property.PropertyType == typeof(double))
            {
                property.SetValue(entity, (double)valueObject, null);
                return;
            }

            if (property.PropertyType == typeof(DateTime))
            {
                // Dates are parsed with Russian culture rules, so the text is read in
                // day.month.year order.
                property.SetValue(entity, DateTime.Parse((string)valueObject, new System.Globalization.CultureInfo("ru-RU")), null);
                return;
            }

            if (property.PropertyType == typeof(RepeatQuestion))
            {
                // Parsing the value's text accepts both an enum member name and a number written
                // as text, such as "2".
                property.SetValue(entity, (RepeatQuestion)Enum.Parse(typeof(RepeatQuestion), valueObject.ToString()), null);
                return;
            }

            if (property.PropertyType == typeof(EditionPackage))
            {
                property.SetValue(entity, (EditionPackage)Enum.Parse(typeof(EditionPackage), valueObject.ToString()), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<SupportInfillType>))
            {
                property.SetValue(entity, new ValueSimple<SupportInfillType>((SupportInfillType)valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<InterfaceSupportInfillType>))
            {
                property.SetValue(entity, new ValueSimple<InterfaceSupportInfillType>((InterfaceSupportInfillType)valueObject, overValueObject), null);
                return;
            }

            if (property.PropertyType == typeof(ValueSimple<TreeSupportStyle>))
            {
                property.SetValue(entity, new ValueSimple<TreeSupportStyle>((TreeSupportStyle)valueObject, overValueObject), null);
                return;
            }

            // Reached only when the property's type has no branch above, and the exception carries
            // no message.
            throw new Exception();
        }

        /// <summary>
        /// Returns value when it lies within [minValue, maxValue], both ends included, else
        /// defaultValue, and the bounds must be boxed with the same type as value. With min 0, max
        /// 100 and default 50, 100 stays 100 and 101 becomes 50.
        /// </summary>
        public static object CheckValue(object value, object minValue, object maxValue, object defaultValue)
        {
            if (value is int)
            {
                var x = (int) value;
                if (x >= (int) minValue && x <= (int) maxValue)
                {
                    return value;
                }

                return defaultValue;
            }

            if (value is double)
            {
                var x = (double) value;

                // NaN fails both comparisons and is returned unchanged.
                if (x < (double) minValue)
                {
                    return defaultValue;
                }
                if (x > (double) maxValue)
                {
                    return defaultValue;
                }

                return value;
            }

            // Any value other than int or double, including null, throws.
            throw new Exception();
        }
    }
}
