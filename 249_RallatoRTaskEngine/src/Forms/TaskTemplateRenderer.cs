/*
 * Owner-draws each tile of an ObjectListView as a card: an icon on the left, a bold title from
 * column 1, and a schedule line from column 2 beneath it. RenderItem picks colours for the
 * selected or unselected state and stores them in the renderer's brush fields. It then draws
 * through an off-screen buffer by calling DrawBusinessCard. Suspended scheduled tasks get grey
 * text, a "(Suspended)" suffix and a greyscale icon. With UseImprovedMonthEnd set, a status icon
 * and the last run time follow the title.
 */
using Rallato.Common;
using Misc = Rallato.Common.Misc;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Welvavel;
using Rallato.RTask.Engine.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.RTask.Engine.Forms {
    class TaskTemplateRenderer : AbstractRenderer {
        internal Pen BorderPen = new Pen(Color.FromArgb(51, 51, 51));
        internal Brush TextBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
        internal Brush HeaderTextBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
        internal Brush SuspendedTextBrush = new SolidBrush(Color.FromArgb(114, 114, 114));
        internal Brush HeaderBackBrush = new SolidBrush(Color.FromArgb(85, 85, 85));
        internal Brush BackBrush = Brushes.White;

        /// <summary>
        /// When true, each card adds the log-status icon and the Last Attempt text after the title;
        /// when false, a card shows only icon, title and schedule.
        /// </summary>
        public bool UseImprovedMonthEnd { get; set; }

        public override bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject) {
            // We only trigger for Tiles
            ObjectListView olv = e.Item.ListView as ObjectListView;
            // Views other than Tile, and lists that are not an ObjectListView, return false, so
            // this renderer draws nothing for them.
            if (olv == null || olv.View != View.Tile) return false;

            // Use double buffering to reduce flicker
            BufferedGraphics myBuffer = BufferedGraphicsManager.Current.Allocate(g, itemBounds);
            // From here on all drawing goes to the buffer, and Render copies it to the original
            // Graphics in one step at the end.
            g = myBuffer.Graphics;

            g.Clear(olv.BackColor);
            g.SmoothingMode = ObjectListView.SmoothingMode;
            g.TextRenderingHint = ObjectListView.TextRenderingHint;

            // The choice is written into the shared fields that DrawBusinessCard reads, so it must
            // be made before that call.
            if (e.Item.Selected) {
                BorderPen = Pens.Blue;
                BackBrush = SystemBrushes.GradientActiveCaption;
                HeaderBackBrush = new SolidBrush(olv.SelectedBackColorOrDefault);
            } else {
                BorderPen = new Pen(Color.FromArgb(51, 51, 51));
                BackBrush = SystemBrushes.Window;
                HeaderBackBrush = new SolidBrush(Color.FromArgb(51, 51, 51));
            }

            DrawBusinessCard(g, itemBounds, rowObject, olv);

            // Use double buffering to reduce flicker
            myBuffer.Render();
            myBuffer.Dispose();

            return true;
        }

        public void DrawBusinessCard(Graphics g, Rectangle itemBounds, object rowObject, ObjectListView olv) {
            // Layout example for itemBounds at X 0 with width 200. After the 2 px inset the card
            // spans 2 to 198. The icon box starts at 6 and is 32 wide. The text box starts at 6 +
            // 32 + 4 = 42 and is 198 − 42 − 4 = 152 wide.
            itemBounds.Inflate(-2, -2);
            g.FillRectangle(BackBrush, itemBounds);

            var photoRect = itemBounds;
            var textBrush = TextBrush;
            var headerTextBrush = HeaderTextBrush;

            photoRect.Inflate(-4, -4);
            photoRect.Width = 32;
            // Only scheduled-task rows can be suspended; template rows always use the normal
            // brushes.
            if (rowObject is IScheduledTaskData) {
                var scheduledTask = rowObject as IScheduledTaskData;
                DrawPhoto(g, photoRect, scheduledTask, scheduledTask.Glyph);
                if (scheduledTask.IsSuspended) {
                    textBrush = SuspendedTextBrush;
                    headerTextBrush = SuspendedTextBrush;
                }
            } else if (rowObject is ITaskTemplate) {
                var task = (ITaskTemplate)rowObject;
                DrawPhoto(g, photoRect, rowObject, task.IconImage);
            }

            RectangleF textRect = photoRect;
            textRect.X += photoRect.Width + 4;
            textRect.Width = itemBounds.Right - textRect.X - 4;

            var format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;

            var wrapFormat = new StringFormat();
            wrapFormat.Trimming = StringTrimming.EllipsisCharacter;
            wrapFormat.Alignment = StringAlignment.Near;
            wrapFormat.LineAlignment = StringAlignment.Near;
            // The suffix is appended before measuring, so the status icon placed after the
            // measured width clears the longer text.
            var txt = ((OLVColumn)olv.Columns[1]).GetStringValue(rowObject);
            if (textBrush == SuspendedTextBrush)
                txt += " (Suspended)";

            SizeF measure;

            using (var boldFont = new Font("Tahoma", 9f, FontStyle.Bold)) {
                measure = g.MeasureString(txt, boldFont, (int)textRect.Width, format);
                g.DrawString(txt, boldFont, headerTextBrush, textRect, format);
            }

            if (UseImprovedMonthEnd) {
                var logBmp = GetRowLogIcon(rowObject);
                var logRect = photoRect;
                // Puts the icon right after the title: photo X + 32 + title width + 4, which
                // equals the text box start plus the title width; it is raised 4 px to sit in line
                // with the bold text.
                logRect.X = (int)(photoRect.X + photoRect.Width + measure.Width + 4);
                logRect.Y -= 4;
                logRect.Width = 22;
                logRect.Height = 22;
                if (logBmp != null)
                    DrawPhoto(g, logRect, rowObject, logBmp);

                var rtaskRow = rowObject as IScheduledTaskData;
                if (rtaskRow != null) {
                    if (rtaskRow.LastRun.HasValue) {
                        using (var font = new Font("Tahoma", 8f)) {
                            string dateFormat = RegionSpecificStringGetter.GetDateFormat();
                            var dateTimeString = rtaskRow.LastRun.Value.ToString(dateFormat);
                            string s = "Last Attempt: " + dateTimeString;
                            SizeF subDateSize = g.MeasureString(s, font, itemBounds.Width, format);
                            var subTextRect = textRect;
                            // Starts 4 px after the 22 px icon slot whether or not an icon was
                            // drawn; the date is formatted with the region-specific date format.
                            subTextRect.X = logRect.X + logRect.Width + 4;
                            g.DrawString(s, font, textBrush, subTextRect, format);
                        }
                    }
                }
            }

            // The schedule line starts 22 px below the top of the title.
            textRect.Y += 22;

            string humanizedSchedule;

            using (var smallFont = new Font("Tahoma", 8f)) {
                // Measuring a sample with a tall letter and a descending letter gives the height
                // of one line in the small font.
                SizeF line2 = g.MeasureString("Wj", smallFont, itemBounds.Width, format);

                textRect.Height = line2.Height;
                format.Alignment = StringAlignment.Near;

                humanizedSchedule = ((OLVColumn)olv.Columns[2]).GetStringValue(rowObject);
                if (g.MeasureString(humanizedSchedule, smallFont).Width <= line2.Width) {
                    g.DrawString(humanizedSchedule, smallFont, textBrush, textRect, format);
                    textRect.Y += line2.Height;
                } else {
                    // A schedule wider than the measured sample gets a box two lines high and the
                    // wrapping format, trimmed with an ellipsis if it still does not fit.
                    textRect.Height = 2 * line2.Height;
                    g.DrawString(humanizedSchedule, smallFont, textBrush, textRect, wrapFormat);
                    textRect.Y += (2 * line2.Height);
                }
            }
        }

        /// <summary>
        /// No icon for rows that are not scheduled tasks, for ELogStatus.None, or for any status
        /// other than the four listed.
        /// </summary>
        private Bitmap GetRowLogIcon(object rowObject) {
            var rtaskRow = rowObject as IScheduledTaskData;
            if(rtaskRow != null
                && rtaskRow.LogStatus != Misc.ELogStatus.None) {
                switch(rtaskRow.LogStatus) {
                    case Misc.ELogStatus.Failure:
                    case Misc.ELogStatus.PasswordResetFailure:
                        return Resources.exclaimationMark_32;
                    case Misc.ELogStatus.PasswordReset:
                    case Misc.ELogStatus.Success:
                        return Resources.CheckMark;
                }
            }
            return null;
        }

        /// <summary>
        /// When the image is wider than the box, its height is scaled to keep its proportions, e.g.
        /// a 64×48 image in a 32 px box gets height 24. A narrower image keeps its own height but
        /// is still stretched to the box width.
        /// </summary>
        static void DrawPhoto(System.Drawing.Graphics g, Rectangle photoRect, object taskData, Bitmap drawMe) {
            if(drawMe != null) {
                if (drawMe.Width > photoRect.Width)
                    photoRect.Height = (int)(drawMe.Height * (photoRect.Width / (float)drawMe.Width));
                else
                    photoRect.Height = drawMe.Height;

                // MakeTransparent changes the passed bitmap itself. For suspended tasks, GreyScale
                // is given a copy and its result is drawn.
                drawMe.MakeTransparent();
                if (taskData is IScheduledTaskData listedTask && listedTask.IsSuspended) {
                    var grayImg = new Bitmap(drawMe);
                    grayImg = (Bitmap)Rallato.Imaging.ImageFilters.GreyScale(grayImg);
                    grayImg.MakeTransparent();
                    g.DrawImage(grayImg, photoRect);
                } else
                    g.DrawImage(drawMe, photoRect);
            }
        }
    }
}
