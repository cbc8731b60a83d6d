/*
 * Sets up the appointment grid (_welvavelControl) and the form's two tool strips, and handles the
 * menu and tool-strip actions that act on the selected appointments. The grid is configured
 * through callbacks: cell formatting colors the status and provider columns from lists supplied by
 * _broker, and aspect, text and image getters turn boolean record flags into glyph indexes. Before
 * grouping, the grid swaps in time and date comparers. Tool-strip layout has two stages:
 * SetupDefaultToolStripButtons captures the designer items as the default lists, and later steps
 * rebuild or save a comma-separated order of indexes into those lists. The default lists must
 * therefore exist before SetupCurrentToolStripButtons or the SetCurrent methods run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Rallato.ApptList.HelperFuncs;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Patient;
using Rallato.Controls.Welvavel;
using Rallato.POAssist.Appointments;
using Rallato.POAssist.Common;
using Rallato.PORep;
using Rallato.ApptBook.API.HelperForms;
using Rallato.Common.Smart;
using Rallato.Common.Events;
using Rallato.Shared.Nondb;

namespace Rallato.ApptList
{
    public partial class AppointmentListForm : Form, Rallato.SettingsEngine.ISettingEngineAware
    {
        private void SetStatusAndProvColors()
        {
            // The FormatCell handler attached below depends on this flag being set.
            this._welvavelControl.UseCellFormatEvents = true;

            // Columns are matched by header text, not by aspect name, so renaming a header stops
            // its cells being colored.
            _welvavelControl.FormatCell += (sender, args) =>
            {
                // Cells in any other column keep the grid's default colors.
                if (args.Column.Text != "Status" && args.Column.Text != "Prov" && args.Column.Text != "Add'l Prov")
                    return;

                // Non-string values, including null, are skipped, so every later cast of CellValue
                // to string only ever sees a string.
                if (!(args.CellValue is string))
                    return;

                if (args.Column.Text == "Status")
                {
                    // Both lists are fetched from the broker for every Status cell and paired by
                    // position: description i gets color i. With descriptions ["A","B"] and colors
                    // [Yellow], an "A" cell turns yellow and a "B" cell keeps its default color.
                    List<string> statusDescriptions = _broker.GetStatusDescriptions();
                    List<Color> statusColors = _broker.GetStatusColorList();
                    for (int i = 0; i < statusDescriptions.Count; i++)
                    {
                        // string.Compare here is case-sensitive and culture-aware. The loop does
                        // not stop at the first match, so if a description occurs twice, the last
                        // match that has a color wins.
                        if (!(string.Compare((string)args.CellValue, statusDescriptions[i]) == 0))
                            continue;

                        // The upper bound keeps a color list shorter than the description list
                        // from being indexed past its end.
                        if (i >= 0 && i < statusColors.Count)
                        {
                            args.SubItem.BackColor = statusColors[i];
                        }
                    }
                }
                else if (args.Column.Text == "Prov" || (args.Column.Text == "Add'l Prov" && args.CellValue != null && (string)args.CellValue != string.Empty))
                {
                    args.SubItem.BackColor = _broker.GetProviderColorList((string)args.CellValue);
                }
            };
        }

        private void SetDateColumnFormatting()
        {
            // DateTime.MinValue marks a record with no birthdate; it is turned into null so the
            // converter below shows a blank cell.
            olvColBDate.AspectGetter = (x) =>
            {
                if (((IApptListViewRecord)x).GetBirthdate.CompareTo(DateTime.MinValue) != 0)
                {
                    return ((IApptListViewRecord)x).GetBirthdate;
                }
                else
                {
                    return null;
                }
            };

            olvColBDate.AspectToStringConverter = (x) =>
            {
                // Null or empty aspects show as blank. Anything else is treated as a DateTime and
                // formatted as a short date in the current culture, for example 7 March 1980 shows
                // as 3/7/1980 under en-US.
                if (x == null || x.ToString().CompareTo(string.Empty) == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return ((DateTime)x).ToShortDateString();
                }
            };
        }

        /// <summary>
        /// Indexes returned by the image getters point into imageListWelvavelGlyphs. Index 0 is used
        /// whenever no glyph applies, and Eligibility works the other way round: index 3 is shown
        /// when eligibility is false.
        /// </summary>
        private void SetImageColumnsForGlyphDisplay()
        {
            // The integer indexes returned by the ImageGetters below are looked up in this image
            // list, so it must be assigned before any glyph column is drawn.
            _welvavelControl.SmallImageList = this.imageListWelvavelGlyphs;

            // Each glyph column keeps the raw boolean as its aspect, while its string converter
            // returns empty text, so only the image appears in the cell.
            olvColHasHealthHistory.AspectGetter = (x) => {
                return ((IApptListViewRecord)x).GetHasHealthHistory;
            };

            olvColHasHealthHistory.AspectToStringConverter = (x) => {
                return string.Empty;
            };

            // Health history shows glyph 1.
            olvColHasHealthHistory.ImageGetter = (x) => {
                if (((IApptListViewRecord)x).GetHasHealthHistory)
                    return (int)1;
                return (int)0;
            };
        
            olvColLabCase.AspectGetter = (x) => {
                return ((IApptListViewRecord)x).GetHasLabCase;
            };
        
            olvColLabCase.AspectToStringConverter = (x) => {
                return string.Empty;
            };
        
            // A lab case shows glyph 2.
            olvColLabCase.ImageGetter = (x) => {
                if (((IApptListViewRecord)x).GetHasLabCase)
                    return (int)2;
                return (int)0;
            };
        
            olvColElig.AspectGetter = (x) => {
                return ((IApptListViewRecord)x).GetEligibility;
            };
        
            olvColElig.AspectToStringConverter = (x) => {
                return string.Empty;
            };
        
            olvColElig.ImageGetter = (x) => {
                if (((IApptListViewRecord)x).GetEligibility)
                    return (int)0;
                return (int)3;
            };

            // This column reads GetHasRecall and shows glyph 6 when it is true.
            olvColHasCC.AspectGetter = (x) =>
            {
                return ((IApptListViewRecord)x).GetHasRecall;
            };

            olvColHasCC.AspectToStringConverter = (x) =>
            {
                return string.Empty;
            };

            olvColHasCC.ImageGetter = (x) =>
            {
                if (((IApptListViewRecord)x).GetHasRecall)
                    return (int)6;
                return (int)0;
            };


            // New-patient appointments show glyph 7.
            this.olvColIsNewPat.AspectGetter = (x) => {
                return ((IApptListViewRecord)x).IsNewPatientAppointment;
            };

            this.olvColIsNewPat.AspectToStringConverter = (x) => {
                return string.Empty;
            };

            this.olvColIsNewPat.ImageGetter = (x) => {
                if (((IApptListViewRecord)x).IsNewPatientAppointment)
                    return (int)7;
                return (int)0;
            };
        }

        /// <summary>
        /// This method serves two purposes:
        /// 1. provide a Group Comparer for grouping appointment times properly, and
        /// 2. provide a secondary sorting mechanism to ensure proper time ordering in groups AND in the main list.
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The event args</param>
        private void WelvavelControl_BeforeCreatingGroups(object sender, CreateGroupsEventArgs e)
        {
            // Columns are identified by AspectName. Grouping by DisplayTime orders the groups with
            // TimeStringGroupComparer in the requested group order.
            if (e.Parameters.GroupByColumn.AspectName == "DisplayTime")
            {
                e.Parameters.GroupComparer = new TimeStringGroupComparer(e.Parameters.GroupByOrder);
            }

            // The item comparer is chosen from the primary sort column alone. DisplayTime and
            // ApptDate get the time and date comparers, and any other column keeps the comparer
            // already in the parameters.
            if (e.Parameters.PrimarySort.AspectName == "DisplayTime")
            {
                e.Parameters.ItemComparer = new TimeStringComparer(e.Parameters.PrimarySort, e.Parameters.PrimarySortOrder);
            }
            if (e.Parameters.PrimarySort.AspectName == "ApptDate")
            {
                e.Parameters.ItemComparer = new DateStringComparer(e.Parameters.PrimarySort, e.Parameters.PrimarySortOrder);
            }
        }

        private void ReselectSpecificItems(List<int> idList)
        {
            // The Join keeps only grid objects whose GetApptId appears in idList, in the grid's
            // own object order. Ids with no matching row are ignored, and an id listed twice
            // yields that row twice.
            IList<IApptListViewRecord> rows = this._welvavelControl.Objects.Cast<IApptListViewRecord>().ToList().Join(idList, appt => appt.GetApptId, id => id, (appt, id) => appt).ToList();

            // SelectedObjects takes a non-generic IList, hence the cast.
            _welvavelControl.SelectedObjects = (IList)rows;
        }

        private void WelvavelControl_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // An id of 0 means no appointment, and no drag starts.
            int id = 0;
            // The selected object must be an ApptListPreviewRecord or null for this cast to
            // succeed.
            ApptListPreviewRecord rec = (ApptListPreviewRecord)this._welvavelControl.SelectedObject;
            if (rec != null)
            {
                id = rec.AppointId;
            }
            // The && short-circuits, so rec is only read when an id was found, which means rec is
            // non-null. Completed appointments cannot be dragged.
            if(id != 0 && !rec.IsApptComplete)
            {
                // The drag payload is the appointment id as text. DoDragDrop returns only after
                // the drop finishes, with the effect the target chose.
                DragDropEffects result = this._welvavelControl.DoDragDrop(id.ToString(), DragDropEffects.Move);
                // After a drop that ends as Move or Copy, only the dragged appointment is reloaded
                // through the broker, so its row shows the new state.
                if (result == DragDropEffects.Move || result == DragDropEffects.Copy)
                {
                    List<int> idList = new List<int>();
                    idList.Add(id);
                    _broker.LoadSpecificData(idList);
                }
            }
           
        }

        private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // The exact type comparison means only a plain CellEditEventArgs is handled here; an
            // instance of a derived type is neither cancelled nor acted on.
            if (e.GetType() == typeof(CellEditEventArgs))
            {
                // In-place editing is always cancelled. Editing happens through the broker's
                // EditAppointment instead.
                e.Cancel = true;
                // The flag stays set until the cooldown timer ticks, so repeated edit-start events
                // that arrive before the first tick open only one edit.
                if (!(_editingAppointment))
                {
                    _editingAppointment = true;
                    _broker.EditAppointment();
                    _welvavelControl.EnsureModelVisible(_welvavelControl.SelectedObject);
                    // The timer starts only after EditAppointment returns, so the cooldown counts
                    // from the end of the edit.
                    editAppointmentCooldownTimer.Start();
                }
            }
        }

        private void EditAppointmentCooldownTimer_Tick(object sender, EventArgs e)
        {
            // Clearing the flag and stopping the timer together make each edit start exactly one
            // cooldown tick.
            _editingAppointment = false;
            editAppointmentCooldownTimer.Stop();
        }

        #region Other stuff

        /// <summary>
        /// Gets the min X offset for the location of the search bar.
        /// This is based on the DateRange label's width and x position as well as the buffer constant.
        /// </summary>
        /// <returns></returns>
        private int GetMinSearchBarXOffset()
        {
            // Example: a label at X 200 with width 150 gives 350 plus SEARCH_BAR_BUFFER.
            return this.ToolStripLabelDateRange.Bounds.Location.X + this.ToolStripLabelDateRange.Width + SEARCH_BAR_BUFFER;
        }

        private void WelvavelControl_PreviewWidthChanged(object sender, SplitterEventArgs e)
        {
            // The search bar's right edge follows the splitter, but the bar never moves left of
            // the date-range label. With SplitDistance 600 and a bar width of 250 the X is 350,
            // unless the minimum is larger, say 380, in which case 380 is used. The Y position is
            // kept.
            int minXOffset = this.GetMinSearchBarXOffset();

            this.searchBarMain.Location = new Point(
                Math.Max(minXOffset, _welvavelControl.SplitDistance - this.searchBarMain.Width),
                this.searchBarMain.Location.Y
            );
        }

        private void DisplayStatusLabelValues()
        {
            // The date-range label is refreshed on every call, together with the production text.
            this.ToolStripLabelDateRange.Text = _broker.GetViewingText();

            int numSelApps = _welvavelControl.SelectedObjects.Count;

            // In production mode, amounts use the "c" format, the current culture's currency. With
            // two selected this gives, for example, "Production for 2 Selected Appointments:
            // $150.00    Total Production: $900.00".
            if (_broker.UseViewProduction())
            {
                var prodMessage = "Production for ";
                if (numSelApps > 1)
                {
                    prodMessage += numSelApps.ToString() + " Selected Appointments";
                    this.ToolStripStatusLabelProduction.Text = prodMessage + ": " + _broker.GetSelectedProduction().ToString("c") + "    Total Production: " + _broker.GetTotalProduction().ToString("c");
                }
                else if (numSelApps == 1)
                {
                    prodMessage += numSelApps.ToString() + " Selected Appointment";
                    this.ToolStripStatusLabelProduction.Text = prodMessage + ": " + _broker.GetSelectedProduction().ToString("c") + "    Total Production: " + _broker.GetTotalProduction().ToString("c");
                }
                else
                {
                    // With nothing selected, only the total is shown, keeping the same leading
                    // spaces.
                    this.ToolStripStatusLabelProduction.Text = "    Total Production: " + _broker.GetTotalProduction().ToString("c");
                }
            }
            else
            {
                // Without production mode the label shows only the count, adding "s" for more than
                // one, and is cleared when nothing is selected.
                string appts = " Selected Appointment";
                if (numSelApps > 1)
                {
                    this.ToolStripStatusLabelProduction.Text = numSelApps.ToString() + appts + "s";
                }
                else if (numSelApps == 1)
                {
                    this.ToolStripStatusLabelProduction.Text = numSelApps.ToString() + appts;
                }
                else
                {
                    this.ToolStripStatusLabelProduction.Text = string.Empty;
                }

            }
        }

        void CurrentPatientNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new appointment for the current patient needs exactly one selected row; that row's
            // patient id is passed to the broker.
            if (_welvavelControl.SelectedObjects.Count == 1)
            {
                int patId = (_welvavelControl.SelectedObject as IApptListViewRecord).GetPatId;
                _broker.AddNewAppointment(patId);
            }
        }
        void SelectPatientNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.AddNewAppointment(0); // No patient, select one.
        }

        void BreakAppointmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selection is copied into a typed list. The same list is shown for confirmation
            // and passed to the broker, so exactly the confirmed appointments are broken.
            List<IApptListViewRecord> list = new List<IApptListViewRecord>();
            foreach (IApptListViewRecord appt in _welvavelControl.SelectedObjects)
            {
                list.Add(appt);
            }
            // Launch returns true only when the user confirms; otherwise nothing is broken.
            bool result = BrkDelConfirmForm.Launch(list, BrkDelConfirmForm.EBreakDelConfirmationType.Break);
            if (result)
            {
                _broker.BreakAppointments(list);
            }
        }

        void DeleteAppointmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<IApptListViewRecord> list = new List<IApptListViewRecord>();
            foreach (IApptListViewRecord appt in _welvavelControl.SelectedObjects)
            {
                list.Add(appt);
            }
            // Like break, the delete runs only when the confirmation form returns true for the
            // same copied list.
            bool result = BrkDelConfirmForm.Launch(list, BrkDelConfirmForm.EBreakDelConfirmationType.Delete);
            if(result)
            _broker.DeleteAppointments(list);
        }

        void EligibilityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckPatientForEligibility();
        }

        void ToolStripEligibilityButton_Click(object sender, EventArgs e)
        {
            CheckPatientForEligibility();
        }

        void CheckPatientForEligibility()
        {
            // The eligibility request works on exactly one selected row, which is cast to
            // ApptListViewRecord for its patient and provider ids.
            if (this._welvavelControl.SelectedObjects.Count == 1)
            {
                ApptListViewRecord appt = (ApptListViewRecord)this._welvavelControl.SelectedObject;
                DxConnectApi.Eligibility elig = new DxConnectApi.Eligibility(appt.PatientId, appt.ProviderId);

                if (elig != null)
                {
                    elig.RequestEligibility();
                }
            }
        }

        // Toolbar Settings
        private void AppointmentListViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any modified theme is handled before the setup dialog opens with the grid's saved
            // state. The theme manager is reinitialized whatever the dialog returns.
            HandleModifiedTheme();

            var result = ApptViewSetupForm.Launch(this._welvavelControl.SaveState());
            _broker.InitThemeManager();

            // Only on OK is the theme list rebuilt, the last theme reselected and stored as the
            // broker's LastTheme, and the cached data reloaded with that theme.
            if (result == DialogResult.OK)
            {
                PopulateThemesComboBox();
                _themesComboBox.SelectedItem = _broker.ThemeMan.GetLastTheme();
                _broker.LastTheme = (ApptViewSetupTheme)_themesComboBox.SelectedItem;

                _broker.LoadCachedData();
            }
        }

        private void ToolStripLedgerButton_Click(object sender, EventArgs e)
        {
            SwitchTo(EPelneroModule.Ledger);
        }

        private void ToolStripOfficeButton_Click(object sender, EventArgs e)
        {
            this.SwitchTo(EPelneroModule.Office);
        }

        /// <summary>
        /// The default lists must be captured first, because every saved order string is a list of
        /// indexes into them.
        /// </summary>
        private void SetupDefaultToolStripButtons()
        {
            this.SetupDefaulsToolStrip1Buttons();
            this.SetupDefaulsToolStrip2Buttons();
        }
        private void SetupDefaulsToolStrip1Buttons()
        {
            // The default list is rebuilt from whatever toolStrip1 holds at the time of the call,
            // in its current order.
            _apptListdefaultToolStrip1Items = new List<ToolStripItem>();
            for (int i = 0; i < toolStrip1.Items.Count; i++)
            {
                string toolstriptext = toolStrip1.Items[i].Text;
                // Items are filtered by their Text. In the Denmark region each filtered item
                // shifts the indexes of later items down by one, which is why the order readers
                // use a separate Denmark default string.
                if ((int)Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == (int)EBusinessRuleRegion.Denmark)
                {
                    //region Denmark remove BridaTo and VALDETIA from this screen
                    if (toolstriptext != "BridaTo" && toolstriptext != "VALDETIA")
                    {
                        _apptListdefaultToolStrip1Items.Add(toolStrip1.Items[i]);
                    }
                }
                else
                {
                    _apptListdefaultToolStrip1Items.Add(toolStrip1.Items[i]);
                }

            }
        }

        private void SetupDefaulsToolStrip2Buttons()
        {
            _apptListdefaultToolStrip2Items = new List<ToolStripItem>();
            for (int i = 0; i < toolStrip2.Items.Count; i++)
            {
                string toolstriptext = toolStrip2.Items[i].Text;
                if ((int)Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == (int)EBusinessRuleRegion.Denmark)
                {
                    //region Denmark remove Eligibility option from this screen
                    if (toolstriptext != "Eligibility")
                    {
                        _apptListdefaultToolStrip2Items.Add(toolStrip2.Items[i]);
                    }
                }
                else
                {
                    _apptListdefaultToolStrip2Items.Add(toolStrip2.Items[i]);
                }
            }
        }


        private void SetupCurrentToolStripButtons()
        {
            this.SetupCurrentToolStrip1Buttons();
            this.SetupCurrentToolStrip2Buttons();
        }
        private void SetupCurrentToolStrip1Buttons()
        {
            // The order string is read from the APPTBOOK settings under ApptListToolStrip1Order,
            // with a region-specific default. If the read throws, the string becomes empty and the
            // designer layout is left untouched.
            _apptListcurrentToolStrip1Items = new List<ToolStripItem>();
            int pos = 0;
            String[] subs;
            string readPosSetting = "ApptListToolStrip1Order";

            string posStr;
            try
            {
                if ((int)Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == (int)EBusinessRuleRegion.Denmark)
                {
                    //region Denmark position includes one less control
                    posStr = (string)RegFuncs.GetAppSettingsString("APPTBOOK", readPosSetting, "0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,-1,18,19,20,21");
                }
                else
                {
                    posStr = (string)RegFuncs.GetAppSettingsString("APPTBOOK", readPosSetting, "0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,-1,20,21,22,23");
                }
            }
            catch
            {
                posStr = "";
            }

            // The strip is rebuilt when the string has a comma after its first character, or has a
            // single non-empty entry. A string that starts with a comma is ignored like an empty
            // one.
            int found = posStr.IndexOf(',');
            if (found == -1 && posStr.Length > 0)
            {
                found = 1;
            }
            if (found > 0)
            {
                // Example: "0,-1,2" gives default item 0, a new separator, then default item 2.
                // Indexes outside the default list, and negatives other than -1, are skipped.
                // Default items that are not listed are left off the strip.
                toolStrip1.Items.Clear();
                subs = posStr.Split(',');
                int count = subs.Count();
                for (int i = 0; i < subs.Count(); i++)
                {
                    // Int32.Parse sits outside the try block, so a non-numeric entry raises an
                    // exception to the caller.
                    pos = Int32.Parse((string)subs[i]);
                    if (pos == -1)
                    {
                        ToolStripSeparator sep = new ToolStripSeparator();
                        _apptListcurrentToolStrip1Items.Add(sep);
                        toolStrip1.Items.Add(sep);
                    }
                    else if (pos >= 0 && pos < _apptListdefaultToolStrip1Items.Count)
                    {
                        _apptListcurrentToolStrip1Items.Add(_apptListdefaultToolStrip1Items[pos]);
                        toolStrip1.Items.Add(_apptListdefaultToolStrip1Items[pos]);
                    }
                }
            }
        }

        private void SetupCurrentToolStrip2Buttons()
        {
            // Mirrors the toolStrip1 reader, using the ApptListToolStrip2Order setting and the
            // toolStrip2 default list.
            _apptListcurrentToolStrip2Items = new List<ToolStripItem>();
            int pos = 0;
            String[] subs;
            string readPosSetting = "ApptListToolStrip2Order";

            string posStr;
            try
            {
                if ((int)Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == (int)EBusinessRuleRegion.Denmark)
                {
                    //region Denmark second tool strip does not contain eligibility remove space for it
                    posStr = (string)RegFuncs.GetAppSettingsString("APPTBOOK", readPosSetting, "0,1,2,3,4,5,6,-1,8,-1,10,11,-1,13,14");
                }
                else
                {
                    posStr = (string)RegFuncs.GetAppSettingsString("APPTBOOK", readPosSetting, "0,1,2,3,4,5,6,7,-1,9,-1,11,12,-1,14,15");
                }
            }
            catch
            {
                posStr = "";
            }

            int found = posStr.IndexOf(',');
            if (found == -1 && posStr.Length > 0)
            {
                found = 1;
            }
            if (found > 0)
            {
                toolStrip2.Items.Clear();
                subs = posStr.Split(',');
                int count = subs.Count();
                for (int i = 0; i < subs.Count(); i++)
                {
                    pos = Int32.Parse((string)subs[i]);
                    if (pos == -1)
                    {
                        ToolStripSeparator sep = new ToolStripSeparator();
                        _apptListcurrentToolStrip2Items.Add(sep);
                        toolStrip2.Items.Add(sep);
                    }
                    else if (pos >= 0 && pos < _apptListdefaultToolStrip2Items.Count)
                    {
                        _apptListcurrentToolStrip2Items.Add(_apptListdefaultToolStrip2Items[pos]);
                        toolStrip2.Items.Add(_apptListdefaultToolStrip2Items[pos]);
                    }
                }
            }
        }

        // Put all the controls on toolstrip1 (top)
        private void SetCurrentToolStrip1Buttons(List<ToolStripItem> toolStrip)
        {
            // An empty list leaves both the strip and the saved setting unchanged.
            if (toolStrip.Count != 0)
            {
                toolStrip1.Items.Clear();
                _apptListcurrentToolStrip1Items.Clear();
                string tsPosStr = "";
                for (int i = 0; i < toolStrip.Count; i++)
                {
                    toolStrip1.Items.Add(toolStrip[i]);
                    _apptListcurrentToolStrip1Items.Add(toolStrip[i]);
                    // Separators are created fresh and are never in the default list, so IndexOf
                    // returns -1 for them, and the reader turns -1 back into a separator. Example:
                    // [default item 3, a separator, default item 0] is saved as "3,-1,0".
                    int pos = _apptListdefaultToolStrip1Items.IndexOf(toolStrip[i]);
                    tsPosStr = tsPosStr + pos.ToString() + ",";
                }
                // The non-empty check guarantees a trailing comma exists to trim.
                tsPosStr = tsPosStr.Substring(0, tsPosStr.Count() - 1);

                RegFuncs.WriteAppSettings("APPTBOOK", "ApptListToolStrip1Order", (object)tsPosStr, false);   // Save to registry                
            }
        }

        // Put all the controls on toolstrip2 (bottom)
        private void SetCurrentToolStrip2Buttons(List<ToolStripItem> toolStrip)
        {
            // Mirrors the toolStrip1 writer, saving under ApptListToolStrip2Order with indexes
            // into the toolStrip2 default list.
            if (toolStrip.Count != 0)
            {
                toolStrip2.Items.Clear();
                _apptListcurrentToolStrip2Items.Clear();
                string tsPosStr = "";
                for (int i = 0; i < toolStrip.Count; i++)
                {
                    toolStrip2.Items.Add(toolStrip[i]);
                    _apptListcurrentToolStrip2Items.Add(toolStrip[i]);
                    int pos = _apptListdefaultToolStrip2Items.IndexOf(toolStrip[i]);
                    tsPosStr = tsPosStr + pos.ToString() + ",";
                }
                tsPosStr = tsPosStr.Substring(0, tsPosStr.Count() - 1);

                RegFuncs.WriteAppSettings("APPTBOOK", "ApptListToolStrip2Order", (object)tsPosStr, false);   // Save to registry                
            }
        }

        private void PracticeScheduleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The schedule dialog opens at the date currently shown in the date picker.
            _broker.PracticeScheduleDialog(this._toDatePicker.Value);
        }
        private void PracticeAppointmentSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.PracticeSetupDialog();

        }
        private void ProviderSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.ProviderSetupDialog();
        }

        private void ToolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // The refresh button and the refresh menu item both call RefreshCaches.
            RefreshCaches();
        }


        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshCaches();
        }

        private void DisableDatePicker()
        {
            // These five date-navigation controls are always switched together; EnableDatePicker
            // is the exact reverse.
            this._prevWeekButton.Enabled = false;
            this.toolStripPreviousDayButton.Enabled = false;
            this._toDatePicker.Enabled = false;
            this.toolStripNextDayButton.Enabled = false;
            this._nextWeekButton.Enabled = false;
        }

        private void EnableDatePicker()
        {
            this._prevWeekButton.Enabled = true;
            this.toolStripPreviousDayButton.Enabled = true;
            this._toDatePicker.Enabled = true;
            this.toolStripNextDayButton.Enabled = true;
            this._nextWeekButton.Enabled = true;
        }

        private void SetToolStripButtonImage()
        {
            // When no patient is selected (id 0 or less), the buttons keep their previous images.
            int patid = _broker.GetSelectedPatientID();
            if (patid > 0)
            {
                // Each settings flag chooses between two resource images for its button.
                IPatientToolbarSettings toolbarSettings = _broker.GetPatientToolbarSettings(patid);
                if (toolbarSettings.HasQuestionnaire)
                    this.toolStripQuestionnaireButton.Image = Properties.Resources.patient_questionaire_with_22;
                else
                    this.toolStripQuestionnaireButton.Image = Properties.Resources.patient_questionaire_22;

                if (toolbarSettings.HasRx)
                    this.toolStripRxButton.Image = Properties.Resources.RX_has_perscriptions_22;
                else
                    this.toolStripRxButton.Image = Properties.Resources.RX_no_perscriptions_22;

                if (toolbarSettings.HasDocumentCenterAttachments)
                    this.toolStripDocCenterButton.Image = Properties.Resources.doc_center_22_2;
                else
                    this.toolStripDocCenterButton.Image = Properties.Resources.doc_center_22;

                if (toolbarSettings.HasHealthHistoryItems)
                    this.toolStripHealthHistoryButton.Image = Properties.Resources.med_alerts_22;
                else
                    this.toolStripHealthHistoryButton.Image = Properties.Resources.med_alerts_W_22;

                if (toolbarSettings.HasPatientAlert)
                    this.toolStripPatAlertButton.Image = Properties.Resources.patient_alert_Y_22;
                else
                    this.toolStripPatAlertButton.Image = Properties.Resources.patient_alert_W_22;

                // The patient picture comes from the selected appointment rather than from the
                // resources.
                if (toolbarSettings.HasPatientPicture)
                    this.toolStripPatPicButton.Image = this._broker.GetSelectedAppointment().GetPatPic;
                else
                    this.toolStripPatPicButton.Image = Properties.Resources.no_patient_pic_22;
            }
        }
        private void EnableToolStripItems()
        {
            // Every listed item is enabled unconditionally. Afterwards, post/set-complete and the
            // two status items are switched off again when their conditions fail.
            this.toolStripEligibilityButton.Enabled = true;
            this.toolStripQKLetterButton.Enabled = true;
            this.toolStripQKLabelButton.Enabled = true;
            this.toolStripEmailButton.Enabled = true;
            this.toolStripMoreInfoButton.Enabled = true;
            this.toolStripPatPicButton.Enabled = true;
            this.toolStripHealthHistoryButton.Enabled = true;
            this.toolStripPatAlertButton.Enabled = true;
            this.toolStripRxButton.Enabled = true;
            this.toolStripPinBoardButton.Enabled = true;
            this.toolStripBreakApptButton.Enabled = true;
            this.toolStripDelApptButton.Enabled = true;
            this.toolStripOtherApptButton.Enabled = true;
            this.toolStripAlertNoteButton.Enabled = true;
            this.toolStripVALDETIAButton1.Enabled = true;
            this.eligibilityToolStripMenuItem.Enabled = true;
            this.printRouteSlipToolStripMenuItem.Enabled = true;
            this.breakAppointmentToolStripMenuItem.Enabled = true;
            this.deleteAppointmentToolStripMenuItem.Enabled = true;
            this.moveAppointmentsToPinboardToolStripMenuItem.Enabled = true;
            this.moreInformationMenuItem.Enabled = true;
            this.otherAppointToolStripMenuItem.Enabled = true;
            this.currentPatientNewToolStripMenuItem.Enabled = true;
            this.statusToolStripMenuItem.Enabled = true;

            this.copySelectedToClipboardToolStripMenuItem.Enabled = true;
            this.breakAppointmentToolStripMenuItem1.Enabled = true;
            this.printRouteSlipToolStripMenuItem1.Enabled = true;
            this.deleteAppointmentToolStripMenuItem1.Enabled = true;
            this.moveToPinboardToolStripMenuItem1.Enabled = true;
            this.moreInformationToolStripMenuItem.Enabled = true;
            this.otherToolStripMenuItem.Enabled = true;
            this.infoForInsuranceToolStripMenuItem.Enabled = true;
            this.statusToolStripMenuItemContext.Enabled = true;
            this.sendMessageToolStripMenuItem1.Enabled = true;
            this.valdeTiaToolStripMenuItem1.Enabled = true;

            this.quickLabelsToolStripMenuItem1.Enabled = true;
            this.quickLettersToolStripMenuItem1.Enabled = true;
            this.prescriptionsToolStripMenuItem1.Enabled = true;

            // Post/set-complete is disabled when the appointment's date is after the server date,
            // comparing dates only, or when its schedule date is DateTime.MinValue. With a server
            // date of the 10th, an appointment on the 11th disables it and one on the 10th leaves
            // it enabled.
            if (_broker.GetSelectedAppointment().GetApptDate.Date > _broker.ServerDate.Date
                || _broker.GetSelectedAppointment().GetApptSchDate == DateTime.MinValue)
                this.postSetCompleteToolStripMenuItem.Enabled = false;
            else
                this.postSetCompleteToolStripMenuItem.Enabled = true;

            // The status items were enabled above and are turned back off when no scheduled
            // appointment is selected.
            if (_broker.IsAScheduledAppointmentSelected() == false)
            {
                this.statusToolStripMenuItem.Enabled = false;
                this.statusToolStripMenuItemContext.Enabled = false;
            }

            // The switch-to bar is rebuilt last, after all the enabled states have been set.
            this.BuildSwitchToBar(this.toolStrip1, this.switchToToolStripMenuItem);
        }
        #endregion
    }
}
