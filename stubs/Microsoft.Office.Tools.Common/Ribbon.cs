// Stand-in for the Office add-in runtime (ribbon, custom task panes), not Office itself: the host
// program's part (a click on a ribbon control, docking a task pane) is a plain call here, and a
// task pane is shown in a window of its own. Only the members the Word add-in (227) uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    public class RibbonUIEventArgs : EventArgs { }
    public class RibbonControlEventArgs : EventArgs { }
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonToggleButton CreateRibbonToggleButton() { return new RibbonToggleButton(); }
    }

    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Label { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent { }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab() { ControlId = new RibbonControlId(); Groups = new List<RibbonGroup>(); }
        public RibbonControlId ControlId { get; private set; }
        public IList<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup() { Items = new List<RibbonControl>(); }
        public IList<RibbonControl> Items { get; private set; }
    }

    public class RibbonToggleButton : RibbonControl
    {
        public bool Checked { get; set; }
        public Core.RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public bool ShowImage { get; set; }
        public event RibbonControlEventHandler Click;

        /// <summary>The host's part: a click on the button flips it and raises Click.</summary>
        public void PerformClick()
        {
            Checked = !Checked;
            if (Click != null) Click(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory) { Factory = factory; Tabs = new List<RibbonTab>(); }
        public RibbonFactory Factory { get; private set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; private set; }
        // The host raises Load when it shows the ribbon; no host does here.
        public event RibbonUIEventHandler Load;
    }

    /// <summary>The ribbons of an add-in, created once each.</summary>
    public class RibbonCollectionBase
    {
        private readonly Dictionary<Type, RibbonBase> _ribbons = new Dictionary<Type, RibbonBase>();

        public T GetRibbon<T>() where T : RibbonBase, new()
        {
            RibbonBase r;
            if (!_ribbons.TryGetValue(typeof(T), out r))
            {
                r = new T();
                _ribbons[typeof(T)] = r;
            }
            return (T)r;
        }
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>A task pane; the host docks it beside the document, here it is a window of its own.</summary>
    public class CustomTaskPane
    {
        private Form _host;
        private readonly string _title;

        internal CustomTaskPane(UserControl control, string title) { Control = control; _title = title; }
        public UserControl Control { get; private set; }

        public bool Visible
        {
            get { return _host != null && _host.Visible; }
            set
            {
                if (value)
                {
                    if (_host == null)
                    {
                        _host = new Form { Text = _title, Width = 300, Height = 500 };
                        Control.Dock = DockStyle.Fill;
                        _host.Controls.Add(Control);
                    }
                    _host.Show();
                }
                else if (_host != null)
                    _host.Hide();
            }
        }
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public CustomTaskPane Add(UserControl control, string title)
        {
            CustomTaskPane pane = new CustomTaskPane(control, title);
            base.Add(pane);
            return pane;
        }
    }
}
