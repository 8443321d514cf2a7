// Stand-in for the host application's high-DPI helper, which cannot be had here.
using System;
using System.Drawing;
using System.Resources;

namespace Autodesk.Gis.Map.HiPPI
{
    public static class HiDpi
    {
        /// <summary>The display's DPI over the standard 96.</summary>
        public static double GetDpiScalingValue()
        {
            return GetMonitorStandardDpiX() / 96.0;
        }

        public static float GetMonitorStandardDpiX()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX;
            }
        }

        public static float GetMonitorStandardDpiY()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiY;
            }
        }

        /// <summary>The named bitmap from the given resources.</summary>
        public static Bitmap LoadBitmapResourceDPIAware(string name, ResourceManager resources)
        {
            return (Bitmap)resources.GetObject(name);
        }
    }
}
