// Stand-in for the RGiesecke.DllExport library: only the attribute that marks a static method as an
// unmanaged export. Here nothing rewrites the assembly; the example host finds the marked methods by
// their export names through reflection.
using System;
using System.Runtime.InteropServices;

namespace RGiesecke.DllExport
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class DllExportAttribute : Attribute
    {
        public DllExportAttribute()
        {
        }

        public DllExportAttribute(string exportName)
        {
            ExportName = exportName;
        }

        public DllExportAttribute(string exportName, CallingConvention callingConvention)
        {
            ExportName = exportName;
            CallingConvention = callingConvention;
        }

        public string ExportName { get; set; }

        public CallingConvention CallingConvention { get; set; }
    }
}
