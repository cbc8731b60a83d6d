// Stand-in for Ninject (not served by any registry): a small working kernel. Types are bound to
// implementations, constants or factory methods; unbound concrete types bind to themselves; a
// constructor is chosen by the most parameters that can be satisfied, and [Inject] properties are set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Modules;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public class NamedAttribute : Attribute
    {
        public NamedAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public interface IResolutionRoot
    {
        object Get(Type service, params IParameter[] parameters);
        object TryGet(Type service, params IParameter[] parameters);
    }

    public interface IBindingRoot
    {
        IBindingToSyntax<T> Bind<T>();
        IBindingToSyntax<T> Rebind<T>();
    }

    public interface IKernel : IResolutionRoot, IBindingRoot, IDisposable
    {
        void Load(params INinjectModule[] modules);
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IResolutionRoot root, params IParameter[] parameters) => (T)root.Get(typeof(T), parameters);
        public static T Get<T>(this IResolutionRoot root, string name, params IParameter[] parameters) => (T)((KernelBase)root).Resolve(typeof(T), name, parameters, true);
        public static T TryGet<T>(this IResolutionRoot root, params IParameter[] parameters) => (T)root.TryGet(typeof(T), parameters);
    }

    public class Binding
    {
        public Type Service;
        public Type Implementation;
        public Func<IKernel, object> Method;
        public bool HasConstant;
        public object Constant;
        public bool Singleton;
        public object Instance;
        public string Name;
        public BindingConfiguration BindingConfiguration { get; } = new BindingConfiguration();
    }

    public class BindingConfiguration
    {
        public bool IsImplicit { get; set; }
    }

    public abstract partial class KernelBase : IKernel
    {
        readonly List<Binding> bindings = new List<Binding>();
        readonly List<INinjectModule> modules = new List<INinjectModule>();

        protected KernelBase(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(params INinjectModule[] toLoad)
        {
            foreach (var module in toLoad.Where(m => m != null))
            {
                modules.Add(module);
                module.OnLoad(this);
            }
        }

        public IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding { Service = typeof(T) };
            bindings.Add(binding);
            return new BindingBuilder<T>(binding);
        }

        public IBindingToSyntax<T> Rebind<T>()
        {
            bindings.RemoveAll(b => b.Service == typeof(T));
            return Bind<T>();
        }

        public void Unbind<T>()
        {
            bindings.RemoveAll(b => b.Service == typeof(T));
        }

        public object Get(Type service, params IParameter[] parameters) => Resolve(service, null, parameters, true);

        public object TryGet(Type service, params IParameter[] parameters) => Resolve(service, null, parameters, false);

        internal object Resolve(Type service, string name, IParameter[] parameters, bool required)
        {
            var binding = bindings.LastOrDefault(b => b.Service == service && (name == null || b.Name == name))
                ?? (name == null ? null : bindings.LastOrDefault(b => b.Service == service));
            if (binding == null)
            {
                if (service == typeof(IKernel) || service == typeof(IResolutionRoot))
                    return this;
                if (!service.IsAbstract && !service.IsInterface && !service.IsPrimitive && service != typeof(string) && !service.IsValueType)
                    return Create(service, parameters);
                if (required)
                    throw new ActivationException($"Error activating {service.Name}: no matching bindings are available.");
                return null;
            }
            if (binding.HasConstant)
                return binding.Constant;
            if (binding.Singleton && binding.Instance != null)
                return binding.Instance;
            var instance = binding.Method != null ? binding.Method(this) : Create(binding.Implementation ?? service, parameters);
            if (binding.Singleton)
                binding.Instance = instance;
            return instance;
        }

        object Create(Type type, IParameter[] parameters)
        {
            parameters = parameters ?? new IParameter[0];
            var ctors = type.GetConstructors().OrderByDescending(c => c.IsDefined(typeof(InjectAttribute), true)).ThenByDescending(c => c.GetParameters().Length);
            foreach (var ctor in ctors)
            {
                var args = new List<object>();
                foreach (var p in ctor.GetParameters())
                {
                    var given = parameters.OfType<ConstructorArgument>().FirstOrDefault(a => a.Name == p.Name);
                    if (given != null) { args.Add(given.Value); continue; }
                    var named = p.GetCustomAttribute<NamedAttribute>();
                    var value = CanResolve(p.ParameterType, named?.Name) ? ResolveFor(type, p.ParameterType, named?.Name) : null;
                    if (value == null)
                    {
                        if (p.HasDefaultValue) { args.Add(p.DefaultValue); continue; }
                        args = null;
                        break;
                    }
                    args.Add(value);
                }
                if (args == null)
                    continue;
                var instance = ctor.Invoke(args.ToArray());
                InjectProperties(instance);
                return instance;
            }
            throw new ActivationException($"Error activating {type.Name}: no constructor whose parameters can be resolved.");
        }

        bool CanResolve(Type type, string name)
        {
            if (bindings.Any(b => b.Service == type)) return true;
            if (type == typeof(IKernel) || type == typeof(IResolutionRoot)) return true;
            return !type.IsAbstract && !type.IsInterface && !type.IsPrimitive && type != typeof(string) && !type.IsValueType;
        }

        void InjectProperties(object instance)
        {
            foreach (var prop in instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .Where(p => p.IsDefined(typeof(InjectAttribute), true) && p.CanWrite))
                prop.SetValue(instance, Resolve(prop.PropertyType, prop.GetCustomAttribute<NamedAttribute>()?.Name, new IParameter[0], true));
        }

        public void Dispose()
        {
            foreach (var module in modules)
                module.OnUnload(this);
            foreach (var b in bindings.Where(b => b.Singleton && b.Instance is IDisposable && !b.HasConstant))
                ((IDisposable)b.Instance).Dispose();
            bindings.Clear();
        }
    }

    public class StandardKernel : KernelBase
    {
        public StandardKernel(params INinjectModule[] modules) : base(modules) { }
    }
}

