using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// WinForms form settings: the restored bounds and whether the form was maximized, kept as
    /// separate items so either can be saved alone. These settings are excluded from layouts.
    /// </summary>
    [XmlRoot("FormSnS")]
    public class FormSettingsNode : SettingsNode
    {
        internal const string FORM_NODE_KEY = "FORM_NODE_KEY";
        internal const string SIZE_LOCATION_KEY = "SIZELOC";
        internal const string FORM_STATE_KEY = "FORMSTATE";

        public FormSettingsNode()
        {
        }

        internal FormSettingsNode(Form form, bool savePosition, bool saveFormState)
        {
            var items = new SettingsArray();
            Key = FORM_NODE_KEY;
            Value = items;

            if (savePosition)
            {
                // The normal bounds, so a maximized or minimized form comes back at its restored size.
                Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                items.AddItem(new SettingsNode(SIZE_LOCATION_KEY, bounds.ToString(), true));
            }
            if (saveFormState)
            {
                items.AddItem(new SettingsNode(FORM_STATE_KEY, form.WindowState == FormWindowState.Maximized, true));
            }

            UseInLayout = false;
        }

        internal void Apply(Form form)
        {
            try
            {
                var items = Value as SettingsArray;
                if (items == null)
                    return;

                // The string is Rectangle.ToString() output, e.g. "{X=10,Y=20,Width=800,Height=600}".
                var bounds = items.GetItem<string>(SIZE_LOCATION_KEY);
                if (bounds != null)
                {
                    int left = ParseOutNextElement(ref bounds);
                    int top = ParseOutNextElement(ref bounds);
                    int width = ParseOutNextElement(ref bounds);
                    int height = ParseOutNextElement(ref bounds);
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = FitOnScreen(form, new Rectangle(left, top, width, height));
                }

                // Only a stored true changes the state.
                bool maximized = false;
                if (items.TryGetItem<bool>(FORM_STATE_KEY, ref maximized) && maximized)
                    form.WindowState = FormWindowState.Maximized;
            }
            catch (Exception e)
            {
                log.Error("An error was encounter attempting to apply form location and state : ", e);
            }
        }

        private static int ParseOutNextElement(ref string s)
        {
            int numValue = 0;
            int idx1 = s.IndexOf('=');
            if (idx1 > 0)
            {
                s = s.Substring(idx1 + 1);
                int idx2 = s.IndexOfAny(new[] { ',', '}' });
                if (idx2 != -1)
                {
                    numValue = int.Parse(s.Substring(0, idx2));
                    s = s.Substring(idx2 + 1);
                }
            }
            return numValue;
        }

        /// <summary>
        /// Keeps the form at least its minimum size and inside the desktop of all monitors, so a
        /// layout saved on a larger or second screen still shows.
        /// </summary>
        private static Rectangle FitOnScreen(Form form, Rectangle r)
        {
            Rectangle screen = SystemInformation.VirtualScreen;
            int width = Math.Min(Math.Max(r.Width, Math.Max(form.MinimumSize.Width, 10)), screen.Width);
            int height = Math.Min(Math.Max(r.Height, Math.Max(form.MinimumSize.Height, 10)), screen.Height);
            int left = Math.Max(screen.Left, Math.Min(r.Left, screen.Right - width));
            int top = Math.Max(screen.Top, Math.Min(r.Top, screen.Bottom - height));
            return new Rectangle(left, top, width, height);
        }
    }
}
