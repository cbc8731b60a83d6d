/*
 * Wraps one object in the Data dependency property of a Freezable, so it can be declared as a
 * resource and bound like any other dependency property.
 */
using System.Windows;

namespace Rallato.Controls.WPF.Custom.Helpers
{
    public class BindingProxy : Freezable
    {
        #region Freezable

        /// <summary>
        /// Freezable uses this factory when it clones, so copies stay BindingProxy instances.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy),
                new UIPropertyMetadata(null));

        public object Data
        {
            get { return (object) GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
    }
}