namespace Ninject.Parameters
{
    public interface IParameter
    {
        string Name { get; }
    }

    public class ConstructorArgument : IParameter
    {
        public ConstructorArgument(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingNamedWithOrOnSyntax<T>
    {
        BindingConfiguration BindingConfiguration { get; }
        IBindingNamedWithOrOnSyntax<T> Named(string name);
        IBindingNamedWithOrOnSyntax<T> InSingletonScope();
        IBindingNamedWithOrOnSyntax<T> InTransientScope();
    }

    public interface IBindingToSyntax<T> : IBindingNamedWithOrOnSyntax<T>
    {
        IBindingNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingNamedWithOrOnSyntax<T> To(Type implementation);
        IBindingNamedWithOrOnSyntax<T> ToSelf();
        IBindingNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T;
        IBindingNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method);
    }

    public partial interface IContext
    {
        IKernel Kernel { get; }
    }

    partial class Context : IContext
    {
        public IKernel Kernel { get; set; }
    }

    partial class BindingBuilder<T> : IBindingToSyntax<T>
    {
        readonly Binding binding;
        public BindingBuilder(Binding binding) { this.binding = binding; }
        public BindingConfiguration BindingConfiguration => binding.BindingConfiguration;
        public IBindingNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T => To(typeof(TImplementation));
        public IBindingNamedWithOrOnSyntax<T> To(Type implementation) { binding.Implementation = implementation; return this; }
        public IBindingNamedWithOrOnSyntax<T> ToSelf() => To(typeof(T));
        public IBindingNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T { binding.HasConstant = true; binding.Constant = value; return this; }
        public IBindingNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method) { binding.Method = k => method(new Context { Kernel = k }); return this; }
        public IBindingNamedWithOrOnSyntax<T> Named(string name) { binding.Name = name; return this; }
        public IBindingNamedWithOrOnSyntax<T> InSingletonScope() { binding.Singleton = true; return this; }
        public IBindingNamedWithOrOnSyntax<T> InTransientScope() { binding.Singleton = false; return this; }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
        void OnUnload(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule, IBindingRoot
    {
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public void OnUnload(IKernel kernel)
        {
            Unload();
            Kernel = null;
        }

        public abstract void Load();

        public virtual void Unload() { }

        public IBindingToSyntax<T> Bind<T>() => Kernel.Bind<T>();

        public IBindingToSyntax<T> Rebind<T>() => Kernel.Rebind<T>();
    }
}
