using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// The launcher's drawing surface: two rooms, Reception and Operatory, each showing its module
    /// items, the option items (start with Windows, show or hide the labels) and the door to the
    /// other room. The item under the mouse is highlighted; a click raises CallCorrectApplication
    /// with the item, after an option item has flipped to its other state or a door has switched
    /// the room.
    /// </summary>
    public class ImageHighlighter : UserControl
    {
        public enum AppLauncherItems
        {
            FamilyFile, Ledger, AppointmentBook, ContinuingCare, OfficeManager, OfficeJournal, EDex,
            DocCenter, CollectionsManager, TreatmentManager, PracticeAnalysis, PracticeAdvisor,
            TimeClock, LabCases, BridaTo, PelneroLink, Questionnaire, PatientChart, TreatmentPlanner,
            Presenter, StartLauncherOnStartup, DontStartLauncherOnStartup, ShowText, HideTextLabels,
            OperatoryDoor, ReceptionDoor
        }

        public delegate void RallatoModulesCaller(AppLauncherItems appLauncherItem);

        public event RallatoModulesCaller CallCorrectApplication;

        /// <summary>
        /// Set by the form while it is minimized; the next ResizeAllRooms clears it.
        /// </summary>
        public bool WasMinimized { get; set; }

        private static readonly AppLauncherItems[] ReceptionItems =
        {
            AppLauncherItems.FamilyFile, AppLauncherItems.Ledger, AppLauncherItems.AppointmentBook,
            AppLauncherItems.ContinuingCare, AppLauncherItems.OfficeManager, AppLauncherItems.OfficeJournal,
            AppLauncherItems.EDex, AppLauncherItems.DocCenter, AppLauncherItems.CollectionsManager,
            AppLauncherItems.TreatmentManager, AppLauncherItems.PracticeAnalysis, AppLauncherItems.PracticeAdvisor,
            AppLauncherItems.TimeClock, AppLauncherItems.LabCases, AppLauncherItems.BridaTo,
            AppLauncherItems.PelneroLink, AppLauncherItems.Questionnaire
        };

        private static readonly AppLauncherItems[] OperatoryItems =
        {
            AppLauncherItems.PatientChart, AppLauncherItems.TreatmentPlanner, AppLauncherItems.Presenter,
            AppLauncherItems.Questionnaire, AppLauncherItems.DocCenter, AppLauncherItems.LabCases,
            AppLauncherItems.TimeClock
        };

        private readonly Dictionary<AppLauncherItems, WorkingModel> models = new Dictionary<AppLauncherItems, WorkingModel>();
        private bool startOnStartup;
        private bool inReception;
        private bool showText;
        private AppLauncherItems? highlighted;

        public ImageHighlighter(bool startLaunchOnStartUp, bool reception, bool showLabelText)
        {
            startOnStartup = startLaunchOnStartUp;
            inReception = reception;
            showText = showLabelText;
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.SteelBlue;
            foreach (AppLauncherItems item in Enum.GetValues(typeof(AppLauncherItems)))
            {
                // The items' pictures are not in the tree: each gets a blank placeholder.
                Bitmap blank = new Bitmap(64, 64);
                using (Graphics g = Graphics.FromImage(blank))
                    g.Clear(Color.WhiteSmoke);
                models[item] = new WorkingModel { ItemType = item, FullBitmap = blank };
            }
        }

        /// <summary>
        /// The current room's module items, then the option items in their present state and the
        /// door to the other room.
        /// </summary>
        private List<AppLauncherItems> VisibleItems()
        {
            List<AppLauncherItems> items = new List<AppLauncherItems>(inReception ? ReceptionItems : OperatoryItems);
            items.Add(startOnStartup ? AppLauncherItems.StartLauncherOnStartup : AppLauncherItems.DontStartLauncherOnStartup);
            items.Add(showText ? AppLauncherItems.ShowText : AppLauncherItems.HideTextLabels);
            items.Add(inReception ? AppLauncherItems.OperatoryDoor : AppLauncherItems.ReceptionDoor);
            return items;
        }

        /// <summary>
        /// Where the item's picture is drawn in the current room and size: the items fill a grid
        /// over the client area, each picture centred in its cell above its label. Empty when the
        /// item is not in the current room.
        /// </summary>
        public Rectangle GetItemRectangle(AppLauncherItems item)
        {
            List<AppLauncherItems> items = VisibleItems();
            int index = items.IndexOf(item);
            if (index < 0)
                return Rectangle.Empty;
            Size area = ClientSize;
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(items.Count * (double)area.Width / Math.Max(1, area.Height))));
            int rows = (items.Count + columns - 1) / columns;
            int cellWidth = area.Width / columns;
            int cellHeight = area.Height / rows;
            int labelHeight = showText ? Font.Height * 2 : 0;
            int side = Math.Max(1, Math.Min(cellWidth, cellHeight - labelHeight) * 3 / 4);
            return new Rectangle((index % columns) * cellWidth + (cellWidth - side) / 2,
                (index / columns) * cellHeight + (cellHeight - labelHeight - side) / 2, side, side);
        }

        private AppLauncherItems? ItemAt(Point point)
        {
            foreach (AppLauncherItems item in VisibleItems())
                if (GetItemRectangle(item).Contains(point))
                    return item;
            return null;
        }

        /// <summary>
        /// Marks every picture for resizing to the new room size.
        /// </summary>
        public void ResizeAllRooms()
        {
            WasMinimized = false;
            foreach (WorkingModel model in models.Values)
                model.Resized = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (AppLauncherItems item in VisibleItems())
            {
                Rectangle bounds = GetItemRectangle(item);
                WorkingModel model = models[item];
                if (!model.Resized || model.BitmapForResizing == null || model.BitmapForResizing.Size != bounds.Size)
                {
                    model.BitmapForResizing?.Dispose();
                    model.BitmapForResizing = new Bitmap(model.FullBitmap, bounds.Size);
                    model.Resized = true;
                }
                e.Graphics.DrawImage(model.BitmapForResizing, bounds.Location);
                if (highlighted == item)
                    using (Pen highlight = new Pen(Color.Gold, 3))
                        e.Graphics.DrawRectangle(highlight, bounds);
                if (showText)
                {
                    string label = Regex.Replace(item.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
                    Rectangle labelBounds = new Rectangle(bounds.Left - bounds.Width / 4, bounds.Bottom, bounds.Width * 3 / 2, Font.Height * 2);
                    TextRenderer.DrawText(e.Graphics, label, Font, labelBounds, Color.White,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            AppLauncherItems? item = ItemAt(e.Location);
            if (item != highlighted)
            {
                highlighted = item;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            AppLauncherItems? item = ItemAt(e.Location);
            if (item == null)
                return;
            switch (item.Value)
            {
                case AppLauncherItems.StartLauncherOnStartup:
                case AppLauncherItems.DontStartLauncherOnStartup:
                    startOnStartup = !startOnStartup;
                    break;
                case AppLauncherItems.ShowText:
                case AppLauncherItems.HideTextLabels:
                    showText = !showText;
                    break;
                case AppLauncherItems.OperatoryDoor:
                case AppLauncherItems.ReceptionDoor:
                    inReception = !inReception;
                    break;
            }
            highlighted = null;
            Invalidate();
            CallCorrectApplication?.Invoke(item.Value);
        }
    }
}
