/*
 * Replaces data bindings in a control's bindings collection so that each property holds at most
 * one binding. Every CreateBinding overload first removes any binding already on the named
 * property. It then adds a new Binding built from the given source and member, optionally with
 * formatting and an update mode, or with a Format handler.
 */
using System.Windows.Forms;

namespace Brivino.Gui.Mvvm.WinForms
{
    public static class BindingHelper
    {
        public static void CreateBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember)
        {
            // Removing first avoids the exception ControlBindingsCollection throws when a second
            // binding targets the same property.
            RemoveBinding(bindings, propertyName);
            AddBinding(bindings, propertyName, dataSource, dataMember);
        }

        public static void CreateBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode)
        {
            RemoveBinding(bindings, propertyName);
            AddBinding(bindings, propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
        }

        public static void CreateBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember, ConvertEventHandler bindingFormatEventHandler)
        {
            RemoveBinding(bindings, propertyName);
            AddBinding(bindings, propertyName, dataSource, dataMember, bindingFormatEventHandler);
        }

        static void AddBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember)
        {
            bindings.Add(new Binding(propertyName, dataSource, dataMember));
        }


        static void AddBinding(ControlBindingsCollection bindings, string propertyName,
            object dataSource, string dataMember, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode)
        {
            bindings.Add(new Binding(propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode));
        }


        public static void AddBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember, ConvertEventHandler bindingFormatEventHandler)
        {
            var b = new Binding(propertyName, dataSource, dataMember);
            // The handler runs when the source value is pushed to the control, so it can convert
            // e.Value before display.
            b.Format += bindingFormatEventHandler;
            bindings.Add(b);
        }


        static void RemoveBinding(ControlBindingsCollection bindings, string propertyName)
        {
            // The indexer returns null when no binding targets this property name, and then
            // nothing is removed.
            if (bindings[propertyName] != null)
            {
                bindings.Remove(bindings[propertyName]);
            }
        }
    }
}
