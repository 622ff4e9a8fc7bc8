/*
 * Lets Json.NET build converters for closed generic types whose JsonConverter attribute names an
 * open generic converter. It also gives each ValueMaxMin property a converter built from that
 * property's max, min and default attributes, and everything else falls through to
 * DefaultContractResolver.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;

namespace SettingsDB.Helpers
{
    public sealed class CustomContractResolver : DefaultContractResolver
    {
        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            TypeInfo typeInfo = objectType.GetTypeInfo();

            // Only a closed generic such as Foo<int> qualifies, because an open definition has no
            // type arguments to close the converter over.
            if (typeInfo.IsGenericType && !typeInfo.IsGenericTypeDefinition)
            {
                JsonConverterAttribute converterAttribute = typeInfo.GetCustomAttribute<JsonConverterAttribute>();

                if (converterAttribute != null && converterAttribute.ConverterType.GetTypeInfo().IsGenericTypeDefinition)
                {
                    // Closes the converter over the object's own type arguments, so Foo<int>
                    // tagged with FooConverter<> gets FooConverter<int>, with the attribute's
                    // ConverterParameters passed as constructor arguments.
                    return (JsonConverter)Activator.CreateInstance(converterAttribute.ConverterType.MakeGenericType(typeInfo.GenericTypeArguments),
                                                                   converterAttribute.ConverterParameters);
                }
            }

            return base.ResolveContractConverter(objectType);
        }

        /// <summary>
        /// A ValueMaxMin property reads its value with the limits and default its attributes
        /// declare, as a value read from the database gets them.
        /// </summary>
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            Type type = property.PropertyType;

            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ValueMaxMin<>))
            {
                // Arguments are passed by position as max, min, default, and an absent attribute
                // passes null, so the converter needs a constructor taking them in that order.
                property.Converter = (JsonConverter)Activator.CreateInstance(typeof(ValueMaxMinJsonConverter<>).MakeGenericType(type.GenericTypeArguments),
                                                                              member.GetCustomAttribute<MaxValueAttribute>()?.Value,
                                                                              member.GetCustomAttribute<MinValueAttribute>()?.Value,
                                                                              member.GetCustomAttribute<DefaultAttribute>()?.Value);
            }

            return property;
        }
    }
}
