using System;
using System.IO;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Tests
{
    // Mono's WindowsBase has no Dispatcher.Invoke(Action), which the find and its resets call. Run under
    // Mono, this writes a copy of the machine's own WindowsBase into the folder given, with that overload
    // added: it runs the action on the calling thread. The test run names the folder in MONO_PATH, which
    // Mono searches ahead of its GAC.
    static class Program
    {
        static void Main(string[] args)
        {
            ModuleDefinition module = ModuleDefinition.ReadModule(typeof(System.Windows.Threading.Dispatcher).Assembly.Location);
            var invoke = new MethodDefinition("Invoke", MethodAttributes.Public | MethodAttributes.HideBySig, module.TypeSystem.Void);
            invoke.Parameters.Add(new ParameterDefinition("callback", ParameterAttributes.None, module.ImportReference(typeof(Action))));
            ILProcessor il = invoke.Body.GetILProcessor();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Callvirt, module.ImportReference(typeof(Action).GetMethod("Invoke")));
            il.Emit(OpCodes.Ret);
            module.GetType("System.Windows.Threading.Dispatcher").Methods.Add(invoke);
            Directory.CreateDirectory(args[0]);
            module.Write(Path.Combine(args[0], "WindowsBase.dll"));
        }
    }
}
