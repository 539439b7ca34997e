/*
 * Shared static state for a loaded background image and its path, plus a helper that rounds a
 * double to a given number of decimal places by adding half a unit and cutting its
 * invariant-culture string.
 */
using System;
namespace XPrintLib
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 图片是否加载标示
        /// </summary>
        public static bool ImgLoadFlag = false;
        /// <summary>
        /// 截图，载入到背景上的图片
        /// </summary>
        public static System.Drawing.Image BackImg = null;
        /// <summary>
        /// 截图，载入到背景上的图片路径
        /// </summary>
        public static string BackImgPath = string.Empty;

        public static double Round(double d, int i)//四舍五入，i是小数点后面的位置
        {
            // Adds half a unit at digit i+1, away from zero, so truncation rounds half away from
            // zero. For example, 1.25 with i=1 becomes 1.3.
            d += d >= 0 ? 5 * Math.Pow(10, -(i + 1)) : -5 * Math.Pow(10, -(i + 1));
            String dstr = d.ToString(System.Globalization.CultureInfo.InvariantCulture);

            string[] strArry = dstr.Split('.');
            // A result with no decimal point returns the shifted value as is.
            if (strArry.Length < 2)
            {
                return d;
            }
            int pointStart = dstr.IndexOf(".");
            String strE = strArry[0];
            String strU = strArry[1];
            if (strU.Length > i)
            {
                // Keeps only the first i digits after the point.
                strU = dstr.Substring(pointStart + 1, i);
            }
            String dstr2 = strE + "." + strU;
            d = Double.Parse(dstr2, System.Globalization.CultureInfo.InvariantCulture);
            return d;
        }

        public static double GetAbValue()
        {
            return 39;
        }
        public Tools()
        {
        }
    }
}
