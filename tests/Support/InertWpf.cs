using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
    // Mono has no WPF, and the view models keep WPF types in their fields, so none of them loads here.
    // For the tests each WPF assembly they reach is made from the reference assembly the build compiles
    // against, with every body emptied: constructors and setters do nothing, getters and calls give the
    // type's default. All are made when the test assembly loads, before any test asks for WPF (Mono
    // remembers a reference that failed once, and a load waiting on another thread's making could deadlock).
    static class InertWpf
    {
        static readonly string references = typeof(InertWpf).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(a => a.Key == "WpfReferences").Value;

        [ModuleInitializer]
        internal static void Install()
        {
            var assemblies = new[] { "PresentationCore", "PresentationFramework", "System.Windows.Controls.Ribbon" }.ToDictionary(n => n, Inert);
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => assemblies.TryGetValue(new AssemblyName(e.Name).Name, out var inert) ? inert : null;
        }

        static bool Visible(MemberReference member)
        {
            // a member whose definition was taken out has lost its declaring type
            TypeReference type = member as TypeReference ?? member?.DeclaringType;
            TypeDefinition definition = type?.Resolve();
            return definition != null && (definition.IsPublic || definition.IsNestedPublic);
        }

        // The attributes WPF keeps for itself, and the one that keeps a reference assembly from running.
        static void Strip(Mono.Cecil.ICustomAttributeProvider member)
        {
            foreach (var attribute in member.CustomAttributes.Where(a => !Visible(a.AttributeType) || a.AttributeType.Name == "ReferenceAssemblyAttribute").ToList())
                member.CustomAttributes.Remove(attribute);
        }

        static Assembly Inert(string name)
        {
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(references);
            var module = ModuleDefinition.ReadModule(Path.Combine(references, name + ".dll"), new ReaderParameters { AssemblyResolver = resolver });
            Strip(module.Assembly);
            // Only what other assemblies can reach stays: the rest names WPF's internals, which Mono's
            // WindowsBase lacks.
            foreach (var type in module.GetTypes())
            {
                foreach (var field in type.Fields.Where(f => !f.IsPublic && !f.IsFamily && !f.IsFamilyOrAssembly).ToList())
                    type.Fields.Remove(field);
                foreach (var implemented in type.Interfaces.Where(i => !Visible(i.InterfaceType)).ToList())
                    type.Interfaces.Remove(implemented);
                // an explicit implementation of a public interface stays
                foreach (var method in type.Methods.Where(m => !m.IsPublic && !m.IsFamily && !m.IsFamilyOrAssembly && !(m.HasOverrides && m.Overrides.All(Visible))).ToList())
                    type.Methods.Remove(method);
                foreach (var property in type.Properties.Where(p => !type.Methods.Contains(p.GetMethod) && !type.Methods.Contains(p.SetMethod)).ToList())
                    type.Properties.Remove(property);
                foreach (var property in type.Properties)
                {
                    if (!type.Methods.Contains(property.GetMethod)) property.GetMethod = null;
                    if (!type.Methods.Contains(property.SetMethod)) property.SetMethod = null;
                }
                foreach (var e in type.Events.Where(e => !type.Methods.Contains(e.AddMethod)).ToList())
                    type.Events.Remove(e);
                foreach (var member in new Mono.Cecil.ICustomAttributeProvider[] { type }.Concat(type.Fields).Concat(type.Properties).Concat(type.Events)
                    .Concat(type.Methods).Concat(type.Methods.SelectMany(m => m.Parameters)).Concat(type.Methods.Select(m => m.MethodReturnType)))
                    Strip(member);
            }
            foreach (var method in module.GetTypes().SelectMany(t => t.Methods).Where(m => m.HasBody))
            {
                var body = method.Body;
                body.Instructions.Clear();
                body.ExceptionHandlers.Clear();
                body.Variables.Clear();
                if (method.ReturnType.MetadataType != MetadataType.Void)
                {
                    var result = new VariableDefinition(method.ReturnType);
                    body.Variables.Add(result);
                    body.InitLocals = true;
                    body.GetILProcessor().Emit(OpCodes.Ldloc, result);
                }
                // a constructor runs its base's parameterless one, so that Mono's WindowsBase sets up the
                // DependencyObject (its values and dispatcher) under each inert one
                MethodDefinition baseConstructor = method.IsConstructor && !method.IsStatic && !method.DeclaringType.IsValueType && !method.DeclaringType.BaseType.IsGenericInstance
                    ? method.DeclaringType.BaseType.Resolve()?.Methods
                    .FirstOrDefault(m => m.IsConstructor && !m.IsStatic && !m.HasParameters && (m.IsPublic || m.IsFamily || m.IsFamilyOrAssembly))
                    : null;
                if (baseConstructor != null)
                {
                    body.GetILProcessor().Emit(OpCodes.Ldarg_0);
                    body.GetILProcessor().Emit(OpCodes.Call, module.ImportReference(baseConstructor));
                }
                body.GetILProcessor().Emit(OpCodes.Ret);
            }
            var bytes = new MemoryStream();
            module.Write(bytes);
            return Assembly.Load(bytes.ToArray());
        }
    }
}
