using System;

namespace Aura.Engine.Util.GeometryBasics
{
    public static class NullValidationHelper
    {
        /// <summary>
        /// Returns the value; a null value throws ArgumentNullException naming the parameter.
        /// </summary>
        public static T CheckReturnNullIfNull<T>(string parameterName, T value) where T : class
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
            return value;
        }
    }
}
