using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// A drop-down list that shows each item's first NumOfColumnsToDisplay public properties side by side
    /// (the subscriber picker: subscriber, carrier, employer), with lines between the columns where asked.
    /// </summary>
    public class MultiColumnComboBox : ComboBox
    {
        private const int ColumnWidth = 160;

        public MultiColumnComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        public int NumOfColumnsToDisplay { get; set; }

        public bool ShowColumnLines { get; set; }

        public string ComboText
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnDropDown(EventArgs e)
        {
            DropDownWidth = Math.Max(Width, ColumnWidth * Math.Max(1, NumOfColumnsToDisplay));
            base.OnDropDown(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = Font.Height + 2;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                bool inEdit = (e.State & DrawItemState.ComboBoxEdit) != 0;
                string[] columns = Columns(item);
                Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor;
                if (inEdit || columns.Length == 0)
                {
                    TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
                else
                {
                    int width = Math.Max(ColumnWidth, e.Bounds.Width / columns.Length);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        var cell = new Rectangle(e.Bounds.X + i * width, e.Bounds.Y, width, e.Bounds.Height);
                        TextRenderer.DrawText(e.Graphics, columns[i], e.Font, cell, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        if (ShowColumnLines && i > 0)
                            e.Graphics.DrawLine(SystemPens.GrayText, cell.X - 1, cell.Y, cell.X - 1, cell.Bottom);
                    }
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        private string[] Columns(object item)
        {
            if (item == null || NumOfColumnsToDisplay <= 0)
                return new string[0];
            return TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>()
                .Take(NumOfColumnsToDisplay)
                .Select(p => Convert.ToString(p.GetValue(item)))
                .ToArray();
        }
    }
}
