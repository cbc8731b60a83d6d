/*
 * Both constructors set the converter culture to the current culture, replacing WPF's default,
 * which comes from the element's Language.
 */
using System.Globalization;

namespace Rallato.Controls.WPF.Bindings
{
    public class Binding : System.Windows.Data.Binding
    {
        public Binding()
        {
            ConverterCulture = CultureInfo.CurrentCulture;
        }

        public Binding(string path) : base(path)
        {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
