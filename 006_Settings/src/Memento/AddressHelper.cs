/*
 * Converts between an object reference and its raw address by overlaying two one-field classes on
 * the same struct slot. The object is written through one view and read back as an IntPtr through
 * the other, or the reverse. One static lock serializes both directions because they share that
 * slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Settings.Memento
{
    [ExcludeFromCodeCoverage]
    public static class AddressHelper
    {
        /// <summary>
        /// Both fields sit at offset 0, so they hold the same reference, seen as two different
        /// class types.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct UObject { [FieldOffset(0)] public ManagedObject ManagedObject; [FieldOffset(0)] public ManagedAddress ManagedAddress; }
        private class ManagedObject { public object Object; }
        private class ManagedAddress { public IntPtr Address; }

        private static object _syncRoot;
        private static UObject u;

        static AddressHelper()
        {
            _syncRoot = new object();
            u = default(UObject);
            // Only this one instance is ever created, and the ManagedAddress view reads the same
            // instance.
            u.ManagedObject = new ManagedObject();
        }


        public static IntPtr GetAddress(object obj)
        {
            IntPtr answer;
            lock (_syncRoot)
            {
                u.ManagedObject.Object = obj;
                answer = u.ManagedAddress.Address;
                // Clearing the field keeps the shared slot from holding the passed object
                // reachable after the call returns.
                u.ManagedObject.Object = null;
            }
            return answer;
        }
        public static T GetInstance<T>(IntPtr address)
        {
            T answer;
            lock (_syncRoot)
            {
                u.ManagedAddress.Address = address;
                answer = (T) u.ManagedObject.Object;
                // Clears the field so the shared slot holds no stale address.
                u.ManagedAddress.Address = IntPtr.Zero;
            }
            return answer;
        }
    }
}
