using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Settings
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal partial class Global
    {
        private static ResourceManager ResourceMan;

        private static CultureInfo resourceCulture;

        internal Global()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ResourceMan == null)
                {
                    ResourceMan = new ResourceManager(at.ayr(18331), typeof(Global).Assembly);
                }
                return ResourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ImpossibleExtrusion
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18415), resourceCulture);
            }
        }

        internal static string IncompleteJob
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18398), resourceCulture);
            }
        }

        internal static string InvalidConsumptionCalculation
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18371), resourceCulture);
            }
        }

        internal static string InvalidControlObject
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18225), resourceCulture);
            }
        }

        internal static string InvalidControlType
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18214), resourceCulture);
            }
        }

        internal static string ObjectNull
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18192), resourceCulture);
            }
        }

        internal static string ParameterNull
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18287), resourceCulture);
            }
        }

        internal static string ParseError
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18268), resourceCulture);
            }
        }

        internal static string TypeNotSupported
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18253), resourceCulture);
            }
        }

        internal static string ServerResponseError
        {
            get
            {
                return ResourceManager.GetString(at.ayr(18099), resourceCulture);
            }
        }
    }
}
