/*
 * Wraps the Sentry spelling engine for Windows Forms controls given by window handle, offering a
 * full check dialog, background underlining (notify, recheck all, context menu) and a word-by-word
 * block dialog. Every public entry point initializes the engine lazily through the static key
 * field before its first engine call. When protection is requested, the nested
 * SpellCheckerProtector records spans enclosed by "~" in the control's RTF under generated "@@n@@"
 * ids, and its Restore, called after the engine returns, writes those spans and the caret position
 * back. CheckTextWithDlg picks the block loop when protection is on and the whole-control dialog
 * otherwise.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Drawing;
using Rallato.Shared.Nondb;
using Sentry;

namespace Rallato.Controls.Core.Text
{
	/// <summary>
	/// Provides methods to check and correct sentences in text. 
	/// It takes a control as a parameter, checks sentence, copy corrected start over
	/// and paste back to the control
	/// </summary>
	public class SpellCheckerFuncs
	{
		#region Private Attributes
        /// <summary>
        /// Zero means the engine has not been set up yet; each entry point tests it and calls
        /// SetKey once, so later calls skip registry and engine setup.
        /// </summary>
        private static int m_nKey = 0;
		#endregion

		#region SetKey
		private static int SetKey()
		{
			// spell checker licence key (placeholder)
			m_nKey = 12345678;

			// Registry values are written before the key and options reach the engine.
			Rallato.Shared.Nondb.RegFuncs.SetSpellCheckRegistries();

			//now set options
			Sentry.SpellingCheckerEngine.SetKey(m_nKey);
			// The option is applied to the session id returned by the engine, so GetSid must
			// follow SetKey.
			int SID = Sentry.SpellingCheckerEngine.GetSid(); 
			Sentry.SpellingCheckerEngine.SetOption(SID, 4u, 1u);

			return m_nKey;
		}
		#endregion

		#region CheckControlText
		public static void CheckControlText(IntPtr hOwnerDialog, IntPtr hControl)
		{
			CheckControlText(hOwnerDialog, hControl, false);
		}

		public static void CheckControlText(IntPtr hOwnerDialog, IntPtr hControl, bool bEnableProtector)
		{
			if (m_nKey == 0)
				m_nKey = SetKey();

			// The protector is built before the engine call so it captures the "~" spans and the
			// caret first; Restore afterwards puts both back.
			SpellCheckerProtector protector = (bEnableProtector) ? new SpellCheckerProtector("~", hControl, false) : null;
			short ret = SpellingCheckerEngine.CheckCtrlDlg(hOwnerDialog, hControl, false);
            if (protector != null)
            {
                protector.Restore();
            }

            // Only a positive engine result shows the completion message; zero or negative results
            // close silently.
            if (ret > 0)
            {
                // The errors were corrected and the spelling check is complete.
                MessageBox.Show("The spelling check is complete.", "Check Spelling", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
		}
		#endregion

		#region CheckCtrlBackground
		public static void CheckCtrlBackgroundNotify(IntPtr hControl, bool bEnableProtector)
		{
			if (m_nKey == 0) m_nKey = SetKey();

			SpellCheckerProtector protector = (bEnableProtector) ? new SpellCheckerProtector("~", hControl, false) : null;
			SpellingCheckerEngine.CheckCtrlBackgroundNotify(hControl, 1, Color.Red);
            if (protector != null)
            {
                protector.Restore();
            }
		}

		public static void CheckCtrlBackgroundRecheckAll(IntPtr hControl, bool bEnableProtector)
		{
            if (m_nKey == 0) m_nKey = SetKey();

			// This is the one caller that passes true, so the control holds "@@n@@" ids instead of
			// the "~" spans while everything is rechecked, and Restore swaps the spans back
			// afterwards.
			SpellCheckerProtector protector = (bEnableProtector) ? new SpellCheckerProtector("~", hControl, true) : null;
			SpellingCheckerEngine.CheckCtrlBackgroundRecheckAll(hControl, 1, Color.Red);
            if (protector != null)
            {
                protector.Restore();
            }
		}

		public static void CheckCtrlBackgroundMenu(IntPtr hControl, int xPos, int yPos, bool bEnableProtector)
		{
			if (m_nKey == 0) m_nKey = SetKey();

			SpellCheckerProtector protector = (bEnableProtector) ? new SpellCheckerProtector("~", hControl, false) : null;
			SpellingCheckerEngine.CheckCtrlBackgroundMenu(hControl, xPos, yPos, 1, Color.Red);
            if (protector != null)
            {
                protector.Restore();
            }
		}
		#endregion

		#region CheckBlockDlg
		private static void CheckBlockDlg(IntPtr hOwnerDialog, IntPtr hControl)
		{
			if (m_nKey == 0)
				m_nKey = SetKey();

			int ret = 0;
			// Protection is always on here, since CheckTextWithDlg only routes to this method when
			// protection is enabled.
			SpellCheckerProtector protector = new SpellCheckerProtector("~", hControl, false);

			RichTextBox rtb = Control.FromHandle(hControl) as RichTextBox;
            string sText = rtb.Text;
            // Splits the plain text into words, whitespace, empty strings and whole "~...~" spans,
            // in text order.
            string[] splitted = protector.ParseTextCompletely(ref sText);

			int length = splitted.GetLength(0);
			// Running character offset into the box's text, used to select each word before its
			// dialog opens.
			int i = 0;

			for (int nStep = 0; nStep < length; ++nStep)
			{
                string str = splitted[nStep];
                // Empty pieces, whitespace and protected spans are not checked; only the offset
                // moves forward.
                if (string.IsNullOrEmpty(str) || Regex.Match(str, @"(\s)").Success || protector.IsStringProtected(str))
                {
                    i += str.Length;
                    continue;
                }

                rtb.Focus();
				rtb.SelectionStart = i;
                rtb.SelectionLength = str.Length;

                StringBuilder sb = new StringBuilder(str);
                // The engine edits sb in place; a positive result means the word was changed, a
                // negative one means the user ended the check.
                ret = SpellingCheckerEngine.CheckBlockDlg(hOwnerDialog, ref sb, false);
                if (ret > 0)
                {
                    //string == sb may return different results with spacing issues.
                    //Using LastIndexOf vs IndexOf as the same word may be found twice
                    //after it first got corrected.
                    int index = rtb.SelectedRtf.LastIndexOf(str, StringComparison.InvariantCulture);
                    if (index == -1)
                    {
                        //most of the time we can do a simple replace
                        //this is when the following character is the cr-lf that normally terminates a an RTF paragraph
                        if (rtb.SelectedText == str)
                        {
                            // Plain replacement of the selection; the offset then moves by the
                            // corrected length because that text now sits in the box.
                            rtb.SelectedText = sb.ToString();
                            i += sb.Length;
                            continue;
                        }

                        // If neither the RTF nor the plain selection holds the word, nothing is
                        // replaced and the offset skips the original word.
                        i += str.Length;
                        continue;
                    }
                    // the target string is confirmed to be highlighted

                    // replace the selected text in RTF with the corrected plain text
                    rtb.SelectedRtf = rtb.SelectedRtf.Remove(index, str.Length).Insert(index, sb.ToString());
                }
                else if (ret < 0)
                {
                    // the spell checking engine has been finished
                    return;
                }

                // Unchanged words leave sb equal to str, so this adds the same length either way.
                i += sb.Length;
			}

			// Reached only when the loop was not ended by the user, so the message marks a full
			// pass.
			if (ret >= 0)
				// The errors were corrected and the spelling check is complete.
				MessageBox.Show("The spelling check is complete.", "Check Spelling", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void CheckTextWithDlg(IntPtr hOwnerDialog, IntPtr hControl, bool bEnableProtector)
		{
			// Protection needs the word-by-word loop so spans can be skipped; without it the
			// engine checks the whole control in one dialog.
			if (bEnableProtector)
				CheckBlockDlg(hOwnerDialog, hControl);
			else
				CheckControlText(hOwnerDialog, hControl, false);
		}
		#endregion
		
		#region Visual Helpers

        public static void SetBtnToolTip(Control control)
        {
            // A new ToolTip is created on every call; delays are in milliseconds, so the tip
            // appears after half a second and stays five seconds.
            ToolTip tt = new ToolTip();

            tt.AutoPopDelay = 5000;
            tt.InitialDelay = 500;
            tt.ReshowDelay = 500;
            tt.ShowAlways = true;

            tt.SetToolTip(control, "Check Spelling (Alt + 1)");
        }

		#endregion Visual Helpers

		#region SpellCheckerProtector
		/// <summary>
		/// Takes out "~"-delimited spans of a rich text box before spell checking and puts them
		/// back afterwards.
		/// </summary>
		protected class SpellCheckerProtector
		{
			#region Private Attributes

			private readonly string m_sMarker;
            private readonly IntPtr m_hControl;
            /// <summary>
            /// Caret position when the protector was made, written back in Restore because
            /// replacing the Rtf moves the selection.
            /// </summary>
            private readonly int m_nCursorPos;
			private readonly Dictionary<string, string> m_sLiterals;
            private readonly bool m_bModifyTextBeforeSpellCheck;

			#endregion

			#region SpellCheckerProtector

			public SpellCheckerProtector(string sMarker, IntPtr hControl, bool bModifyInConstructor)
			{
				m_bModifyTextBeforeSpellCheck = bModifyInConstructor;
				m_sMarker = sMarker;
				m_hControl = hControl;

                RichTextBox rtb = Control.FromHandle(m_hControl) as RichTextBox;
				m_nCursorPos = (rtb != null) ? rtb.SelectionStart : 0;

				string sText = GetText();
                if (!string.IsNullOrEmpty(sText))
				{
					// parse protected substrings and replace
					// them with parameterized ids

					m_sLiterals = new Dictionary<string, string>();
					// Fills m_sLiterals with every span, in order, under ids "@@0@@", "@@1@@" and
					// so on.
					ParseText(ref sText, true);

					// set new text to the control
					if (m_bModifyTextBeforeSpellCheck)
						rtb.Rtf = sText;
				}
			}
			#endregion

			#region GetText
			private string GetText()
			{
                RichTextBox rtb = Control.FromHandle(m_hControl) as RichTextBox;
                if (rtb != null)
                {
                    return rtb.Rtf;
                }

				// For a control that is not a RichTextBox the empty string makes the constructor
				// and Restore do nothing.
				return string.Empty;
			}
			#endregion

			#region SetText
			private void SetText(string sText, bool bGenerateEvent = true)
			{
                if (bGenerateEvent)
                {
                    RichTextBox ctl = Control.FromHandle(m_hControl) as RichTextBox;
                    // Assigning Rtf goes through the public setter, so the control raises its
                    // usual change events.
                    ctl.Rtf = sText; 
                    return;
                }

                Control ctlT = Control.FromHandle(m_hControl);
                Type ctlType = typeof(Control);
                FieldInfo textFieldInfo = ctlType.GetField("text", BindingFlags.Instance | BindingFlags.NonPublic);
                PropertyInfo textPropertyInfo = ctlType.GetProperty("Text", typeof(string));

                textFieldInfo.SetValue(ctlT, sText);
                textPropertyInfo.SetValue(ctlT, sText, null);
			}
			#endregion
			#region ParseText
			private int ParseText(ref string sText, bool bSaveSubstrings = true)
			{
				int nIndex = 0;
				int nNewId = 0;
				int nCount = m_sMarker.Length;

				int nStart = 0;
				while ((nIndex = sText.IndexOf(m_sMarker, nIndex, StringComparison.InvariantCulture)) > -1)
				{
					// An odd-numbered marker only records where a span starts; the span ends at
					// the next one.
					if (nStart == 0)
					{
						// start index 
						nIndex += nCount;
						nStart = nIndex;
						continue;
					}

					// end index
					string sSubString = sText.Substring(nStart - nCount, (nIndex - nStart + nCount) + 1);

					// create an id string
					string sGenId = "@@" + nNewId + "@@";

					// store a substring in a dictionary
					if (bSaveSubstrings) m_sLiterals.Add(sGenId, sSubString);

					// remove substring from a text
					sText = sText.Remove(nStart - nCount, sSubString.Length);

					// insert a new id string instead of removed substring
					sText = sText.Insert(nStart - nCount, sGenId);

					nStart = 0;
					// The search restarts from the beginning, since earlier pairs are now ids and
					// contain no marker.
					nIndex = 0;

					nNewId++;
				}
				return nNewId;
			}

            /// <summary>
            /// Returns the text as words and whitespace (from SplitTextToWords) with every "~...~"
            /// span kept whole. For "ab ~x~ cd" it splits "ab ", adds "~x~", then splits " cd",
            /// which starts at nPreviuosLength 6.
            /// </summary>
            public string[] ParseTextCompletely(ref string sText)
            {
                int nIndex = 0;
                int nCount = m_sMarker.Length;

                int nStart = 0, nPreviuosLength = 0;

                List<string> splittedTextList = new List<string>();
                while ((nIndex = sText.IndexOf(m_sMarker, nIndex, StringComparison.InvariantCulture)) > -1)
                {
                    nIndex += nCount;

                    if (nStart == 0)
                    {
                        // start index 
                        nStart = nIndex;
                        splittedTextList.AddRange(SplitTextToWords(sText, nPreviuosLength, nIndex - nPreviuosLength - nCount));
                        continue;
                    }

                    // end index
                    string sSubString = sText.Substring(nStart - nCount, (nIndex - nStart) + 1);
                    splittedTextList.Add(sSubString);

                    nPreviuosLength = nIndex;
                    nStart = 0;
                }

                // After the loop, the tail to split starts after the last closed span, or at the
                // open marker if one has no partner.
                int nTextLenghtStart = (nPreviuosLength > nStart - 1) ? nPreviuosLength : nStart - 1;
                if (nIndex == -1 && sText.Length > nTextLenghtStart)
                {
                    splittedTextList.AddRange(SplitTextToWords(sText, nTextLenghtStart, sText.Length - nTextLenghtStart));
                }

                return splittedTextList.ToArray();
            }

            private string[] SplitTextToWords(string sText, int iStart, int iCount)
            {
                // Both groups in the pattern capture, so Regex.Split keeps each word and
                // whitespace character as its own element, with empty strings between them.
                return Regex.Split(sText.Substring(iStart, iCount), @"(\s)|(\w+)");
            }

            public bool IsStringProtected(string str)
            {
                // True when the string begins and ends with the marker and has no other marker
                // between them; "~x~" passes, a lone "~" does not.
                return str.StartsWith(m_sMarker) &&
                       str.EndsWith(m_sMarker) &&
                       (str.IndexOf(m_sMarker, 1, StringComparison.InvariantCulture) == str.LastIndexOf(m_sMarker, StringComparison.InvariantCulture));
            }
            #endregion
			#region Restore
			public void Restore()
			{
				string sText = GetText();
                if (!string.IsNullOrEmpty(sText)) 
				{
                    if (!m_bModifyTextBeforeSpellCheck)
                    {
                        // When the control was not changed up front, its current RTF is parsed
                        // again without saving, so its spans become ids in the same order and map
                        // back to the spans captured at construction.
                        ParseText(ref sText, false);
                    }

					RestoreText(ref sText);

					// set new text to the control
					SetText(sText, true);

					// update cursor position
                    RichTextBox rtb = Control.FromHandle(m_hControl) as RichTextBox;
					if (rtb != null) 
					{
						rtb.SelectionStart = m_nCursorPos;
						rtb.Focus();
					}
				}
			}
			#endregion

			#region RestoreText

			/// <summary>
			/// Puts every saved span back in place of its id; the return value is always 0.
			/// </summary>
			private int RestoreText(ref string sText)
			{
				if (!string.IsNullOrEmpty(sText))
				{
					if (m_sLiterals.Count > 0)
					{
						foreach (KeyValuePair<string, string> oPair in m_sLiterals)
						{
							// replace all occurencies
							sText = sText.Replace(oPair.Key, oPair.Value);
						}
					}
				}
				return 0;
			}
			#endregion
		}
		#endregion
	}
}
