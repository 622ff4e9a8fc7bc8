/*
 * Holds one process-wide Unity dependency-injection container, which the static constructor
 * creates before first access.
 */
using System.Diagnostics.CodeAnalysis;
using Unity;

namespace Aura.Engine.Util
{
    [ExcludeFromCodeCoverage]
    public static class UnityCore
    {
        public static IUnityContainer Container;

        static UnityCore()
        {
            Container = new UnityContainer();
        }
    }
}
