// Runs a test body in an assembly load context of its own, with fresh copies of the game, the
// stand-ins and this assembly, so the game's static state starts clean in every test, as it does
// in a new player.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

public static class Sandbox
{
    class Context : AssemblyLoadContext
    {
        public Context() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            if (name.Name.StartsWith("xunit") || !File.Exists(file))
                return null;
            return LoadFromAssemblyPath(file);
        }
    }

    /// <summary>Runs body, a lambda that captures nothing, in a fresh copy of the game.</summary>
    public static void Run(Action body)
    {
        MethodInfo method = body.Method;
        Context context = new Context();
        try
        {
            Assembly tests = context.LoadFromAssemblyName(typeof(Sandbox).Assembly.GetName());
            Type type = tests.GetType(method.DeclaringType.FullName, true);
            object target = method.IsStatic ? null : Activator.CreateInstance(type, true);
            type.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }
}
