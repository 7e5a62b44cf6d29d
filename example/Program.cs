// The example host: does the native plug-in's part and no more. It loads a loader assembly, finds
// its entry points by their [DllExport] export names and calls those named on the command line
// with a plug-in extension handle. Dialogs the program opens are answered by closing them (as
// Cancel), with their text written to stderr, so a run needs no one at the screen.
//   mono ExampleHost.exe [loader.dll | loader name] EntryPoint... [another loader EntryPoint...]
// The editor loader is the default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ExampleHost
{
    public static class Exports
    {
        // Export name of each method marked [DllExport]: the attribute's ExportName (first string
        // argument or named argument), else the method name. Read from the attribute data, so the
        // host needs no reference to the attribute's assembly.
        public static Dictionary<string, MethodInfo> Find(Assembly assembly)
        {
            var result = new Dictionary<string, MethodInfo>();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            foreach (var method in assembly.GetTypes().SelectMany(t => t.GetMethods(all)))
                foreach (var data in method.GetCustomAttributesData().Where(d => d.AttributeType.Name == "DllExportAttribute"))
                {
                    var name = data.ConstructorArguments.Where(a => a.ArgumentType == typeof(string)).Select(a => (string)a.Value)
                        .Concat(data.NamedArguments.Where(a => a.MemberName == "ExportName").Select(a => (string)a.TypedValue.Value))
                        .FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? method.Name;
                    result[name] = method;
                }
            return result;
        }

        // Calls an entry point as the plug-in does: IntPtr arguments get the extension handle, all
        // others their neutral value. An instance entry point is reached through its type's
        // static singleton field.
        public static object Call(MethodInfo method, IntPtr pluginExtension)
        {
            var args = method.GetParameters().Select(p => p.ParameterType == typeof(IntPtr) ? pluginExtension
                : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            var target = method.IsStatic ? null : method.DeclaringType
                .GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .First(f => f.FieldType == method.DeclaringType).GetValue(null);
            return method.Invoke(target, args);
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var exports = Load(Path.Combine(folder, "GarsaNex.LanteTro.PDF.Loader.dll"));
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                Console.Error.WriteLine("unhandled on a thread of the program: {0}", (e.ExceptionObject as Exception)?.Message);
            var pluginExtension = Marshal.AllocHGlobal(64);
            var dialogs = new Timer { Interval = 500 };
            dialogs.Tick += (s, e) => AnswerDialogs();
            dialogs.Start();
            var unknown = 0;
            foreach (var name in args)
            {
                // A loader (file or assembly name, not an export of the current one) switches the
                // host to it for the names after it.
                if (!exports.ContainsKey(name) && (name.EndsWith(".dll") || File.Exists(Path.Combine(folder, name + ".dll"))))
                {
                    exports = Load(name.EndsWith(".dll") ? Path.GetFullPath(name) : Path.Combine(folder, name + ".dll"));
                    continue;
                }
                try
                {
                    if (!exports.TryGetValue(name, out var method))
                    {
                        unknown++;
                        Console.Error.WriteLine("{0}: no such export", name);
                        continue;
                    }
                    Console.WriteLine("{0} returned {1}", name, Exports.Call(method, pluginExtension));
                }
                catch (Exception ex)
                {
                    var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    Console.Error.WriteLine("{0} failed: {1}: {2}", name, inner.GetType().Name, inner.Message);
                }
            }
            dialogs.Stop();
            return unknown;
        }

        private static Dictionary<string, MethodInfo> Load(string loader)
        {
            var exports = Exports.Find(Assembly.LoadFrom(loader));
            Console.WriteLine("{0}: exports {1}", Path.GetFileName(loader), string.Join(", ", exports.Keys));
            return exports;
        }

        private static void AnswerDialogs()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                Console.Error.WriteLine("dialog '{0}' closed (Cancel): {1}", form.Text, text);
                form.Close();
            }
        }
    }
}
