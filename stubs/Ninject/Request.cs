// Stand-in for Ninject (not served by any registry): the request a factory method sees
// (c.Request.ParentContext.Plan.Type is the type whose constructor asked for the value) and
// the binding-configuration view of a binding (IHaveBindingConfiguration).
using System;
using Ninject.Activation;
using Ninject.Infrastructure;

namespace Ninject.Infrastructure
{
    public interface IHaveBindingConfiguration
    {
        Ninject.BindingConfiguration BindingConfiguration { get; }
    }
}

namespace Ninject.Activation
{
    public interface IPlan
    {
        Type Type { get; }
    }

    public interface IRequest
    {
        Ninject.Syntax.IContext ParentContext { get; }
    }
}

namespace Ninject
{
    public abstract partial class KernelBase
    {
        // The type being built while its constructor's parameters are resolved.
        [ThreadStatic] internal static Type CurrentTarget;

        object ResolveFor(Type target, Type service, string name)
        {
            var outer = CurrentTarget;
            CurrentTarget = target;
            try { return Resolve(service, name, new Parameters.IParameter[0], false); }
            finally { CurrentTarget = outer; }
        }
    }
}

namespace Ninject.Syntax
{
    public partial interface IContext
    {
        IRequest Request { get; }
        IPlan Plan { get; }
    }

    partial class Context : IPlan, IRequest
    {
        // The type being built when this context was made; null for a request from Get.
        readonly Type parentType = KernelBase.CurrentTarget;
        public IRequest Request => this;
        public IContext ParentContext => this;
        public IPlan Plan => this;
        public Type Type => parentType;
    }

    partial class BindingBuilder<T> : IHaveBindingConfiguration { }
}
