// Stand-ins for the host application's help call and user configuration, and empty types for
// host namespaces that the dialog names but does not call. The host cannot be had here.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        /// <summary>Writes the help file and topic that the host was asked to show.</summary>
        public static void InvokeHelp(string file, string topic)
        {
            Console.WriteLine("Help: file '" + file + "', topic '" + topic + "'");
        }
    }
}

namespace Autodesk.Gis.Map.AcDbLink.DatabaseServices
{
    public class DatabaseLink
    {
    }
}

namespace Autodesk.Gis.Map.ObjectData
{
    public class Table
    {
    }

    public class TableRecord
    {
    }
}

public static class UserConfiguration
{
    /// <summary>The host's admin path.</summary>
    public static char[] getAdminPath()
    {
        return AppDomain.CurrentDomain.BaseDirectory.ToCharArray();
    }
}
