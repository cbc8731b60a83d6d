/*
 * Base for POS forms that tracks whether the form is on screen and passes binding requests to
 * BindingHelper. The constructor attaches handlers that set IsShowing to true on Shown and to
 * false on FormClosing.
 */
using System;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;

namespace Brivino.Pos.Gui.WinForms
{
    public class PosBaseView<TViewModel> : BaseView<TViewModel>
    {
        protected PosBaseView() {
            this.Shown += OnShown;
            FormClosing += OnFormClosing;
            IsShowing = false;
        }

        public bool IsShowing { get; private set; }

        private void OnShown(object sender, EventArgs eventArgs) {
            IsShowing = true;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            IsShowing = false;
        }

        protected void CreateBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember) {
            BindingHelper.CreateBinding(bindings, propertyName, dataSource, dataMember);
        }

        /// <summary>
        /// This overload also passes the formatting flag and the update mode; when the mode is
        /// omitted, it is OnValidation.
        /// </summary>
        protected void CreateBinding(ControlBindingsCollection bindings, string propertyName, object dataSource, string dataMember, bool formattingEnabled, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnValidation) {
            BindingHelper.CreateBinding(bindings, propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
        }
    }
}
