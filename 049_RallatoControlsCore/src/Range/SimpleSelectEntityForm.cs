/*
 * Shows a modal pick-list over the rows of an ISimpleListDataProvider, with an extra "all" row
 * placed first. Launch wraps the caller's provider in SimpleAllListDataProvider, which builds that
 * first row as a plain dictionary and then appends the provider's own rows. The dialog closes with
 * OK either through the OK button or when a row is double-clicked, which is caught as a cell-edit
 * start. Launch then turns the selection into a text/id tuple, and returns null on Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Controls.Core.List;
using Rallato.Controls.Welvavel;

namespace Rallato.Controls.Core.Range
{
    public class SimpleSelectEntityForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private SimpleAllListControl _simpleAllList;
        private Button _okayButton;
        private Button _cancelButton;
        
        /// <summary>
        /// Private, so Launch is the only way to create the form; it hooks CellEditStarting so that
        /// a double-click confirms the choice instead of editing the row.
        /// </summary>
        private SimpleSelectEntityForm()
        {
            InitializeComponent();
            _simpleAllList.CellEditStarting += DoubleClickOK;
        }
        private class SimpleAllListDataProvider : ISimpleListDataProvider
        {
            private ISimpleListDataProvider _provider;
            internal SimpleAllListDataProvider(ISimpleListDataProvider provider)
            {
                _provider = provider;
            }
            public string AspectName
            {
                get { return _provider.AspectName; }
            }
            public string ColumnName
            {
                get { return _provider.ColumnName; }
            }
            public string IdentiferName
            {
                get { return _provider.IdentiferName; }
            }
            public List<object> GetData()
            {
                List<object> theResults = new List<object>();
                // The "all" row is a Dictionary rather than a provider item, and Launch tells it
                // apart from the other rows by that type alone.
                dynamic allItem = new Dictionary<string, object>();
                this.AddProperty(allItem, AspectName, "   " + RangeOrEntityControl.ALL_DELIMITER);
                // If the aspect and identifier names differ, the identifier key is set to null so
                // that the row carries no id; if they are the same, that one key already holds the
                // display text.
                if (AspectName != IdentiferName)
                {
                    allItem[IdentiferName] = null;
                }
                theResults.Add(allItem);
                theResults.AddRange(_provider.GetData());
                return theResults;
            }

            /// <summary>
            /// Overwrites the key if it already exists and adds it otherwise; on the freshly built
            /// row in GetData this always adds.
            /// </summary>
            private void AddProperty(dynamic expando, string propertyName, dynamic propertyValue)
            {
                var expandoDict = expando as IDictionary<string, object>; // Use the dictionary for Expando methods and properties.
                // Determine if the property already exists.
                if (expandoDict.ContainsKey(propertyName))
                {
                    expandoDict[propertyName] = propertyValue;
                }
                else // propertyName does not exist, so add the property.
                {
                    expandoDict.Add(propertyName, propertyValue);
                }

            }
        }

        public static Tuple<string, object> Launch(ISimpleListDataProvider provider)
        {
            Tuple<string, object> theTuple = null;
            SimpleSelectEntityForm theForm = new SimpleSelectEntityForm();
            // The check is case-sensitive: a ColumnName of "Customer" gives the title "Select
            // Customer", while "Select Customer" is kept as it is.
            if(!provider.ColumnName.Contains("Select"))
                theForm.Text = "Select " + provider.ColumnName;
            else
                theForm.Text = provider.ColumnName;

            theForm._simpleAllList.DataSourceProvider =new SimpleSelectEntityForm.SimpleAllListDataProvider(provider);
            if (theForm.ShowDialog() == DialogResult.OK)
            {
                // Any selected row that is a Dictionary, including the "all" row, maps to
                // (ALL_DELIMITER, null) instead of its own text and id.
                if(theForm._simpleAllList.SelectedObject is Dictionary<string,object>) 
                {
                    theTuple = new Tuple<string, object>(RangeOrEntityControl.ALL_DELIMITER,null);
                }
                else
                {
                    theTuple = new Tuple<string, object>(theForm._simpleAllList.SelectedItemText, theForm._simpleAllList.SelectedId);
                }
            }
            return theTuple;
        }

        private void DoubleClickOK(object sender, EventArgs e)
        {
            var eventArgs = e as CellEditEventArgs;
            // The exact-type check ignores subclasses of CellEditEventArgs; cancelling stops the
            // cell editor, and setting DialogResult before Close makes ShowDialog return OK.
            if (eventArgs != null && eventArgs.GetType() == typeof(CellEditEventArgs))
            {
                // Cancel row from editing and launching the Editor!!!!
                eventArgs.Cancel = true;

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._simpleAllList = new Rallato.Controls.Core.List.SimpleAllListControl();
            this._okayButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _simpleAllList
            // 
            this._simpleAllList.AllowGroups = false;
            this._simpleAllList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._simpleAllList.Location = new System.Drawing.Point(4, 3);
            this._simpleAllList.MultiRowSelect = false;
            this._simpleAllList.Name = "_simpleAllList";
            this._simpleAllList.ShowAll = false;
            this._simpleAllList.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._simpleAllList.Size = new System.Drawing.Size(267, 235);
            this._simpleAllList.SmallImageList = null;
            this._simpleAllList.TabIndex = 0;
            // 
            // _okayButton
            // 
            this._okayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._okayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okayButton.Location = new System.Drawing.Point(115, 244);
            this._okayButton.Name = "_okayButton";
            this._okayButton.Size = new System.Drawing.Size(75, 23);
            this._okayButton.TabIndex = 1;
            this._okayButton.Text = "OK";
            this._okayButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(196, 244);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // SimpleSelectEntityForm
            // 
            this.AcceptButton = this._okayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(276, 279);
            this.ControlBox = false;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okayButton);
            this.Controls.Add(this._simpleAllList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleSelectEntityForm";
            this.Text = "Select Choice";
            this.ResumeLayout(false);

        }
    }
}
