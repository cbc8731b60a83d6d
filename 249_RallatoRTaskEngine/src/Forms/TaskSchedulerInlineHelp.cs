/*
 * Seven-page help viewer in which a picture box shows one bitmap per page, a row of dot buttons
 * jumps straight to a page, and the Next button steps forward, closing the form after the last
 * page. Next_Click and SetCurrentPage share the current page index, and the dot list and bitmap
 * list are matched by position. The DontShowAgain property is copied into the checkbox when the
 * form is shown and read back from it when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace Rallato.RTask.Engine.Forms
{
    public partial class TaskSchedulerInlineHelp : Form
    {
        /// <summary>
        /// Dot buttons in page order, so button i here belongs with bitmap i in _bitmaps.
        /// </summary>
        List<Button> _buttons = new List<Button>();
        List<Bitmap> _bitmaps = new List<Bitmap>();

        /// <summary>
        /// _PageIdx starts at 0, matching the first page the designer shows; _PageCount must equal
        /// the number of entries in both lists.
        /// </summary>
        private int _PageIdx, _PageCount;

        public TaskSchedulerInlineHelp()
        {
            InitializeComponent();
            
            _buttons.Add(helpPage1);            
            _buttons.Add(helpPage2);
            _buttons.Add(helpPage3);
            _buttons.Add(helpPage4);
            _buttons.Add(helpPage5);
            _buttons.Add(helpPage6);
            _buttons.Add(helpPage7);

            _bitmaps.Add(Properties.Resources.Page_1);
            _bitmaps.Add(Properties.Resources.Page_2);
            _bitmaps.Add(Properties.Resources.Page_3);
            _bitmaps.Add(Properties.Resources.Page_4);
            _bitmaps.Add(Properties.Resources.Page_5);
            _bitmaps.Add(Properties.Resources.Page_6);
            _bitmaps.Add(Properties.Resources.Page_7);

            _PageCount = 7;

        }

        public bool DontShowAgain { get; set; }

        private void Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Next_Click(object sender, EventArgs e)
        {
            // From the last page (index 6) the increment gives 7, which is not below 7, so the
            // form closes instead of showing a page.
            _PageIdx++;
            if (_PageIdx < _PageCount)
            {
                SetCurrentPage(_PageIdx);
            }
            else
            {
                Close();
            }
        }

        private void SetCurrentPage(int newPageIndex)
        {
            _PageIdx = newPageIndex;
            // The index must lie from 0 to _PageCount - 1, or the list lookup throws.
            HelpPage.Image = (Image)_bitmaps[_PageIdx];
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (i == _PageIdx)
                {
                    _buttons[i].Image = (Image)Properties.Resources.BlueDot;
                }
                else
                {
                    _buttons[i].Image = (Image)Properties.Resources.greyDot;
                }
            }

            // On the last page the button's label becomes Close, matching what Next_Click does
            // there.
            Next.Text = (_PageIdx == _PageCount - 1) ? "Close" : "Next";
        }

        private void helpPage1_Click(object sender, EventArgs e)
        {
            SetCurrentPage(0);
        }

        private void helpPage2_Click(object sender, EventArgs e)
        {
            SetCurrentPage(1);
        }

        private void helpPage3_Click(object sender, EventArgs e)
        {
            SetCurrentPage(2);
        }

        private void helpPage4_Click(object sender, EventArgs e)
        {
            SetCurrentPage(3);
        }

        private void helpPage5_Click(object sender, EventArgs e)
        {
            SetCurrentPage(4);
        }

        private void helpPage6_Click(object sender, EventArgs e)
        {
            SetCurrentPage(5);
        }

        private void helpPage7_Click(object sender, EventArgs e)
        {
            SetCurrentPage(6);
        }

        /// <summary>
        /// Copies the checkbox back so callers can read DontShowAgain after the form closes.
        /// </summary>
        private void TaskSchedulerInlineHelp_FormClosed(object sender, FormClosedEventArgs e)
        {
            DontShowAgain = DontShowAgainCheckBox.Checked;
        }

        private void TaskSchedulerInlineHelp_Shown(object sender, EventArgs e)
        {
            DontShowAgainCheckBox.Checked = DontShowAgain;
        }
    }
}
