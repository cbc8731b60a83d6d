// Stand-in for Ninject (not served by any registry): a small working kernel. Types are bound to
// implementations, constants or factory methods; unbound concrete types bind to themselves; a
// constructor is chosen by [Inject] first, then by the most parameters that can be satisfied.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Infrastructure;
using Ninject.Modules;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject
{
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class NamedAttribute : Attribute
    {
        public NamedAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public interface IKernel : IDisposable
    {
        void Load(params INinjectModule[] modules);
        IBindingToSyntax<T> Bind<T>();
        IBindingToSyntax<T> Rebind<T>();
        object Get(Type service, params ConstructorArgument[] arguments);
        T Get<T>(params ConstructorArgument[] arguments);
        T TryGet<T>();
    }

    class Binding
    {
        public Type Service;
        public Type Implementation;
        public Func<object> Method;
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

    public class StandardKernel : IKernel
    {
        // The type being built while its constructor's parameters are resolved.
        [ThreadStatic] internal static Type CurrentTarget;

        readonly List<Binding> bindings = new List<Binding>();

        public StandardKernel(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(params INinjectModule[] modules)
        {
            foreach (var module in modules.Where(m => m != null))
                module.OnLoad(this);
        }

        public IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding { Service = typeof(T) };
            bindings.Add(binding);
            return new BindingBuilder<T>(binding);
        }

        public IBindingToSyntax<T> Rebind<T>()
        {
            Unbind<T>();
            return Bind<T>();
        }

        public void Unbind<T>()
        {
            bindings.RemoveAll(b => b.Service == typeof(T));
        }

        public object Get(Type service, params ConstructorArgument[] arguments) => Resolve(service, null, arguments, true);

        public T Get<T>(params ConstructorArgument[] arguments) => (T)Get(typeof(T), arguments);

        public T TryGet<T>() => (T)Resolve(typeof(T), null, null, false);

        object Resolve(Type service, string name, ConstructorArgument[] arguments, bool required)
        {
            var binding = bindings.LastOrDefault(b => b.Service == service && (name == null || b.Name == name))
                ?? (name == null ? null : bindings.LastOrDefault(b => b.Service == service));
            if (binding == null)
            {
                if (service == typeof(IKernel))
                    return this;
                // An array asks for every binding of its element type (multi-bound services).
                if (service.IsArray && bindings.Any(b => b.Service == service.GetElementType()))
                {
                    var all = bindings.Where(b => b.Service == service.GetElementType()).Select(b => Activate(b, service.GetElementType(), arguments)).ToArray();
                    var array = Array.CreateInstance(service.GetElementType(), all.Length);
                    Array.Copy(all, array, all.Length);
                    return array;
                }
                if (!service.IsAbstract && !service.IsInterface && !service.IsPrimitive && service != typeof(string) && !service.IsValueType)
                    return Create(service, arguments);
                if (required)
                    throw new InvalidOperationException($"Error activating {service.Name}: no matching bindings are available.");
                return null;
            }
            return Activate(binding, service, arguments);
        }

        object Activate(Binding binding, Type service, ConstructorArgument[] arguments)
        {
            if (binding.HasConstant)
                return binding.Constant;
            if (binding.Singleton && binding.Instance != null)
                return binding.Instance;
            var instance = binding.Method != null ? binding.Method() : Create(binding.Implementation ?? service, arguments);
            if (binding.Singleton)
                binding.Instance = instance;
            return instance;
        }

        object Create(Type type, ConstructorArgument[] arguments)
        {
            arguments = arguments ?? new ConstructorArgument[0];
            var ctors = type.GetConstructors().OrderByDescending(c => c.IsDefined(typeof(InjectAttribute), true)).ThenByDescending(c => c.GetParameters().Length);
            foreach (var ctor in ctors)
            {
                var args = new List<object>();
                foreach (var p in ctor.GetParameters())
                {
                    var given = arguments.FirstOrDefault(a => a.Name == p.Name);
                    if (given != null) { args.Add(given.Value); continue; }
                    var value = ResolveFor(type, p.ParameterType, p.GetCustomAttribute<NamedAttribute>()?.Name);
                    if (value == null)
                    {
                        if (p.HasDefaultValue) { args.Add(p.DefaultValue); continue; }
                        args = null;
                        break;
                    }
                    args.Add(value);
                }
                if (args != null)
                    return ctor.Invoke(args.ToArray());
            }
            throw new InvalidOperationException($"Error activating {type.Name}: no constructor whose parameters can be resolved.");
        }

        object ResolveFor(Type target, Type service, string name)
        {
            var outer = CurrentTarget;
            CurrentTarget = target;
            try { return Resolve(service, name, null, false); }
            finally { CurrentTarget = outer; }
        }

        public void Dispose()
        {
            foreach (var b in bindings.Where(b => b.Singleton && b.Instance is IDisposable && !b.HasConstant))
                ((IDisposable)b.Instance).Dispose();
            bindings.Clear();
        }
    }
}

namespace Ninject.Parameters
{
    public class ConstructorArgument
    {
        public ConstructorArgument(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }
}

namespace Ninject.Infrastructure
{
    public interface IHaveBindingConfiguration
    {
        BindingConfiguration BindingConfiguration { get; }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingNamedWithOrOnSyntax<T>
    {
        IBindingNamedWithOrOnSyntax<T> Named(string name);
        IBindingNamedWithOrOnSyntax<T> InSingletonScope();
    }

    public interface IBindingToSyntax<T> : IBindingNamedWithOrOnSyntax<T>
    {
        IBindingNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingNamedWithOrOnSyntax<T> ToSelf();
        IBindingNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T;
        IBindingNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method);
    }

    // What a factory method sees: c.Request.ParentContext.Plan.Type is the type whose constructor
    // asked for the value (null for a request from Get); request, parent context and plan are one here.
    public interface IContext
    {
        IContext Request { get; }
        IContext ParentContext { get; }
        IContext Plan { get; }
        Type Type { get; }
    }

    class Context : IContext
    {
        public IContext Request => this;
        public IContext ParentContext => this;
        public IContext Plan => this;
        public Type Type { get; } = StandardKernel.CurrentTarget;
    }

    class BindingBuilder<T> : IBindingToSyntax<T>, IHaveBindingConfiguration
    {
        readonly Binding binding;
        public BindingBuilder(Binding binding) { this.binding = binding; }
        public BindingConfiguration BindingConfiguration => binding.BindingConfiguration;
        public IBindingNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T { binding.Implementation = typeof(TImplementation); return this; }
        public IBindingNamedWithOrOnSyntax<T> ToSelf() => To<T>();
        public IBindingNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T { binding.HasConstant = true; binding.Constant = value; return this; }
        public IBindingNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method) { binding.Method = () => method(new Context()); return this; }
        public IBindingNamedWithOrOnSyntax<T> Named(string name) { binding.Name = name; return this; }
        public IBindingNamedWithOrOnSyntax<T> InSingletonScope() { binding.Singleton = true; return this; }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule
    {
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public abstract void Load();

        public IBindingToSyntax<T> Bind<T>() => Kernel.Bind<T>();

        public IBindingToSyntax<T> Rebind<T>() => Kernel.Rebind<T>();
    }
}
