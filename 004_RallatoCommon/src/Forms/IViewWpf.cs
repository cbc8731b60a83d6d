/*
 * WPF view bound to a view model of type T, shown with a nullable dialog result.
 */
using System;

namespace Rallato.Common.Forms
{
    public interface IViewWpf<T> : ICloseableView
    {
        Nullable<bool> Display();
        void Bind(T vm);
        Nullable<bool> DialogResult { get; set; }
    }
}
