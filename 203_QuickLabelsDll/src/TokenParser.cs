/*
 * Fills in quick-label RTF templates. ToString loads InputString into an off-screen RichTextBox,
 * Parse walks it from one <<token>> to the next, and OnToken turns each token name into a patient,
 * appointment, referral, insurance, billing or practice value that is spliced in where the token
 * was. Setting Patient loads the guarantor's payment-agreement and aging records, and setting
 * ApptId chooses the appointment and new-patient address, so QlRecord and Patient need to be
 * assigned before ApptId. After substitution the red color-table entry is rewritten to black and
 * paragraph marks are moved to line ends. For default labels, fonts are then swapped for the ones
 * held in the app settings. A lookup that throws yields an empty string for that token rather than
 * stopping the label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rallato.Common.Patient;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Practice;
using Rallato.PORep.QuickLabel;
using Rallato.PORep.Referral;
using Rallato.Shared.Nondb;
using Rallato.Persist;


namespace QuickLabelsDll
{
    /// <summary>
    /// Holds the label context (patient, appointment, referral, label record) as mutable state, so
    /// one instance can be reused by changing properties and calling ToString again; the
    /// RichTextBox below is shared by every call.
    /// </summary>
    public class TokenParser
    {
        /// <summary>
        /// Starts as an empty Patient so tokens can be evaluated before Patient is assigned; the
        /// setter does not run for this initial value, so the payment and aging records stay null
        /// until Patient is set.
        /// </summary>
        private Patient _selectedPatient = new Patient();
        /// <summary>
        /// Backing value for ApptId; it only has an effect through SetAppointmentRecord, which the
        /// ApptId setter calls.
        /// </summary>
        private int _appId;

        /// <summary>
        /// Starts as an empty record so appointment tokens have an object to read even when
        /// SetAppointmentRecord finds nothing to load.
        /// </summary>
        private ApptRecord _appointmentRecord = new ApptRecord();
        /// <summary>
        /// Built once per parser, so every label produced by this instance reads the same practice
        /// data.
        /// </summary>
        private readonly PracticeRecord _practiceRecord = new PracticeRecord();
        /// <summary>
        /// Never displayed; its Rtf, Find and selection members serve both as the token scanner and
        /// as the editor that splices replacements into the RTF.
        /// </summary>
        private readonly RichTextBox _richTextBox = new RichTextBox();
        /// <summary>
        /// Only SetAppointmentRecord assigns this, so it stays null until ApptId is set, and the
        /// Appt_ address tokens then fall through OnToken's catch to empty text.
        /// </summary>
        private Address _newPatAddress;
        /// <summary>
        /// Loaded by the Patient setter from the guarantor id; null until a non-null Patient is
        /// assigned.
        /// </summary>
        private PmtAgreeRecord _pmtAgreeRecord;
        /// <summary>
        /// Loaded alongside the payment agreement in the Patient setter and read only by the aging
        /// and billing tokens.
        /// </summary>
        private AgingRecord _agingRecord;

        /// <summary>
        /// The RTF template, with tokens written as &lt;&lt;Name&gt;&gt;; ToString loads it anew on
        /// every call.
        /// </summary>
        public string InputString { get; set; } = string.Empty;

        /// <summary>
        /// LabelName and IsDefault steer both the appointment choice in SetAppointmentRecord and
        /// the font rewriting after parsing.
        /// </summary>
        public QuickLabelRecord QlRecord { get; set; } = new QuickLabelRecord();

        /// <summary>
        /// Only its ReferralId is read, and only when RunSilentMode is true, to load the referral
        /// parties directly.
        /// </summary>
        public ReferralActsRecord RefActsRecord { get; set; } = new ReferralActsRecord();

        /// <summary>
        /// Each non-null assignment reloads the guarantor's payment agreement and aging records;
        /// the appointment is not reloaded here, so ApptId must be set again after changing the
        /// patient.
        /// </summary>
        public Patient Patient
        {
            get => _selectedPatient;
            // A null assignment still replaces the patient but leaves the earlier payment and
            // aging records in place.
            set
            {
                _selectedPatient = value;
                if (_selectedPatient != null)
                {
                    _pmtAgreeRecord = new PmtAgreeRecord(_selectedPatient.GuarantorId);
                    _agingRecord = new AgingRecord(_selectedPatient.GuarantorId);
                }
            }
        }

        /// <summary>
        /// Every assignment, even of the same value, reruns SetAppointmentRecord and so reloads the
        /// appointment and the new-patient address.
        /// </summary>
        public int ApptId
        {
            get => _appId;
            set
            {
                _appId = value;
                SetAppointmentRecord();
            }
        }

        /// <summary>
        /// Written by SetAppointmentRecord: true when no later appointment was found for the
        /// patient; the explicit-appointment branch leaves it as it was.
        /// </summary>
        public bool NoFutureAppt { get; set; }

        /// <summary>
        /// When true, the referral tokens load the referral parties from RefActsRecord; when false
        /// they use the patient's most recent referrals.
        /// </summary>
        public bool RunSilentMode { get; set; }

        /// <summary>
        /// Returns the text between the next &lt;&lt; and its following &gt;&gt; at or after
        /// startSearchPos, with startTokenPos at the first &lt; and endTokenPos just past the
        /// closing &gt;&gt;. For example, in "Hi &lt;&lt;FName&gt;&gt;!" the &lt;&lt; is at 3 and
        /// the &gt;&gt; at 10, so the result is the 5 characters from index 5, "FName", and
        /// endTokenPos becomes 12.
        /// </summary>
        private string FindNextToken(int startSearchPos, out int startTokenPos, out int endTokenPos)
        {
            string tokenText = null;

            // Both positions stay -1 when no complete token is found, and the method then returns
            // null, which ends Parse's loop.
            startTokenPos = -1;
            endTokenPos = -1;

            // A start at or past the end of the text finds nothing; this also stops the scan once
            // the last replacement reaches the end.
            if (startSearchPos < _richTextBox.Text.Length)
            {
                // Find returns -1 when the delimiter is absent from the start position to the end
                // of the text.
                startTokenPos = _richTextBox.Find("<<", startSearchPos, RichTextBoxFinds.None);
                if (startTokenPos != -1)
                    {
                    // The closing search begins at the opening delimiter, so the first >> after it
                    // ends the token; an opening << with no >> after it returns null and ends
                    // parsing, leaving that text as written.
                    endTokenPos = _richTextBox.Find(">>", startTokenPos, RichTextBoxFinds.None);
                    if (endTokenPos != -1)
                        {
                        // The length drops the two opening characters, so "<<>>" yields an empty
                        // token name, which OnToken leaves in place through its default case.
                        tokenText = _richTextBox.Text.Substring(startTokenPos + 2, endTokenPos - startTokenPos - 2);

                        // Moves the end past the >> so the span covers the whole token including
                        // both delimiters.
                        endTokenPos = endTokenPos + 2;
                        }
                    }
            }

            return tokenText;
        }

        /// <summary>
        /// Chooses the appointment the Appt_ tokens read from and the address for the new-patient
        /// tokens, using QlRecord.LabelName and _selectedPatient as they stand, so both must be set
        /// before ApptId.
        /// </summary>
        private void SetAppointmentRecord()
        {
            // The label name is matched as a case-sensitive substring; only labels containing this
            // phrase use the explicitly given appointment id.
            if (!string.IsNullOrWhiteSpace(QlRecord.LabelName) && QlRecord.LabelName.Contains("Selected Appt Reminder Label"))
            {
                // An id of 0 loads nothing and keeps the previous appointment record, initially
                // the empty one.
                if (_appId!=0)
                { _appointmentRecord = new ApptRecord(_appId); }
            }
            else
            {
                // This branch reads the patient id, so a Patient must already be assigned; any
                // exception here propagates out of the ApptId setter.
                var apptRecords = ApptRecord.GetAppointmentsForPatient(_selectedPatient.PatientId);
                // Sorted with ApptRecord's own ordering; the first matching record in that order
                // wins below.
                apptRecords.Sort();
            
                // Assumed true until a match is found, so a patient with no appointments, or only
                // past or same-day ones, ends with NoFutureAppt true.
                NoFutureAppt = true;

                // CompareTo on the date parts is greater than zero only when the appointment's
                // date is strictly after today's, so an appointment later today is not picked.
                var pastAppts = 
                    apptRecords.FirstOrDefault( a => a.ApptDate.Date.CompareTo(DateTime.Now.Date) > 0);

                // With no match the previous _appointmentRecord is kept, so the Appt_ tokens still
                // show whatever was loaded before.
                if (pastAppts != null)
                {
                    // Reloads the record by its id instead of using the list entry directly.
                    _appointmentRecord = new ApptRecord(pastAppts.AppointmentId);

                    NoFutureAppt = false;
                }
            }


            // The new-patient address is refreshed from whichever appointment record is now
            // current; an id of 0 gives an empty Address object so the Appt_ tokens have something
            // to read instead of a null.
            if (_appointmentRecord == null)
                {
                NoFutureAppt = true;
                }
            else if (_appointmentRecord.NewPatAddressId != 0)
                {
                    _newPatAddress = new Address(_appointmentRecord.NewPatAddressId);
                    }
            else
                {
                _newPatAddress = new Address();
                }
            }

        /// <summary>
        /// Replaces every token in the RichTextBox in document order and returns the edited RTF;
        /// each replacement changes the text length, so positions are always taken from the box
        /// after the edit rather than from the original string.
        /// </summary>
        private string Parse()
        {
            string sToken;

            string strReplace = string.Empty;

            int currentPos = 0;

            try
            {
                // The out positions are fresh on each pass; the loop ends when FindNextToken
                // returns null, whether at the end of the text or at an unclosed <<.
                while ((sToken = FindNextToken(currentPos, out int tokenStart, out int tokenEnd)) != null)
                {
                    // OnToken assigns the replacement on every path, so no value carries over from
                    // the previous token.
                    OnToken(sToken, ref strReplace);

                    // replace the block with the imported text
                    _richTextBox.SelectionStart = tokenStart;
                    // The selection covers the token including its delimiters, so assigning
                    // SelectedText swaps the whole <<Name>> for the value in place.
                    _richTextBox.SelectionLength = tokenEnd - tokenStart;
                    // Text inserted this way takes the formatting at the selection, so the value
                    // keeps the token's font and color in the RTF.
                    _richTextBox.SelectedText = strReplace;

                    // After the assignment the selection is collapsed just after the inserted
                    // text, so this is the end of the replacement; resuming there means an unknown
                    // token reinserted as <<Name>> is not found again, which would otherwise loop
                    // forever.
                    currentPos = _richTextBox.SelectionStart + _richTextBox.SelectionLength;

                    // we want to process any area where there is a blank line before the next token
                    // up until the actual beginning of that token (i.e. start of the line).
                    currentPos = HandleWhiteSpaceOnEmptyReplacement(_richTextBox.SelectionStart, strReplace, currentPos);
                }
            }
            catch (Exception e)
            {
                // Any exception stops further substitution; the RTF edited so far is still
                // returned, with the rest of the tokens left as written, and the box is shown
                // whatever RunSilentMode says.
                MessageBox.Show(@"Token Error: " + e);
            }

            // Returns the RTF of the edited text rather than the plain text, so formatting around
            // the tokens is kept.
            return _richTextBox.Rtf;

        }

        /// <summary>
        /// True when the given character index is the first character of its line in the
        /// RichTextBox, which tells the whitespace cleanup that an empty token filled its line from
        /// the start.
        /// </summary>
        private bool TokenIsAtBeginningOfLine(int startOfToken)
        {
            // Line numbers here follow the box's own line breaks as computed by the control.
            var lineNum = _richTextBox.GetLineFromCharIndex(startOfToken);
            var firstCharInLine = _richTextBox.GetFirstCharIndexFromLine(lineNum);

            // The -1 check guards an index the control could not place on a line; otherwise a
            // token starting mid-line gives false.
            return lineNum != -1 && firstCharInLine == startOfToken;
        }

        //handle single blank space and one blank space in between tokens to be deleted
        private int HandleWhiteSpaceOnEmptyReplacement(int startOfCurrentToken, string replacement, int currentPos)
        {
            // Kept so the cleanup below can delete from the spot where the empty replacement left
            // the caret up to the advanced position.
            int originalPosition = currentPos;

            // Only an empty replacement triggers cleanup, which is why OnToken turns nulls into
            // string.Empty; a position at the end of the text has nothing after it to remove.
            if (replacement == string.Empty && currentPos < _richTextBox.Text.Length)
            {
                // Worked out before any deletion, while the character index still marks where the
                // token stood.
                var currentTokenIsAtBeginningOfLine = TokenIsAtBeginningOfLine(startOfCurrentToken);

                // For "<<MI>> Smith" with an empty MI the text is " Smith" and the caret is at the
                // space, so one space is removed and the result is "Smith".
                if (_richTextBox.Text[currentPos] == ' ')
                {
                    //we have a space that starts before this token, look to see if we have one inbetween
                    if (currentPos + 1 < _richTextBox.Text.Length && _richTextBox.Text[currentPos + 1] == ' ')
                        {
                        // Two spaces in a row, as in "<<A>>  <<B>>", are both taken out so an
                        // empty value does not leave a double gap.
                        currentPos += 2;
                        }
                    else
                        {
                        // A single space is dropped so the next word or token closes up to what
                        // came before the empty token.
                        currentPos += 1;
                        }
                }
                else if (currentTokenIsAtBeginningOfLine && currentPos < _richTextBox.Text.Length && _richTextBox.Text[currentPos] == '\n')
                {
                    //this token is the only thing on the line, make sure we remove the newline as well
                    currentPos += 1;
                }

                //remove any unwanted stuff
                _richTextBox.SelectionStart = originalPosition;
                // A zero-length selection here, when neither branch advanced currentPos, deletes
                // nothing.
                _richTextBox.SelectionLength = currentPos - originalPosition;
                // Deleting leaves the caret at originalPosition, so the next scan starts where the
                // empty token was.
                _richTextBox.SelectedText = string.Empty;
            }

            // When no cleanup ran, this is still the caret Parse left after the replacement, so
            // the scan position is unchanged.
            return _richTextBox.SelectionStart;
        }

        /// <summary>
        /// Entry point for producing a label: loads the template, runs the substitution, then fixes
        /// colors, paragraph marks and default-label fonts; each call starts again from
        /// InputString, so it can be called repeatedly after changing the patient or appointment.
        /// </summary>
        public override string ToString()
        {
            string returnText;

            try
            {
                // Loading replaces whatever the box held from an earlier call, so no text carries
                // over between labels.
                _richTextBox.Rtf = InputString;
                returnText = Parse();
            }
            catch (Exception ex)
            {
                // An error while loading the template or parsing becomes the returned text itself
                // and still goes through the color, paragraph and font steps below.
                returnText = ex.Message;
            }

            //0 foreground color is really black. 255 red is used for applying tokens
            // Mono's RichTextBox writes each \par at the start of the next line; it is put back at
            // the end of its line, where the office font step looks for ")\par".
            var noTokens = returnText.Replace(@"\red255\green0\blue0", @"\red0\green0\blue0");
            // For example "abc\n\par def" becomes "abc\par\n def"; the lookahead stops control
            // words such as \pard, which start with \par, from being moved.
            noTokens = System.Text.RegularExpressions.Regex.Replace(noTokens, @"\n\\par(?![a-z])", "\\par\n");

            // Font rewriting runs outside the try above, so an exception from it reaches the
            // caller of ToString.
            return SetDefaultFontFromOffice(noTokens);
    }

        public string SetFontCopiedDefault(string inString)
        {
            // certain labels need to be smaller if they are from the default Y label by 2 points
            var returnString = inString;        // ...and label will come back already with larger font
            var outString = inString;           // ...after checking for default label fonts

            // A null QlRecord or a label that is not flagged default skips all rewriting.
            if (QlRecord != null && QlRecord.IsDefault)
                {
                switch (QlRecord.LabelName)
                    {
                    case "Patient Mailing Label":
                    case "Guarantor Mailing Label":
                    case "Patient Chart Label":
                    case "Primary Dental Insurance Label":
                    case "Secondary Dental Insurance Label":
                    case "Referred By Patient Label":
                    case "Referred By Dr/Other Label":
                    case "Referred To Doctor Label":
                        // \fs counts half-points, so \fs16 to \fs18 takes the text from 8 to 9
                        // points; the replacement is plain text, so every occurrence in the RTF
                        // changes.
                        outString = returnString.Replace("\\fs16", "\\fs18").Replace(@"\ul\b\i", "");
                        break;

                    case "Abbreviated Chart Label":
                    case "Detailed Chart Label":
                        // Both the 10-point and 8-point sizes of the chart labels collapse to 9
                        // points.
                        outString = returnString.Replace("\\fs20", "\\fs18").Replace("\\fs16", "\\fs18").Replace(@"\ul\b\i", "");     
                        break;

                    case "Patient Name Chart Label":
                        // Only the 10-point size is changed for this label; any other size in it
                        // is left as is.
                        outString = returnString.Replace("\\fs20", "\\fs18").Replace(@"\ul\b\i", "");
                        break;

                    case "Appointment Reminder Label":
                    case "Selected Appt Reminder Label":
                        // Reminder labels go from 12 points (\fs24) down to 9 points.
                        outString = returnString.Replace("\\fs24", "\\fs18").Replace(@"\ul\b\i", "");
                        break;
                    }
                }
                
 
            return outString;
        }

        public string SetDefaultFontFromOffice(string inString)
        {
            // le sigh... because of the lameness of RTB control the Arial that's the default takes precedence over the set value
            // so the following gets the font/size from the registry and then replaces the default label with Office settings.  
            var returnString = inString;        // ...and label will come back already with larger font
            var outString = inString;           // ...after checking for default label fonts

            // The label name must match one of the cases exactly; other default labels fall
            // through with no change.
            if (QlRecord != null && QlRecord.IsDefault)
            {
                DentFont dF;

                switch (QlRecord.LabelName)
                {

                case "Patient Mailing Label":
                case "Guarantor Mailing Label":
                case "Patient Chart Label":
                case "Primary Dental Insurance Label":
                case "Secondary Dental Insurance Label":
                case "Referred By Patient Label":
                case "Referred By Dr/Other Label":
                case "Referred To Doctor Label":

                    dF = GetFontFromRegistry("Font8");

                    outString = returnString.Replace("fcharset0 Arial", "fcharset0 " + GetFontName(dF.Name))
                        .Replace("\\fs16", @"\fs" + GetPointSize(dF.PointSize))
                        .Replace(@"\ul\b\i", GetBoldItalic(dF));
                    break;

                case "Abbreviated Chart Label":
                case "Detailed Chart Label":

                    // first style is found after token header in ql label
                    dF = GetFontFromRegistry("Font10");

                    // the end of the first style in the label
                    int pos = returnString.IndexOf(")\\par", StringComparison.Ordinal);
                    // The first ")\par" in the RTF must be present; IndexOf returns -1 otherwise,
                    // and Substring then throws.
                    var firstStyle = returnString.Substring(0, pos);
                    // The marker is added back so firstStyle ends exactly at the end of ")\par";
                    // its length then marks where the remainder starts.
                    firstStyle += ")\\par";

                    // Everything up to the first paragraph, font table included, gets the Font10
                    // setting and the \fs20 size.
                    outString = firstStyle.Replace("fcharset0 Arial", "fcharset0 " + GetFontName(dF.Name))
                        .Replace("\\fs20", @"\fs" + GetPointSize(dF.PointSize))
                        .Replace(@"\ul\b\i", GetBoldItalic(dF));

                    // Kept aside because outString is rebuilt from the two parts below.
                    var fs1 = outString;

                    // The rest of the label uses the Font8 setting, so the first line and the body
                    // can differ in font and size.
                    dF = GetFontFromRegistry("Font8");

                    // Starting at firstStyle.Length takes everything after the first ")\par", so
                    // no character is counted in both parts or dropped.
                    var fs2 = returnString.Substring(firstStyle.Length).Replace("fcharset0 Arial", "fcharset0 " + GetFontName(dF.Name))
                        .Replace("\\fs16", @"\fs" + GetPointSize(dF.PointSize))
                        .Replace(@"\ul\b\i", GetBoldItalic(dF));

                    // Rejoins the two separately rewritten parts in their original order.
                    outString = fs1 + fs2;

                    break;

                case "Patient Name Chart Label":
                    // Uses the Font10 setting on the whole label and changes only the \fs20 size.
                    dF = GetFontFromRegistry("Font10");

                    // The same three substitutions as the mailing labels, applied with the Font10
                    // values.
                    outString = returnString.Replace("fcharset0 Arial", "fcharset0 " + GetFontName(dF.Name))
                        .Replace("\\fs20", @"\fs" + GetPointSize(dF.PointSize))
                        .Replace(@"\ul\b\i", GetBoldItalic(dF));
                    break;

                case "Appointment Reminder Label":
                case "Selected Appt Reminder Label":
                    // Reminder labels read the Font12 setting and rewrite the \fs24 size.
                    dF = GetFontFromRegistry("Font12");

                    // Sizes other than \fs24 in a reminder label keep their values.
                    outString = returnString.Replace("fcharset0 Arial", "fcharset0 " + GetFontName(dF.Name))
                        .Replace("\\fs24", @"\fs" + GetPointSize(dF.PointSize))
                        .Replace(@"\ul\b\i", GetBoldItalic(dF));
                        break;
                    }
                }
                
 
            return outString;
        }

        /// <summary>
        /// Removes every '*' and '&amp;' from the configured font name, so "Arial*" becomes "Arial"
        /// before it goes into the RTF font table.
        /// </summary>
        string GetFontName(string sFontName)
        {
            return sFontName.Replace("*", "").Replace("&", "");
        }

        /// <summary>
        /// Converts a point size to RTF half-points, for example "9" to "18"; a value that is not a
        /// whole number makes Convert throw.
        /// </summary>
        string GetPointSize(string sPointSize)
        {
            return (Convert.ToInt32(sPointSize)*2).ToString();
        }

        /// <summary>
        /// Builds the RTF flags for the configured style: "\b", "\i", "\b\i", or empty when both
        /// are off.
        /// </summary>
        string GetBoldItalic(DentFont dentFont)
        {
            string sBoldItalic = string.Empty;

            // The comparison is case-sensitive, so only the exact text "TRUE" turns bold on;
            // "True" or "1" leave it off.
            if (dentFont.Bold == "TRUE")
                {
                sBoldItalic = @"\b";
                }

            // Appended after any bold flag, so both together give "\b\i".
            if (dentFont.Italic == "TRUE")
                {
                sBoldItalic += @"\i";
                }


            return sBoldItalic;
        }

        /// <summary>
        /// Reads a comma-separated font setting from the Report section and fills a DentFont from
        /// it; an empty setting falls back to built-in defaults for that key.
        /// </summary>
        DentFont GetFontFromRegistry(string qlRegValue)
        {
            DentFont dentFont = new DentFont();

            // The empty default marks a missing setting and sends the code to SetDefaultFontInfo.
            string sValue =
                RegFuncs.GetAppSettingsString("Report", qlRegValue, string.Empty);
            if (sValue.Length > 0)
            {
                // The fields are positional: name, point size, weight, width, height, bold,
                // italic; fewer than seven makes the indexing throw, and extra fields are ignored.
                string[] array = sValue.Split(',');
                dentFont.Name = array[0];
                dentFont.PointSize = array[1];
                dentFont.Weight = array[2];
                dentFont.Width = array[3];
                dentFont.Height = array[4];
                dentFont.Bold = array[5];
                dentFont.Italic = array[6];
            }
            else
            {
                // Used whenever the setting is empty, so labels still get a font when nothing has
                // been configured.
                dentFont = SetDefaultFontInfo(qlRegValue);
            }

            return dentFont;
        }

        /// <summary>
        /// Supplies an Arial font with bold and italic off, whose point size depends on which
        /// setting key was asked for.
        /// </summary>
        DentFont SetDefaultFontInfo(string qlRegValue)
        {
            var dentFont = new DentFont
            {
                Name = "Arial", 
                PointSize = "12", 
                Weight = "0", 
                Width = "0",
                Height = "0", 
                Bold = "FALSE", 
                Italic = "FALSE"
            };

            // A key other than these three keeps the PointSize of "12" set above.
            switch (qlRegValue)    // "Font8" "Font10" "Font12"
                {
                case "Font8":
                    dentFont.PointSize = "14";
                    break;

                case "Font10":
                    dentFont.PointSize = "16";
                    break;

                case "Font12":
                    dentFont.PointSize = "9";
                    break;
                }

            return dentFont;
        }

        /// <summary>
        /// Maps a token name, the text between &lt;&lt; and &gt;&gt;, to its replacement; the match
        /// is exact and case-sensitive, so "fname" or "FName " fall to the default case and stay in
        /// the label as written.
        /// </summary>
        public void OnToken(string strToken, ref string strReplacement)
        {

            try
            {
                // Each case reads from the patient, appointment, payment, aging or practice
                // objects held in this instance; a missing object along the way throws and the
                // catch below turns the value into an empty string.
                switch (strToken)
                {
                    // PATIENT DATA
                    // -------------------------
                    case "Guar_LName":
                        // A patient with no guarantor throws here and the token comes out empty
                        // through the catch.
                        strReplacement = _selectedPatient.Guarantor.LastName;
                        break;
                    case "Guar_FName":
                        strReplacement = _selectedPatient.Guarantor.FirstName;
                        break;
                    case "Guar_MI":
                        // Only the first character is used, so "Ann" gives "A"; an empty middle
                        // name gives empty text.
                        if (_selectedPatient.Guarantor.MiddleName.Length > 0)
                        {
                            strReplacement = _selectedPatient.Guarantor.MiddleName[0].ToString();
                        }
                        else
                        {
                            strReplacement = string.Empty;
                        }
                        break;

                    case "Guar_Street":
                        strReplacement = _selectedPatient.Guarantor.Address.Street;
                        break;
                    case "Guar_Street2":
                        strReplacement = _selectedPatient.Guarantor.Address.Street2;
                        break;
                    case "Guar_City":
                        strReplacement = _selectedPatient.Guarantor.Address.City;
                        break;
                    case "Guar_State":
                        strReplacement = _selectedPatient.Guarantor.Address.State;
                        break;
                    case "Guar_Zip":
                        // A nine-character zip gets a dash after the fifth digit; other lengths
                        // are printed as stored.
                        strReplacement = FormatZip(_selectedPatient.Guarantor.Address.Zip);
                        break;
                    case "LName":
                        strReplacement = _selectedPatient.LastName;
                        break;
                    case "FName":
                        strReplacement = _selectedPatient.FirstName;
                        break;
                    case "MI":
                        if (_selectedPatient.MiddleName.Length > 0)
                        {
                            strReplacement = _selectedPatient.MiddleName[0].ToString();
                        }
                        else
                        {
                            strReplacement = string.Empty;
                        }
                        break;
                    case "Street":
                        strReplacement = _selectedPatient.Address.Street;
                        break;
                    case "Street2":
                        strReplacement = _selectedPatient.Address.Street2;
                        break;
                    case "City":
                        strReplacement = _selectedPatient.Address.City;
                        break;
                    case "State":
                        strReplacement = _selectedPatient.Address.State;
                        break;
                    case "Zip":
                        strReplacement = FormatZip(_selectedPatient.Address.Zip);
                        break;
                    case "HPhone":
                        strReplacement = _selectedPatient.HomePhone;
                        break;
                    case "WPhone":
                        strReplacement = _selectedPatient.WorkPhone;
                        break;
                    case "WExt":
                        strReplacement = _selectedPatient.WorkExt;
                        break;
                    case "SS":
                        strReplacement = _selectedPatient.SSN;
                        break;
                    case "Chart":
                        strReplacement = _selectedPatient.ChartNum;
                        break;
                    case "Gender":
                        strReplacement = _selectedPatient.Gender.StringValue();
                        break;
                    case "Status":
                        strReplacement = _selectedPatient.PatientStatusString;
                        break;

                    case "MedAlerts":
                    case "HealthHistory":
                        // Both token names give the same comma-separated list of active
                        // health-history entries.
                        strReplacement = GetMedicalAlerts();
                        break;
                    case "FamPos":
                        strReplacement = _selectedPatient.FamilyPositionString;
                        break;
                    case "Birthdate":
                        // DateTime.MinValue marks an unset date and prints as empty; set dates use
                        // the current culture's short format.
                        strReplacement = _selectedPatient.BirthDate != DateTime.MinValue ? 
                            _selectedPatient.BirthDate.ToShortDateString() : string.Empty;
                        break;
                    case "PrefName":
                        strReplacement = _selectedPatient.PreferredName;
                        break;
                    case "FirstVisit":
                        strReplacement = _selectedPatient.FirstVisit != DateTime.MinValue ?
                            _selectedPatient.FirstVisit.ToShortDateString() : string.Empty;
                        break;
                    case "LastVisit":
                        strReplacement = _selectedPatient.LastVisit != DateTime.MinValue ?
                           _selectedPatient.LastVisit.ToShortDateString() : string.Empty;
                        break;
                    case "LastRef":
                        // Joins the first and last name of the most recent referral, or gives
                        // empty text when there is none.
                        strReplacement = GetLastReferral();
                        break;
                    case "Salutation":
                        strReplacement = _selectedPatient.Salutation;
                        break;
                    case "Title":
                        strReplacement = _selectedPatient.Title;
                        break;
                    case "Other ID":
                        strReplacement = _selectedPatient.OtherID;
                        break;
                    case "Email Address":
                        strReplacement = _selectedPatient.Email_Address;
                        break;
                    case "DriversLicense":
                        strReplacement = _selectedPatient.DriversLicense;
                        break;
                    case "Fax":
                        strReplacement = _selectedPatient.Fax;
                        break;
                    case "Mobile":
                        strReplacement = _selectedPatient.MobilePhone;
                        break;
                    case "OtherPhone":
                        strReplacement = _selectedPatient.OtherPhone;
                        break;
                    case "Fee_Sched":
                        // Looks up the schedule name by id, preferring the patient's own schedule
                        // over the primary provider's.
                        strReplacement = GetFeeScheduleName();
                        break;

                    // APPOINTMENT DATA
                    // -------------------------
                    case "Appt_Date":
                        // Dates in year 9998 or later print as empty, and so does the empty
                        // starting record when no appointment has been loaded.
                        strReplacement = _appointmentRecord.ApptDate.Year < 9998
                            ? _appointmentRecord.ApptDate.ToShortDateString()
                            : string.Empty;
                        break;
                    case "Appt_Time":
                        strReplacement = _appointmentRecord.ApptDate.Year < 9998
                            ? _appointmentRecord.ApptDate.ToShortTimeString()
                            : string.Empty;
                        break;
                    case "Appt_DateTime":
                        strReplacement = _appointmentRecord.ApptDate.Year < 9998
                            ? _appointmentRecord.ApptDate.ToShortDateString() + @" at " +
                              _appointmentRecord.ApptDate.ToShortTimeString()
                            : string.Empty;
                        break;
                    case "Appt_Reason":
                        strReplacement = _appointmentRecord.AppointReason;
                        break;
                    case "Appt_Provider":
                        strReplacement = _appointmentRecord.ProviderId;
                        break;
                    case "LastMissedApptDate":
                        strReplacement = _selectedPatient.LastVisit != DateTime.MinValue ?
                            _selectedPatient.LastVisit.ToShortDateString() : string.Empty;
                        break;

                // NEW PAT INFO WIZARD
                //------------------------
                case "Appt_Name":
                    // The Appt_ tokens read only what SetAppointmentRecord loaded; before ApptId
                    // is set _newPatAddress is null, so these come out empty through the catch.
                    strReplacement = _appointmentRecord.PatientName;
                    break;
                case "Appt_Phone":
                    strReplacement = _newPatAddress.Phone;
                    break;
                case "Appt_Add1":
                    strReplacement = _newPatAddress.Street;
                    break;
                case "Appt_Street2":
                    strReplacement = _newPatAddress.Street2;
                    break;
                case "Appt_Add2":
                    // Builds "City, ST 12345-6789"; if any part throws, for example a null zip in
                    // FormatZip, the whole line comes out empty rather than partly filled.
                    strReplacement = _newPatAddress.City + ", " + _newPatAddress.State + " " + FormatZip(_newPatAddress.Zip);
                    break;

                // REFERRING PATIENT
                // -------------------------
                case "RefByPatient_Name":
                    // The same token name is passed on, and RunSilentMode decides whether the
                    // referral record or the patient's latest referring patient supplies the
                    // value.
                    strReplacement = ReferredByPatient("RefByPatient_Name");
                    break;
                case "RefByPatient_FName":
                    strReplacement = ReferredByPatient("RefByPatient_FName");
                    break;
                case "RefByPatient_MI":
                    strReplacement = ReferredByPatient("RefByPatient_MI");
                    break;
                case "RefByPatient_Title":
                    strReplacement = ReferredByPatient("RefByPatient_Title");
                    break;
                case "RefByPatient_Salutation":
                    strReplacement = ReferredByPatient("RefByPatient_Salutation");
                    break;
                case "RefByPatient_Add1":
                    strReplacement = ReferredByPatient("RefByPatient_Add1");
                    break;
                case "RefByPatient_Street2":
                    strReplacement = ReferredByPatient("RefByPatient_Street2");
                    break;
                case "RefByPatient_Add2":
                    strReplacement = ReferredByPatient("RefByPatient_Add2");
                    break;
                case "RefByPatient_Phone":
                    strReplacement = ReferredByPatient("RefByPatient_Phone");
                    break;
                case "RefByPatient_Email":
                    strReplacement = ReferredByPatient("RefByPatient_Email");
                    break;

                // REFERRING DR/OTHER
                // -------------------------
                case "RefByDrOther_Name":
                    // Follows the same pattern for the referring doctor or other party, through
                    // ReferredByDrOther.
                    strReplacement = ReferredByDrOther("RefByDrOther_Name");
                    break;
                case "RefByDrOther_FName":
                    strReplacement = ReferredByDrOther("RefByDrOther_FName");
                    break;
                case "RefByDrOther_MI":
                    strReplacement = ReferredByDrOther("RefByDrOther_MI");
                    break;
                case "RefByDrOther_Title":
                    strReplacement = ReferredByDrOther("RefByDrOther_Title");
                    break;
                case "RefByDrOther_Salutation":
                    strReplacement = ReferredByDrOther("RefByDrOther_Salutation");
                    break;
                case "RefByDrOther_Add1":
                    strReplacement = ReferredByDrOther("RefByDrOther_Add1");
                    break;
                case "RefByDrOther_Street2":
                    strReplacement = ReferredByDrOther("RefByDrOther_Street2");
                    break;
                case "RefByDrOther_Add2":
                    strReplacement = ReferredByDrOther("RefByDrOther_Add2");
                    break;
                case "RefByDrOther_Phone":
                    strReplacement = ReferredByDrOther("RefByDrOther_Phone");
                    break;
                case "RefByDrOther_Email":
                    strReplacement = ReferredByDrOther("RefByDrOther_Email");
                    break;

                // REFERRED TO 
                // -------------------------
                case "RefTo_Name":
                    // Referred-to tokens go through ReferredTo, which follows the same two sources
                    // as the other referral helpers.
                    strReplacement = ReferredTo("RefTo_Name");
                    break;
                case "RefTo_FName":
                    strReplacement = ReferredTo("RefTo_FName");
                    break;
                case "RefTo_MI":
                    strReplacement = ReferredTo("RefTo_MI");
                    break;
                case "RefTo_Title":
                    strReplacement = ReferredTo("RefTo_Title");
                    break;
                case "RefTo_Salutation":
                    strReplacement = ReferredTo("RefTo_Salutation");
                    break;
                case "RefTo_Add1":
                    strReplacement = ReferredTo("RefTo_Add1");
                    break;
                case "RefTo_Street2":
                    strReplacement = ReferredTo("RefTo_Street2");
                    break;
                case "RefTo_Add2":
                    strReplacement = ReferredTo("RefTo_Add2");
                    break;
                case "RefTo_Phone":
                    strReplacement = ReferredTo("RefTo_Phone");
                    break;
                case "RefTo_Email":
                    strReplacement = ReferredTo("RefTo_Email");
                    break;

                // EMPLOYER
                // -------------------------
                case "Emp_Name":
                    // A patient with no employer record throws on these reads and the tokens come
                    // out empty.
                    strReplacement = _selectedPatient.PatientEmployer.Name;
                    break;
                case "Emp_Add1":
                    strReplacement = _selectedPatient.PatientEmployer.Street;
                    break;
                case "Emp_Street2":
                    strReplacement = _selectedPatient.PatientEmployer.Street2;
                    break;
                case "Emp_Add2":
                    strReplacement = _selectedPatient.PatientEmployer.City + ", " + _selectedPatient.PatientEmployer.State + " " + FormatZip(_selectedPatient.PatientEmployer.Zip);
                    break;
                case "Emp_Phone":
                    strReplacement = _selectedPatient.PatientEmployer.Phone;
                    break;

                // PROVIDERS
                //--------------------------
                case "Prov_Name":
                    // The secondary-provider tokens below behave the same way; a patient with no
                    // secondary provider gets empty text.
                    strReplacement = _selectedPatient.PrimaryProvider.Name_FML;
                    break;
                case "Prov_Title":
                    strReplacement = _selectedPatient.PrimaryProvider.Title;
                    break;
                case "Prov_ID":
                    strReplacement = _selectedPatient.PrimaryProvider.ProviderId;
                    break;
                case "Prov2_Name":
                    strReplacement = _selectedPatient.SecondaryProvider.Name_FML;
                    break;
                case "Prov2_Title":
                    strReplacement = _selectedPatient.SecondaryProvider.Title;
                    break;

                // INSURANCE INFO
                // -------------------------
                case "PIns_Name":            // Insurance Company
                    // Primary and secondary dental and medical insurance follow one pattern, with
                    // the city line built like the other address lines and the zip passed through
                    // FormatZip.
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.CompanyName;
                    break;
                case "PIns_GroupName":
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.GroupName;
                    break;
                case "PIns_GroupNumber":
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.GroupNum;
                    break;
                case "PIns_Address":
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.CompanyStreet;
                    break;
                case "PIns_Address2":
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.CompanyStreet2;
                    break;
                case "PIns_CitySTZip":
                    // Concatenation happens before assignment, so one failing part blanks the
                    // whole city, state and zip line.
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.CompanyCity + ", " + _selectedPatient.PrimaryDentalInsurance.CompanyState + " " + FormatZip(_selectedPatient.PrimaryDentalInsurance.CompanyZip); 
                    break;
                case "PIns_Phone":            // Insurance Company Phone
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.PhoneNumber;
                    break;
                case "PIns_PhoneExt":         // Insurance Company Phone Ext
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.PhoneExt;
                    break;
                case "PIns_Contact":         // Insurance Company Contact
                    strReplacement = _selectedPatient.PrimaryDentalInsurance.Contact;
                    break;

                case "SIns_Name":            // Insurance Company
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.CompanyName;
                    break;
                case "SIns_GroupName":
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.GroupName;
                    break;
                case "SIns_GroupNumber":
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.GroupNum;
                    break;
                case "SIns_Address":
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.CompanyStreet;
                    break;
                case "SIns_Address2":
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.CompanyStreet2;
                    break;
                case "SIns_CitySTZip":
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.CompanyCity + ", " + _selectedPatient.SecondaryDentalInsurance.CompanyState + " " + FormatZip(_selectedPatient.SecondaryDentalInsurance.CompanyZip); 
                    break;
                case "SIns_Phone":            // Insurance Company Phone
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.PhoneNumber;
                    break;
                case "SIns_PhoneExt":         // Insurance Company Phone Ext
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.PhoneExt;
                    break;
                case "SIns_Contact":         // Insurance Company Contact
                    strReplacement = _selectedPatient.SecondaryDentalInsurance.Contact;
                    break;

                case "Med_PIns_Name":            // Insurance Company
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.CompanyName;
                    break;
                case "Med_PIns_GroupName":
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.GroupName;
                    break;
                case "Med_PIns_Address":
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.CompanyStreet;
                    break;
                case "Med_PIns_Address2":
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.CompanyStreet2;
                    break;
                case "Med_PIns_CitySTZip":
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.CompanyCity + ", " + _selectedPatient.PrimaryMedicalInsurance.CompanyState + " " + FormatZip(_selectedPatient.PrimaryMedicalInsurance.CompanyZip);
                    break;
                case "Med_PIns_Phone":            // Insurance Company Phone
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.PhoneNumber;
                    break;
                case "Med_PIns_PhoneExt":         // Insurance Company Phone Ext
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.PhoneExt;
                    break;
                case "Med_PIns_Contact":         // Insurance Company Contact
                    strReplacement = _selectedPatient.PrimaryMedicalInsurance.Contact;
                    break;

                case "Med_SIns_Name":            // Insurance Company
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.CompanyName;
                    break;
                case "Med_SIns_GroupName":
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.GroupName;
                    break;
                case "Med_SIns_Address":
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.CompanyStreet;
                    break;
                case "Med_SIns_Address2":
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.CompanyStreet2;
                    break;
                case "Med_SIns_CitySTZip":
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.CompanyCity + ", " + _selectedPatient.SecondaryMedicalInsurance.CompanyState + " " + FormatZip(_selectedPatient.SecondaryMedicalInsurance.CompanyZip);
                    break;
                case "Med_SIns_Phone":            // Insurance Company Phone
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.PhoneNumber;
                    break;
                case "Med_SIns_PhoneExt":         // Insurance Company Phone Ext
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.PhoneExt;
                    break;
                case "Med_SIns_Contact":         // Insurance Company Contact
                    strReplacement = _selectedPatient.SecondaryMedicalInsurance.Contact;
                    break;

                // PAYMENT PLAN DATA
                // -------------------------
                case "PMTP_Date":
                    // _pmtAgreeRecord is only set by the Patient setter; if no patient was
                    // assigned every PMTP_ token throws and comes out empty.
                    strReplacement = _pmtAgreeRecord.PADate != DateTime.MinValue ? 
                        _pmtAgreeRecord.PADate.ToShortDateString() : string.Empty;
                    break;
                case "PMTP_FinCharge":
                    // InvariantCulture keeps the number format independent of the machine's
                    // regional settings, so the decimal separator is always '.'.
                    strReplacement = _pmtAgreeRecord.FinanceCharge.ToString(CultureInfo.InvariantCulture);
                    break;
                case "PMTP_LateCharge":
                    strReplacement = _pmtAgreeRecord.LateCharge.ToString(CultureInfo.InvariantCulture);
                    break;
                case "PMTP_Interval":
                    strReplacement = _pmtAgreeRecord.Interval.ToString();
                    break;
                case "PMTP_Balance":
                    strReplacement = _pmtAgreeRecord.PABalance.ToString(CultureInfo.InvariantCulture);
                    break;
                case "PMTP_PaymentAmount":
                    strReplacement = _pmtAgreeRecord.PmtAmount.ToString(CultureInfo.InvariantCulture);
                    break;
                case "PMTP_BalanceRemaining":
                    strReplacement = _pmtAgreeRecord.PABalance.ToString(CultureInfo.InvariantCulture);
                    break;
                case "PMTP_RemPayments":
                    strReplacement = _pmtAgreeRecord.PmtCount.ToString(CultureInfo.InvariantCulture);
                    break;
                
                // AGING / BILLING DATA
                // -------------------------
                case "Billing_Type":
                    // The aging record also comes from the Patient setter and is null until then,
                    // so these tokens share the same empty fallback.
                    strReplacement = _agingRecord.BillingType.ToString();
                    break;
                case "Aging_0":
                    strReplacement = _agingRecord.Aging0to30.ToString(CultureInfo.InvariantCulture);
                    break;
                case "Aging_30":
                    strReplacement = _agingRecord.Aging31to60.ToString(CultureInfo.InvariantCulture);
                    break;
                case "Aging_60":
                    strReplacement = _agingRecord.Aging61to90.ToString(CultureInfo.InvariantCulture);
                    break;
                case "Aging_90":
                    strReplacement = _agingRecord.Aging91plus.ToString(CultureInfo.InvariantCulture);
                    break;
                case "LastPayDate":
                    strReplacement = _agingRecord.LastPayDate != DateTime.MinValue ?
                        _agingRecord.LastPayDate.ToShortDateString() : string.Empty;
                    break;
                case "LastPayAmt":
                    strReplacement = _agingRecord.LastPayAmount.ToString(CultureInfo.InvariantCulture);
                    break;
                case "LastStmtDate":
                    strReplacement = _agingRecord.LastBillingDate != DateTime.MinValue ?
                        _agingRecord.LastBillingDate.ToShortDateString() : string.Empty;
                    break;
                    // PRACTICE INFO
                    // -------------------------
                case "Practice_Name":
                    // The practice record is loaded once when the parser is built, so all labels
                    // from this instance show the same practice.
                    strReplacement = _practiceRecord.Title;
                    break;
                case "Practice_Address":
                    strReplacement = _practiceRecord.Street;
                    break;
                case "Practice_Address2":
                    strReplacement = _practiceRecord.Street2;
                    break;
                case "Practice_CitySTZip":
                    strReplacement = _practiceRecord.City + ", " + _practiceRecord.State + " " + FormatZip(_practiceRecord.Zip);
                    break;
                case "Practice_Phone":
                    strReplacement = _practiceRecord.Phone;
                    break;
                case "Practice_PhoneExt":
                    strReplacement = _practiceRecord.Ext;
                    break;

                    default:
                        // Unknown tokens are put back with their delimiters so they stay visible
                        // in the label; Parse resumes after the reinserted text, so they are not
                        // processed again.
                        strReplacement = "<<" + strToken + ">>";
                        break;
                }
            }
            catch 
            {
                // Any exception from a lookup yields empty text, which also lets Parse remove the
                // space or line the empty value would leave.
                strReplacement = string.Empty;
            }

            // Lots of error handling was added into token substitution, so a strReplacement variable would occure
            // and since that is the defined return string that was throwing a null errror for some tokens...

            if (strReplacement == null)
                {
                // Turning null into empty matters because HandleWhiteSpaceOnEmptyReplacement
                // compares against string.Empty, so a missing value still gets its surrounding
                // whitespace cleaned up.
                strReplacement = string.Empty;
                }
        }

        /// <summary>
        /// Loads the patient's health-history links and joins the descriptions of those whose
        /// Status is true with ", "; for three entries with statuses true, false, true the result
        /// is "A, C", and none gives an empty string.
        /// </summary>
        private string GetMedicalAlerts()
        {
            StringBuilder sb = new StringBuilder();

            // Loaded on every call, so each of the two tokens sharing this method triggers its own
            // query.
            EntityCollection<HealthHistLinkRecord> log =
                EntityCollection<HealthHistLinkRecord>.LoadByFilter("LoadByPat", _selectedPatient.PatientId);

            foreach (HealthHistLinkRecord record in log)
            {
                if (record.Status)
                {
                    // A separator is added only once text exists, so the list neither starts nor
                    // ends with a comma.
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(record.Description);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the fee schedule name for the patient's own schedule id, or for the primary
        /// provider's when the patient's is 0; both 0 gives empty text.
        /// </summary>
        private string GetFeeScheduleName()
        {
            string feeSchedName = string.Empty;

            // patient store fee schedule ID, provider store's fee schedule name, so needed to look up name via ID
            var fScheds = EntityCollection<FeeScheduleNamesRecord>.LoadAll();

            // Maps every schedule id to its name; the ids are cast to int both here and at the
            // lookups so the keys match.
            var dictFScheds = new Dictionary<int, string>();
            foreach (var item in fScheds)
            {
                // A repeated id makes Add throw, and OnToken's catch then makes the token empty.
                dictFScheds.Add((int)item.FeeScheduleId, item.Name);
            }

            // An id with no matching schedule makes the indexer throw, which likewise ends as
            // empty text in OnToken.
            if (_selectedPatient.FeeSchedule != 0)
                {
                feeSchedName = dictFScheds[(int)_selectedPatient.FeeSchedule];
                }
            else if (_selectedPatient.PrimaryProvider.FeeScheduleId != 0)
                {
                // Reached only when the patient has no schedule of their own; the provider's id is
                // used as the fallback.
                feeSchedName = dictFScheds[(int)_selectedPatient.PrimaryProvider.FeeScheduleId];
                }

            return feeSchedName;
        }

        /// <summary>
        /// Returns the most recent referral's first and last name with one space between them.
        /// </summary>
        private string GetLastReferral()
        {
            string lastRef = string.Empty;

            // A patient with no recent referral gives an empty string instead of throwing.
            if (_selectedPatient.ByReferralMostRecent != null)
            {
                lastRef = _selectedPatient.ByReferralMostRecent.FirstName + " " + _selectedPatient.ByReferralMostRecent.LastName;
            }

            return lastRef;
        }

        /// <summary>
        /// Inserts a dash into a nine-character zip, "123456789" becoming "12345-6789"; any other
        /// length, including an already dashed ten-character value, is returned unchanged.
        /// </summary>
        private string FormatZip(string zip)
        {
            var zipOut = zip;

            // A null zip throws on Length, and the calling token then comes out empty through
            // OnToken's catch.
            if (zip.Length == 9)
            {
                zipOut = zip.Insert(5, @"-");
            }

            return zipOut;
        }

        #region Referral Stuff

        /// <summary>
        /// Returns one field of the referring patient for the given token name, or empty text for a
        /// name not listed.
        /// </summary>
        private string ReferredByPatient(string strToken)
        {
            string strReplacement = string.Empty;

            // In silent mode the referrer is loaded from RefActsRecord on every call, so each
            // RefByPatient_ token in a label repeats these loads.
            if (RunSilentMode)
                {
                // RefActsRecord.ReferralId selects the referral record; its AddressId is then used
                // to build the Patient below.
                var referrer = new ReferralRecord(RefActsRecord.ReferralId);
                var addressId = referrer.AddressId;
                // The Patient is constructed from the referral's AddressId value, and all the
                // fields below are read from it.
                var pat = new Patient(addressId);

                switch (strToken)
                    {
                    case "RefByPatient_Name":
                        strReplacement = pat.LastName;
                        break;

                    case "RefByPatient_FName":
                        strReplacement = pat.FirstName;
                        break;

                    case "RefByPatient_MI":
                        strReplacement = pat.MiddleName;
                        break;

                    case "RefByPatient_Title":
                        strReplacement = pat.Title;
                        break;

                    case "RefByPatient_Salutation":
                        strReplacement = pat.Salutation;
                        break;

                    case "RefByPatient_Add1":
                        strReplacement = pat.Address.Street;
                        break;

                    case "RefByPatient_Street2":
                        strReplacement = pat.Address.Street2;
                        break;

                    case "RefByPatient_Add2":
                        strReplacement = pat.Address.City + @", " + pat.Address.State + @" " + FormatZip(pat.Address.Zip);
                        break;

                    case "RefByPatient_Phone":
                        strReplacement = pat.Address.Phone;
                        break;

                    case "RefByPatient_Email":
                        strReplacement = pat.Email_Address;
                        break;
                    }
                }
            else
                {
                // Otherwise the patient's most recent referring patient is used; if there is none,
                // the read throws and OnToken makes the token empty.
                switch (strToken)
                    {
                    case "RefByPatient_Name":
                    // Name here is the last name; FName gives the first name.
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.LastName;
                        break;

                    case "RefByPatient_FName":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.FirstName;
                        break;

                    case "RefByPatient_MI":
                    // This branch gives the stored middle initial, while silent mode gives the
                    // whole middle name.
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.MiddleInitial;
                        break;

                    case "RefByPatient_Title":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Title;
                        break;

                    case "RefByPatient_Salutation":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Salutation;
                        break;

                    case "RefByPatient_Add1":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Address.Street;
                        break;

                    case "RefByPatient_Street2":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Address.Street2;
                        break;

                    case "RefByPatient_Add2":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Address.City + @", " + _selectedPatient.ByReferralPatientMostRecent.Address.State + @" " + FormatZip(_selectedPatient.ByReferralPatientMostRecent.Address.Zip);
                        break;

                    case "RefByPatient_Phone":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Address.Phone;
                        break;

                    case "RefByPatient_Email":
                    strReplacement = _selectedPatient.ByReferralPatientMostRecent.Email_Address;
                        break;
                    }
                }

            return strReplacement;
        }

        /// <summary>
        /// Returns one field of the referring doctor or other party for the given token name; names
        /// not listed give empty text.
        /// </summary>
        private string ReferredByDrOther(string strToken)
        {
            string strReplacement = string.Empty;

            if (RunSilentMode)
                {
                // Loaded by the same RefActsRecord.ReferralId on each call, one load per token in
                // the label.
                var refMd = new ReferredByOtherEntity(RefActsRecord.ReferralId);

                switch (strToken)
                    {
                    case "RefByDrOther_Name":
                        strReplacement = refMd.LastName;
                        break;

                    case "RefByDrOther_FName":
                        strReplacement = refMd.FirstName;
                        break;

                    case "RefByDrOther_MI":
                        // A non-empty initial gets a trailing space, so "<<RefByDrOther_FName>>
                        // <<RefByDrOther_MI>><<RefByDrOther_Name>>" reads "Jane Q Doe" with or
                        // without an initial, and no double space appears when it is empty.
                        strReplacement = refMd.MiddleInitial.Length > 0 ? refMd.MiddleInitial + @" " : string.Empty;
                        break;

                    case "RefByDrOther_Title":
                        strReplacement = refMd.Title;
                        break;

                    case "RefByDrOther_Salutation":
                        strReplacement = refMd.Salutation;
                        break;

                    case "RefByDrOther_Add1":
                        strReplacement = refMd.Address.Street;
                        break;

                    case "RefByDrOther_Street2":
                        strReplacement = refMd.Address.Street2;
                        break;

                    case "RefByDrOther_Add2":
                        strReplacement = refMd.Address.City + @", " + refMd.Address.State + @" " + FormatZip(refMd.Address.Zip);
                        break;

                    case "RefByDrOther_Phone":
                        strReplacement = refMd.Address.Phone;
                        break;

                    case "RefByDrOther_Email":
                        strReplacement = refMd.Email_Address;
                        break;
                    }
                }
            else
                {
                // Without silent mode the patient's most recent doctor or other referral supplies
                // the fields.
                switch (strToken)
                    {
                    case "RefByDrOther_Name":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.LastName;
                        break;

                    case "RefByDrOther_FName":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.FirstName;
                        break;

                    case "RefByDrOther_MI":
                    // The same trailing-space rule as in silent mode keeps both sources laid out
                    // alike.
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.MiddleInitial.Length > 0 ? _selectedPatient.ByReferralDrOtherMostRecent.MiddleInitial + @" " : string.Empty;
                        break;

                    case "RefByDrOther_Title":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Title;
                        break;

                    case "RefByDrOther_Salutation":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Salutation;
                        break;

                    case "RefByDrOther_Add1":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Address.Street;
                        break;

                    case "RefByDrOther_Street2":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Address.Street2;
                        break;

                    case "RefByDrOther_Add2":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Address.City + @", " + _selectedPatient.ByReferralDrOtherMostRecent.Address.State + @" " + FormatZip(_selectedPatient.ByReferralDrOtherMostRecent.Address.Zip);
                        break;

                    case "RefByDrOther_Phone":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Address.Phone;
                        break;

                    case "RefByDrOther_Email":
                    strReplacement = _selectedPatient.ByReferralDrOtherMostRecent.Email_Address;
                        break;
                    }
                }

            return strReplacement;
        }

        /// <summary>
        /// Returns one field of the party the patient was referred to for the given token name;
        /// names not listed give empty text.
        /// </summary>
        private string ReferredTo(string strToken)
        {
            string strReplacement = string.Empty;

            if (RunSilentMode)
            {
                // Loaded by RefActsRecord.ReferralId on each call, as in the other referral
                // helpers.
                var refMd = new ReferredToEntity(RefActsRecord.ReferralId);

                switch (strToken)
                    {
                    case "RefTo_Name":
                        strReplacement = refMd.LastName;
                        break;

                    case "RefTo_FName":
                        strReplacement = refMd.FirstName;
                        break;

                    case "RefTo_MI":
                        strReplacement = refMd.MiddleInitial;
                        break;

                    case "RefTo_Title":
                        strReplacement = refMd.Title;
                        break;

                    case "RefTo_Salutation":
                        strReplacement = refMd.Salutation;
                        break;

                    case "RefTo_Add1":
                        strReplacement = refMd.Address.Street;
                        break;

                    case "RefTo_Street2":
                        strReplacement = refMd.Address.Street2;
                        break;

                    case "RefTo_Add2":
                        strReplacement = refMd.Address.City + @", " + refMd.Address.State + @" " + FormatZip(refMd.Address.Zip);
                        break;

                    case "RefTo_Phone":
                        strReplacement = refMd.Address.Phone;
                        break;

                    case "RefTo_Email":
                        strReplacement = refMd.Email_Address;
                        break;
                    }
                }
            else
            {
                // Without silent mode the patient's most recent outgoing referral supplies the
                // fields; if there is none the read throws and OnToken makes the token empty.
                switch (strToken)
                    {
                    case "RefTo_Name":
                        strReplacement = _selectedPatient.ToReferralMostRecent.LastName;
                        break;

                    case "RefTo_FName":
                        strReplacement = _selectedPatient.ToReferralMostRecent.FirstName;
                        break;

                    case "RefTo_MI":
                        strReplacement = _selectedPatient.ToReferralMostRecent.MiddleInitial;
                        break;

                    case "RefTo_Title":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Title;
                        break;

                    case "RefTo_Salutation":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Salutation;
                        break;

                    case "RefTo_Add1":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Address.Street;
                        break;

                    case "RefTo_Street2":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Address.Street2;
                        break;

                    case "RefTo_Add2":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Address.City + @", " + _selectedPatient.ToReferralMostRecent.Address.State + @" " + FormatZip(_selectedPatient.ToReferralMostRecent.Address.Zip);
                        break;

                    case "RefTo_Phone":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Address.Phone;
                        break;

                    case "RefTo_Email":
                        strReplacement = _selectedPatient.ToReferralMostRecent.Email_Address;
                        break;
                    }
                }

            return strReplacement;
        }

        #endregion


    }
}
