/*
 * Supplies named System.Drawing colors, each parsed from a hex string by FromHex, and each
 * property parses its string again on every read. AllColors is also rebuilt on every read. It
 * reflects over the public static properties of type Color, so the 17 colors here come keyed by
 * property name, e.g. "RED". A new Color property joins it with no other change, while AllColors
 * itself is left out because its type differs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Aura.Util
{
    /// <summary>
    /// 扩展Color使用十六进制字符串
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Adds a leading # when it is missing and parses through ColorConverter. Any failure, a
        /// null string included, is rethrown as an ArgumentException that names hex and keeps the
        /// original exception as its inner exception.
        /// </summary>
        private static System.Drawing.Color FromHex(string hex)
        {
            try
            {
                var converter = new ColorConverter();
                // Lets callers pass "FF7DCEA0" as well as "#FF7DCEA0".
                if (!hex.StartsWith("#"))
                {
                    hex = "#" + hex;
                }
                return (System.Drawing.Color)converter.ConvertFromString(hex);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("无效的颜色格式: " + hex, nameof(hex), ex);
            }
        }

        // 绿色
        public static Color GREEN => FromHex("#FF7DCEA0");

        // 黄色
        public static Color YELLOW => FromHex("#FFF7DC6F");

        // 紫色
        public static Color VIOLET => FromHex("#FF695ddb");

        // 橙色
        public static Color ORANGE => FromHex("#FFE59866");

        // 橙色（各向异性）
        public static Color ANISO_ORANGE => FromHex("#F04E2AFF");

        // 蓝绿色
        public static Color BLUE_GREEN => FromHex("#FF76D7C4");

        // 红色
        public static Color RED => FromHex("#FFEC7063");

        // 蓝色
        public static Color BLUE => FromHex("#FF4286F4");

        // 粉色
        public static Color PINK => FromHex("#FFF06292");

        // 深紫色
        public static Color DARK_MAGENTA => FromHex("#A62B91FF");

        // 淡紫色
        public static Color PURPLE => FromHex("#FFBB8FCE");

        // 深灰色
        public static Color DARK_GRAY => FromHex("#FF474747");

        // 浅灰色
        public static Color LIGHT_GRAY => FromHex("#FFA3A3A3");

        // 白色
        public static Color WHITE => FromHex("#FFFFFFFF");

        // 黑色
        public static Color BLACK => FromHex("#FF000000");

        // KHAKI
        public static Color KHAKI => FromHex("#F0E68C");

        // CHOCALATE
        public static Color CHOCALATE => FromHex("#5C3317");

        /// <summary>
        /// 获取类中所有Color属性
        /// </summary>
        public static IReadOnlyDictionary<string, Color> AllColors =>
            typeof(ColorHelper)
                .GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(Color))
                .ToDictionary(p => p.Name, p => (Color)p.GetValue(null));
    }
}
