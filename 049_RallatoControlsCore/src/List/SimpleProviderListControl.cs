/*
 * Narrows the provider list to a single ID column without groups. ColumnName reads and sets that
 * column's header text.
 */
namespace Rallato.Controls.Core.List {
    using Rallato.Controls.Welvavel;

    public class SimpleProviderListControl : ProviderListControl {
        public SimpleProviderListControl() {
            // Removing positions 3, 2 and 1 from the end avoids index shifts and, given the base
            // column order, leaves only the ID column.
            this._welvavelControl.Columns.RemoveAt(3);
            this._welvavelControl.Columns.RemoveAt(2);
            this._welvavelControl.Columns.RemoveAt(1);
            this._welvavelControl.AllColumns.RemoveAt(3);
            this._welvavelControl.AllColumns.RemoveAt(2);
            this._welvavelControl.AllColumns.RemoveAt(1);
            (this._welvavelControl.Columns[0] as OLVColumn).FillsFreeSpace = true;
            this._welvavelControl.ShowGroups = false;


        }

        public string ColumnName {
            get { return (this._welvavelControl.Columns[0] as OLVColumn).Text; }
            set { (this._welvavelControl.Columns[0] as OLVColumn).Text = value; }
        }

        private void InitializeComponent() {
            this._welvavelControl.BeginInit();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SimpleProviderListControl";
            this._welvavelControl.EndInit();
            this.ResumeLayout(false);
        }
    }
}
