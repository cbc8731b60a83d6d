// Stand-in for Microsoft.Xaml.Behaviors' Behavior<T> (package not served here): attaches a behavior to one
// element and calls the derived class's OnAttached/OnDetaching hooks.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null && !ReferenceEquals(AssociatedObject, dependencyObject))
                throw new InvalidOperationException("The behavior is already attached to another element.");
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }
}
