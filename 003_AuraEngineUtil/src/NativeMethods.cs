/*
 * Declares cdecl entry points into a native slicing library and the sequential-layout structs
 * exchanged with it. Geometry crosses the boundary as a pointer plus an element count. Handles and
 * results come back as raw IntPtr values, which the Delete and Free functions take back. The map
 * functions take such a pointer and report a size, fill a key array and fetch one ExPolygonsLayerC
 * per key.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

public class NativeMethods
{
    /// <summary>
    /// With no CharSet given, the string is marshalled as a null-terminated ANSI string.
    /// </summary>
    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateFill(string type);

    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DeleteFill(IntPtr fill);

    /// <summary>
    /// Both structs go by reference, so native code receives pointers to the caller's copies.
    /// </summary>
    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr FillSurface(IntPtr fill, ref ExPolygonC expoly, ref FillParamsC fillParams);

    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreePolylineArray(IntPtr array);

    [StructLayout(LayoutKind.Sequential)]
    public struct PointC
    {
        public double x;
        public double y;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PolygonC
    {
        /// <summary>
        /// Pointer-width, so PolygonC is 8 bytes in a 32-bit process and 16 in a 64-bit one, where
        /// padding follows the count.
        /// </summary>
        public IntPtr  points;
        public int    num_points;

    };

    [StructLayout(LayoutKind.Sequential)]
    public struct ExPolygonC
    {
        public PolygonC contour;
        public IntPtr       holes;
        public int        num_holes;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct ExPolygonsC
    {
        public IntPtr expolygon;
        public int    num_expolygon;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct ExPolygonsLayerC
    {
        /// <summary>
        /// Three pointers come first, then their three counts, then layerIndex; reordering fields
        /// would shift every offset after the change.
        /// </summary>
        public IntPtr shell;                          
        public IntPtr regular_support;                
        public IntPtr interface_support; 
        public int shellCount;
        public int regularSupportCount;
        public int interfaceSupportCount;
            
        public int layerIndex;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct ExPolygonsLayerMapC
    {
        public IntPtr layers;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PolylineArrayC
    {
        public IntPtr polylines;
        public int num_polylines;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct PolylineC
    {
        public IntPtr points;
        public int num_points;
    };

    /// <summary>
    /// dataSize is pointer-width; the byte array is pinned and passed as a pointer for the call's
    /// duration.
    /// </summary>
    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateSupport(byte[] byteArray, IntPtr dataSize, ref SupportParamsC supportParams);

    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreeExPolygonsLayerMapC(IntPtr layers);

    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetExPolygonsLayerMapCSize(IntPtr mapPtr);

    /// <summary>
    /// The int array is passed as a pointer to its first element, so it must be allocated before
    /// the call and the native code writes into it.
    /// </summary>
    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetExPolygonsLayerMapCKeys(IntPtr mapPtr, int[] keys);

    /// <summary>
    /// The bool return is marshalled as a 4-byte Win32 BOOL by default.
    /// </summary>
    [DllImport("slicing_engine.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetExPolygonsLayerMapCValue(IntPtr mapPtr, int key,
        out ExPolygonsLayerC result);

    #region structs

    [StructLayout(LayoutKind.Sequential)]
    public struct FillParamsC
    {
        public double filter_out_gap_fill;
        public float density;
        public float anchor_length;
        public float anchor_length_max;
        [MarshalAs(UnmanagedType.Bool)] public bool dont_adjust;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SupportParamsC
    {
        [MarshalAs(UnmanagedType.Bool)] public bool enable_support;
        public int support_type;
        public int support_style;
        public int support_threshold_angle;
        public float tree_support_branch_distance;
        public float tree_support_branch_diameter;
        public float tree_support_branch_angle;
        public float tree_support_branch_diameter_angle;
        public float initial_layer_print_height;
        public float layer_height;
    }

    #endregion
}
