/*
 * A modal editor for one questionnaire question: the user picks a response type from a list,
 * enters the question text and any default for that type, and OK writes the values back and saves.
 * On load, SetupQuestion copies the passed question into the controls, and DisplayQuestionExample
 * lays out the controls for its type; each list click, or Space or Return in the list, repeats
 * that layout step. The list index plus 3 serves as the response-type number throughout, so the
 * list order, the switch cases and the enum values must stay aligned. On OK, PopulateQuestion
 * converts the question to the chosen type, copies the controls into it and reports whether stored
 * content changed; if it did, the identifiers are zeroed before Save. Input handlers keep values
 * in range: the amount box allows at most two decimals, the question text is truncated to its
 * maximum length, and the Yes and No buttons can both be cleared.
 */
using Rallato.Shared.Nondb;
using Infragistics.Win;
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Rallato.Controls.Core.Text;

namespace Rallato.Questionnaire {
	public class QuestionSetupDialog : System.Windows.Forms.Form {
		#region Member Variables
		/// <summary>
		/// Stays true until QuestionText_AfterEnterEditMode first runs, so only the first entry
		/// into edit mode clears the selection.
		/// </summary>
		private bool _OnStartup = true;
		#endregion

		/// <summary>
		/// Static, so every open instance of this dialog shares it. QuestionText_TextChanged sets
		/// it when it truncates the text, then clears it on the following TextChanged pass after
		/// warning the user.
		/// </summary>
		private static bool textLimitExceeded;

		#region Designer Parts
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton OkButton;
		private Infragistics.Win.Misc.UltraButton CancelButton;
		private System.Windows.Forms.ListBox ResponseTypeListBox;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private UltraTextEditor ultraTextEditor3;
		private RadioButton radioButton2;
		private UltraNumericEditor ultraNumericEditor1;
		private CheckBox checkBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private CheckBox checkBox2;
		private RadioButton radioButton1;
		private UltraTextEditor ultraTextEditor4;
		private UltraDateTimeEditor ultraDateTimeEditor1;
		private RichTextEditor QuestionText;
		private System.Windows.Forms.TextBox ResponseText;
        private System.Windows.Forms.ImageList imageList1;
        private Button SpellChecker2; //Must not localize this line.
        private System.Windows.Forms.CheckBox requiredCKB;
        private CheckBox piNoteCHK;
        #endregion

        #region Construction

        /// <summary>
        /// The question being edited. PopulateQuestion reassigns it to the result of
        /// ConvertQuestion, so after OK callers should read this property rather than rely on the
        /// reference they passed in.
        /// </summary>
        public Questions.Question Question { get; set; }

		/// <summary>
		/// The question is stored before InitializeComponent. The Load handler reads Question.Type,
		/// so the question must not be null by the time the form is shown.
		/// </summary>
		public QuestionSetupDialog(Rallato.Questionnaire.Questions.Question question) {
            Question = question;

			InitializeComponent();
		}
		#endregion

		#region Internal Member Functions

		/// <summary>
		/// Fills the type list. Each entry's index plus 3 is the response-type number used by
		/// PopulateQuestion, OkButton_Click and DisplayQuestionExample, so the entries must keep
		/// this order: index 0 is type 3 (Body Text) and index 13 is type 16 (Signature &amp;
		/// Date). The tab characters line up the description column.
		/// </summary>
		private void PopulateResponseTypeListBox()
		{
			ResponseTypeListBox.Items.Add( "Body Text  \t\tAverage-size text, no response indicated" );
			ResponseTypeListBox.Items.Add( "Header Text\t\tLargest-size text, no response indicated" );
			ResponseTypeListBox.Items.Add( "Sub Header Text\t\tLarge-size text, no response indicated" );
			ResponseTypeListBox.Items.Add( "Condensed Text\t\tSmallest-size text, no response indicated" );
			ResponseTypeListBox.Items.Add( "Note Response\t\tProvides space to one or more lines" );
			ResponseTypeListBox.Items.Add( "Short Text Response\tProvides space for up to 15 characters" );
			ResponseTypeListBox.Items.Add( "Date Response\t\tProvides for a date to be selected or entered" );
			ResponseTypeListBox.Items.Add( "Yes or No Response\tProvides for \"Yes\" or \"No\" to be selected" );
			ResponseTypeListBox.Items.Add( "Number Response\t\tProvides for a number response" );
			ResponseTypeListBox.Items.Add( "Amount Response\t\tProvides for a number with 2 decimal places" );
			ResponseTypeListBox.Items.Add( "One Choice From List\tA list is setup for one item to be selected" );
			ResponseTypeListBox.Items.Add( "Checkbox List\t\tA checkbox list is setup for multiple selection" );
			ResponseTypeListBox.Items.Add( "Confirmation\t\tProvides for a paragraph of text to have a checkbox" );
			ResponseTypeListBox.Items.Add( "Signature & Date\t\tProvides a line for a signature with a date response" );

			// Selecting the first entry gives the list a valid index; Load then moves the
			// selection to the question's own type through DisplayQuestionExample.
			ResponseTypeListBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Copies the stored question into the controls for its type. Question is cast according to
		/// its Type, so the object must be the matching subclass. Types without a case (the four
		/// text styles, Confirmation, Signature &amp; Date) only receive the question text and the
		/// required flag.
		/// </summary>
		private void SetupQuestion() //From Question.
		{
			QuestionText.Text = Question.QuestionText;
            requiredCKB.Checked = Question.IsRequired;
            // Cleared first so that only a Note question, handled below, can leave it checked.
            piNoteCHK.Checked = false;

			switch(Question.Type)
			{
				case Rallato.Common.Questionaire.EQResponseType.NoteText:
					Rallato.Questionnaire.Questions.QuestionNote questionNote = ( Rallato.Questionnaire.Questions.QuestionNote )Question;
					if( questionNote.DefaultResponse != null )
					{
						ResponseText.Text = questionNote.DefaultResponse;
					}
					// The stored line count is clamped to the spinner's range (1 to 20 in the
					// designer) before Value is assigned, because NumericUpDown.Value throws when
					// set outside Minimum and Maximum. The clamped value is also written back to
					// the question. Example: a stored 0 becomes 1, and a stored 35 becomes 20.
					if( questionNote.NumberOfLines < numericUpDown1.Minimum )
					{
						questionNote.NumberOfLines = ( int )numericUpDown1.Minimum;
					}
					if( questionNote.NumberOfLines > numericUpDown1.Maximum )
					{
						questionNote.NumberOfLines = ( int )numericUpDown1.Maximum;
					}
					numericUpDown1.Value = questionNote.NumberOfLines;
                    piNoteCHK.Checked = questionNote.isUsedToUpdatePatientInfo;
					break;
				case Rallato.Common.Questionaire.EQResponseType.ShortText:	//Short Text Response
					Rallato.Questionnaire.Questions.QuestionSimple questionSimple = ( Rallato.Questionnaire.Questions.QuestionSimple )Question;
					if( questionSimple.DefaultResponse != null )
					{
						ultraTextEditor3.Text = questionSimple.DefaultResponse;
					}
					else
					{
						ultraTextEditor3.Text = "";
					}
					break;
				case Rallato.Common.Questionaire.EQResponseType.DateText:	//Date Response
					Rallato.Questionnaire.Questions.QuestionDate questionDate = ( Rallato.Questionnaire.Questions.QuestionDate )Question;
					// When today is the default, the editor shows the current time rather than any
					// stored date. Otherwise DateTime.MinValue means there is no default and
					// leaves the editor empty.
					checkBox2.Checked = questionDate.UseTodaysDate;
					if( checkBox2.Checked )
					{
						ultraDateTimeEditor1.Value = System.DateTime.Now;
					}
					else
					{
						if( questionDate.DefaultDate != DateTime.MinValue )
						{
							ultraDateTimeEditor1.Value = questionDate.DefaultDate;
						}
						else
						{
							ultraDateTimeEditor1.Value = null;
						}
					}
					break;
				case Rallato.Common.Questionaire.EQResponseType.YesNo:	//Yes or No Response
					Rallato.Questionnaire.Questions.QuestionYesNo questionYesNo = ( Rallato.Questionnaire.Questions.QuestionYesNo )Question;
					// DefaultResponse is a code: 0 checks No (radioButton2), 1 checks Yes
					// (radioButton1), and any other value, such as the 2 written by
					// PopulateQuestion, clears both.
					if( questionYesNo.DefaultResponse == 0 )
					{
						radioButton1.Checked = false;
						radioButton2.Checked = true;
					}
					else if( questionYesNo.DefaultResponse == 1 )
					{
						radioButton1.Checked = true;
						radioButton2.Checked = false;
					}
					else
					{
						radioButton1.Checked = false;
						radioButton2.Checked = false;
					}
					break;
				case Rallato.Common.Questionaire.EQResponseType.Number:	//Number Response
					Rallato.Questionnaire.Questions.QuestionNumber questionNumber = ( Rallato.Questionnaire.Questions.QuestionNumber )Question;
					// If setting the editor value fails, the editor is left blank instead of
					// stopping the dialog.
					if( questionNumber.DefaultResponse != null )
					{
						try
						{
							ultraNumericEditor1.Value = questionNumber.DefaultResponse ?? 0;
						}
						catch
						{
							ultraNumericEditor1.Value = null;
						}
					}
					else
					{
						ultraNumericEditor1.Value = null;
					}
					break;
				case Rallato.Common.Questionaire.EQResponseType.Amount:	//Amount Response
					Rallato.Questionnaire.Questions.QuestionAmount questionAmount = ( Rallato.Questionnaire.Questions.QuestionAmount )Question;
					if( questionAmount.DefaultResponse != null )
					{
						// Shown with two decimals in the current culture; for example, 1234.5
						// becomes "1,234.50" under en-US. Setting Text raises
						// ultraTextEditor4_ValueChanged, which sees two decimal places and formats
						// the text the same way.
						ultraTextEditor4.Text = (questionAmount.DefaultResponse ?? 0).ToString( "N2" );
					}
					else
					{
						ultraTextEditor4.Text = "";
					}
					break;
				case Rallato.Common.Questionaire.EQResponseType.OneChoiceList:	//One Choice From List
				case Rallato.Common.Questionaire.EQResponseType.CheckboxList:	//Checkbox List
					// Both list types share one subclass. Choices are joined one per line, each
					// followed by CRLF, which is the same text form that SetChoices and
					// ChoicesAreEqual later receive from ResponseText.
					Rallato.Questionnaire.Questions.QuestionChoice questionChoice = ( Rallato.Questionnaire.Questions.QuestionChoice )Question;
					string responses = string.Empty;
					foreach( Rallato.Questionnaire.Questions.ListItem choice in questionChoice.Choices )
					{
						responses = responses + choice.Name + "\r\n";
					}
					ResponseText.Text = responses;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Writes the controls into Question and returns true when the edit changed content.
		/// OkButton_Click treats that as a reason to save a new copy. The flag is built in steps:
		/// first a change of the required flag, then comparisons for each type of text and
		/// defaults, each made before the new value is assigned.
		/// </summary>
		public bool PopulateQuestion() //To Question.
		{
			bool isQuestionContentModified = false;

			// The list index plus 3 gives the response-type number; for example, index 4 (Note
			// Response) gives 7.
			int typeVal = ResponseTypeListBox.SelectedIndex + 3;
			// Every call stamps the version date with the server's time, whether or not anything
			// changed.
			Question.VersionDate = Rallato.Persist.Core.Connection.GetTheServerTime();
			// Reset here. Of the cases below, only Note assigns a patient-information value,
			// through its own isUsedToUpdatePatientInfo member.
			Question.IsUsedToUpdatePatientInfo = false;

			// A change of the required flag counts as a modification even when UniqueID is 0.
			if (Question.IsRequired != requiredCKB.Checked) {
			    isQuestionContentModified = true;
			}

			Question.IsRequired = requiredCKB.Checked;

			// ConvertQuestion receives the chosen type and the current question, and its result
			// replaces Question. Each cast in the switch below relies on it returning the subclass
			// for typeVal.
			Question = Questions.Question.ConvertQuestion((Rallato.Common.Questionaire.EQResponseType)((byte)typeVal), Question);

			switch(typeVal)
			{
				case 3:	//Body Text
				case 4:	//Header Text
				case 5:	//Sub-Header Text
				case 6:	//Condensed Text
                case 16://Date & Signature
					Rallato.Questionnaire.Questions.QuestionNoResponse questionNoResponse = ( Rallato.Questionnaire.Questions.QuestionNoResponse )Question;
					// A nonzero UniqueID marks a question loaded from storage; only then does a
					// change of text set the flag.
					if( questionNoResponse.UniqueID != 0 && !QuestionText.Text.Equals(questionNoResponse.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionNoResponse.QuestionText = QuestionText.Text;
					questionNoResponse.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					// The text-only and signature types never carry a required flag, whatever the
					// check box shows.
					questionNoResponse.IsRequired = false;
					break;
				case 7:	//Note
					Rallato.Questionnaire.Questions.QuestionNote questionNote = ( Rallato.Questionnaire.Questions.QuestionNote )Question;
					// For a stored Note, a difference in text, default response, line count,
					// required flag or patient-information flag counts as a change. The
					// comparisons run before the assignments below, which overwrite the old
					// values.
					if( questionNote.UniqueID != 0 &&
						( !QuestionText.Text.Equals(questionNote.QuestionText) ||
						  !ResponseText.Text.Equals(questionNote.DefaultResponse) ||
						  questionNote.NumberOfLines != (int)numericUpDown1.Value ||
						  questionNote.IsRequired != requiredCKB.Checked ||
                          questionNote.isUsedToUpdatePatientInfo != piNoteCHK.Checked ) ) 
				    { //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionNote.QuestionText = QuestionText.Text;
					questionNote.NumberOfLines = (int)numericUpDown1.Value;
					questionNote.DefaultResponse = ResponseText.Text;
					questionNote.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					questionNote.IsRequired = requiredCKB.Checked;
                    questionNote.isUsedToUpdatePatientInfo = piNoteCHK.Checked;
					break;
				case 8:	//Short Text
					Rallato.Questionnaire.Questions.QuestionSimple questionSimple = ( Rallato.Questionnaire.Questions.QuestionSimple )Question;
					// Compares the question text and the default response. Equals on the editor
					// text returns false when the stored default is null, so a stored null with an
					// empty editor also sets the flag.
					if( questionSimple.UniqueID != 0 &&
						( !QuestionText.Text.Equals(questionSimple.QuestionText) ||
						  !ultraTextEditor3.Text.Equals(questionSimple.DefaultResponse) ) )
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionSimple.QuestionText = QuestionText.Text;
					questionSimple.DefaultResponse = ultraTextEditor3.Text;
					questionSimple.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					break;
				case 9:	//Date
					Rallato.Questionnaire.Questions.QuestionDate questionDate = ( Rallato.Questionnaire.Questions.QuestionDate )Question;
					if( questionDate.UniqueID != 0 && !QuestionText.Text.Equals(questionDate.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionDate.QuestionText = QuestionText.Text;
					questionDate.UseTodaysDate = checkBox2.Checked;
					// The stored date is compared only when today is not the default. An empty
					// editor stores DateTime.MinValue, which SetupQuestion reads as no default.
					// Unlike the text check, these date comparisons set the flag even when
					// UniqueID is 0.
					if( questionDate.UseTodaysDate == false )
					{
						if( ultraDateTimeEditor1.Value == null )
						{
							if( questionDate.DefaultDate != DateTime.MinValue )
							{
								isQuestionContentModified = true;
							}
							questionDate.DefaultDate = DateTime.MinValue;
						}
						else
						{
							if( questionDate.DefaultDate != (DateTime)ultraDateTimeEditor1.Value )
							{
								isQuestionContentModified = true;
							}
							questionDate.DefaultDate = (DateTime)ultraDateTimeEditor1.Value;
						}
					}
					questionDate.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					break;
				case 10:	//Yes or No
					Rallato.Questionnaire.Questions.QuestionYesNo questionYesNo = ( Rallato.Questionnaire.Questions.QuestionYesNo )Question;
					if( questionYesNo.UniqueID != 0 && !QuestionText.Text.Equals(questionYesNo.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionYesNo.QuestionText = QuestionText.Text;
					questionYesNo.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					// Maps the buttons back to the codes that SetupQuestion reads: Yes stores 1,
					// No stores 0, and neither stores 2. Each comparison sets the flag whenever
					// the stored code differs, whatever the UniqueID.
					if( radioButton1.Checked )
					{
						if( questionYesNo.DefaultResponse != 1 )
						{
							isQuestionContentModified = true;
						}
						questionYesNo.DefaultResponse = 1;
					}
					else if( radioButton2.Checked )
					{
						if( questionYesNo.DefaultResponse != 0 )
						{
							isQuestionContentModified = true;
						}
						questionYesNo.DefaultResponse = 0;
					}
					else
					{
						if( questionYesNo.DefaultResponse != 2 )
						{
							isQuestionContentModified = true;
						}
						questionYesNo.DefaultResponse = 2;
					}
					break;
				case 11:	//Number
					Rallato.Questionnaire.Questions.QuestionNumber questionNumber = ( Rallato.Questionnaire.Questions.QuestionNumber )Question;
					if( questionNumber.UniqueID != 0 && !QuestionText.Text.Equals(questionNumber.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionNumber.QuestionText = QuestionText.Text;
					questionNumber.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					// The editor is nullable, so an empty value can arrive as null or as DBNull;
					// either one stores no default. Otherwise the value is read as an int and
					// compared with the stored default.
					if( ultraNumericEditor1.Value == null || ultraNumericEditor1.Value == System.DBNull.Value )
					{
						if( questionNumber.DefaultResponse != null )
						{
							isQuestionContentModified = true;
						}
						questionNumber.DefaultResponse = null;
					}
					else
					{
						int tempValue = (int)ultraNumericEditor1.Value;
						if( tempValue != questionNumber.DefaultResponse )
						{
							isQuestionContentModified = true;
						}
						questionNumber.DefaultResponse = tempValue;
					}
					break;
				case 12:	//Amount
					Rallato.Questionnaire.Questions.QuestionAmount questionAmount = ( Rallato.Questionnaire.Questions.QuestionAmount )Question;
					if( questionAmount.UniqueID != 0 && !QuestionText.Text.Equals(questionAmount.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionAmount.QuestionText = QuestionText.Text;
					questionAmount.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					// An empty amount clears the default. Text that fails to parse is stored as 0.
					// The flag is set when the old default was null or differs; for example, a
					// stored 5.00 with the text "5.5" sets it.
					if( ultraTextEditor4.Text == "" )
					{
						if( questionAmount.DefaultResponse != null )
						{
							isQuestionContentModified = true;
						}
						questionAmount.DefaultResponse = null;
					}
					else
					{
						decimal tempValue;
						try
						{
							tempValue = decimal.Parse( ultraTextEditor4.Text, System.Globalization.NumberStyles.Number );
						}
						catch
						{
							tempValue = 0;
						}
						if( questionAmount.DefaultResponse == null || questionAmount.DefaultResponse.Value != tempValue )
						{
							isQuestionContentModified = true;
						}
						questionAmount.DefaultResponse = tempValue;
					}
					break;
				case 13:	//One Choice From List
				case 14:	//Checkbox List
					Rallato.Questionnaire.Questions.QuestionChoice questionChoice = ( Rallato.Questionnaire.Questions.QuestionChoice )Question;
					// Comparing the choices is left to ChoicesAreEqual, which receives the raw
					// multiline text; SetChoices then rebuilds the list from that same text.
					if( questionChoice.UniqueID != 0 &&
						( !QuestionText.Text.Equals(questionChoice.QuestionText) ||
						  !questionChoice.ChoicesAreEqual( ResponseText.Text ) ) )
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionChoice.QuestionText = QuestionText.Text;
					questionChoice.SetChoices( ResponseText.Text );
					questionChoice.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					break;
				case 15:	//Confirmation
					Rallato.Questionnaire.Questions.QuestionConfirm questionConfirm = ( Rallato.Questionnaire.Questions.QuestionConfirm )Question;
					if( questionConfirm.UniqueID != 0 && !QuestionText.Text.Equals(questionConfirm.QuestionText))
					{ //The question already existed.  Force a clone and not a save.
						isQuestionContentModified = true;
					}
					questionConfirm.QuestionText = QuestionText.Text;
					questionConfirm.Type = ( Rallato.Common.Questionaire.EQResponseType )((byte)typeVal);
					break;
			}
			// True makes OkButton_Click zero the identifiers before saving.
			return isQuestionContentModified;
		}
		#endregion

		#region Events
		#region Click Events - Buttons
		/// <summary>
		/// Dialog was canceled.  Question is aborted and not saved or printed.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void CancelButton_Click( object sender, EventArgs e ) {
			// Setting DialogResult before Close lets the caller of ShowDialog see Cancel;
			// PopulateQuestion is not called, so the controls are not copied into Question.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void OkButton_Click( object sender, EventArgs e )
		{
			// These checks run before PopulateQuestion, so a refused OK leaves Question unchanged.
			int typeVal = ResponseTypeListBox.SelectedIndex + 3;
			if( QuestionText.Text == "" )
			{
				// The prompt defaults to No, so pressing Enter returns to the question editor
				// rather than saving a question with no text.
				if( MessageBox.Show( "There is no Question Text entered for the question.\n\nContinue?", "Questionnaire Setup", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2 ) == System.Windows.Forms.DialogResult.No )
				{
					QuestionText.Focus();
					return;
				}
			}
			if( ResponseText.Text == "" )
			{
				// Only the two list types need ResponseText: type 13 is One Choice From List and
				// type 14 is Checkbox List.
				if( typeVal == 14 || typeVal == 13 )
				{
					MessageBox.Show( "A Response List must be entered for the question.", "Questionnaire Setup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
					ResponseText.Focus();
					return;
				}
			}

			// UniqueID, ID and Version are all reset together, so Save receives the changed
			// question with no identity from the stored record.
			if( PopulateQuestion() ) //Changes occurred.  Force a clone and not a save.
			{
				Question.UniqueID = 0;
			    Question.ID = 0;
			    Question.Version = 0;
			}
			// Save runs on every OK, whether or not anything changed, and only then does the
			// dialog close with OK.
			Question.Save();

			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}
		#endregion

		#region Click Events - ListBox
		/// <summary>
		/// Response Type Selected was Clicked.  Example is shown.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void ResponseTypeListBox_Click( object sender, EventArgs e )
		{
			// Rebuilds the layout for the clicked entry; the list index plus 3 is the type number
			// that DisplayQuestionExample expects.
			DisplayQuestionExample( ResponseTypeListBox.SelectedIndex + 3 );
		}

		/// <summary>
		/// Response Type Selected was keyed.  Example is shown.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void ResponseTypeListBox_KeyDown( object sender, KeyEventArgs e )
		{
			// Space and Return act like a click. Moving the selection with the arrow keys does not
			// redo the layout.
			if( e.KeyCode == Keys.Space || e.KeyCode == Keys.Return )
			{
				DisplayQuestionExample( ResponseTypeListBox.SelectedIndex + 3 );
			}
		}
		#endregion

		#region Question Examples Displays
		/// <summary>
		/// Traffic control for which example to display.
		/// </summary>
		/// <param name="type">The type of example to display</param>
		private void DisplayQuestionExample( int type )
		{
			// Every example is laid out below the question editor. With the designer values
			// (location 13,216 and height 168), displayPoint is (13,384), so the OK button goes to
			// y 589.
			Point displayPoint = new Point( 0, 0 );
			displayPoint.X = QuestionText.Location.X;
			displayPoint.Y = QuestionText.Location.Y + QuestionText.Height;
			// Type numbers outside 3 to 16 fall back to the body text layout, which also selects
			// list index 0.
			switch( type )
			{
				case 3:
					DisplayBodyText( displayPoint );
					break;
				case 4:
					DisplayHeaderText( displayPoint );
					break;
				case 5:
					DisplaySubHeaderText( displayPoint );
					break;
				case 6:
					DisplayCondensedText( displayPoint );
					break;
				case 7:
					DisplayNoteResponse( displayPoint );
					break;
				case 8:
					DisplayShortTextResponse( displayPoint );
					break;
				case 9:
					DisplayDateResponse( displayPoint );
					break;
				case 10:
					DisplayYesOrNoResponse( displayPoint );
					break;
				case 11:
					DisplayNumberResponse( displayPoint );
					break;
				case 12:
					DisplayAmountResponse( displayPoint );
					break;
				case 13:
					DisplayOneChoiceFromList( displayPoint );
					break;
				case 14:
					DisplayCheckboxList( displayPoint );
					break;
				case 15:
					DisplayConfirmation( displayPoint );
					break;
				case 16:
					DisplaySignatureAndDate( displayPoint );
					break;
				default:
					DisplayBodyText( displayPoint );
					break;
			}
		}

		/// <summary>
		/// Display the Body Text example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayBodyText( Point displayPoint )
		{
			// Each display method first hides every optional control, then sets the list selection
			// to match its type (so a call from Load brings the list in step), shows its own
			// controls and moves OK and Cancel to 205 pixels below displayPoint.
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 0;
			ResponseTypeListBox.Refresh();
			textBox1.Show();
			textBox2.Show();
			textBox3.Show();
			textBox4.Show();
			label1.Show();
			label2.Show();
			label3.Show();
			label4.Show();
			ultraLabel3.Show();
			panel1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			// Focus returns to the question editor with the caret at the start and nothing
			// selected.
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
		}

		/// <summary>
		/// Display the Header Text example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayHeaderText( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 1;
			ResponseTypeListBox.Refresh();
			textBox1.Show();
			textBox2.Show();
			textBox3.Show();
			textBox4.Show();
			label1.Show();
			label2.Show();
			label3.Show();
			label4.Show();
			ultraLabel3.Show();
			panel1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
		}

		/// <summary>
		/// Display the Sub-Header Text example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplaySubHeaderText( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 2;
			ResponseTypeListBox.Refresh();
			textBox1.Show();
			textBox2.Show();
			textBox3.Show();
			textBox4.Show();
			label1.Show();
			label2.Show();
			label3.Show();
			label4.Show();
			ultraLabel3.Show();
			panel1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
		}

		/// <summary>
		/// Display the Condensed Text example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayCondensedText( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 3;
			ResponseTypeListBox.Refresh();
			textBox1.Show();
			textBox2.Show();
			textBox3.Show();
			textBox4.Show();
			label1.Show();
			label2.Show();
			label3.Show();
			label4.Show();
			ultraLabel3.Show();
			panel1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
		}

		/// <summary>
		/// Display the Note Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayNoteResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 4;
			ResponseTypeListBox.Refresh();
		    // The Note layout stacks these controls below displayPoint: the default-response label
		    // at +5, ResponseText at +25, and the line-count label at +160. The spinner sits at
		    // the same height, to the right of the label's width.
		    this.SpellChecker2.Show();
			label5.Location = new Point( 14, displayPoint.Y + 5 );
			label5.Show();
			ResponseText.Location = new Point( 14, displayPoint.Y + 25 );
			ResponseText.Show();
			label6.Location = new Point( 14, displayPoint.Y + 160 );
			label6.Show();
			numericUpDown1.Location = new Point( label6.Size.Width + 20, displayPoint.Y + 160 );
			numericUpDown1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            // Order matters here: piNoteCHK is placed under label6 first, and requiredCKB is then
            // placed from piNoteCHK's new position, 5 pixels closer than the usual gap.
            RelativeControlMove(piNoteCHK, displayPoint.X, label6.Location.Y + label6.Height);
            RelativeControlMove(requiredCKB, displayPoint.X, piNoteCHK.Location.Y + piNoteCHK.Height - 5);
		}

		/// <summary>
		/// Display the Short Text Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayShortTextResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 5;
			ResponseTypeListBox.Refresh();
			label5.Location = new Point( 14, displayPoint.Y + 10 );
			label5.Show();
			ultraTextEditor3.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 8 );
			ultraTextEditor3.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, label5.Location.Y + label5.Height);
		}

		/// <summary>
		/// Display the Date Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayDateResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 6;
			ResponseTypeListBox.Refresh();
			label5.Location = new Point( 14, displayPoint.Y + 10 );
			label5.Show();
			// When today is the default, the date editor is refreshed to the current time each
			// time this layout is shown.
			if( checkBox2.Checked )
			{
				ultraDateTimeEditor1.Value = System.DateTime.Now;
			}
			ultraDateTimeEditor1.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 8 );
			ultraDateTimeEditor1.Show();
			checkBox2.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 40 );
			checkBox2.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            // The required box is placed under the today check box and indented two pixels further
            // than in the other layouts.
            RelativeControlMove(requiredCKB, displayPoint.X + 2, checkBox2.Location.Y + checkBox2.Height);
		}

		/// <summary>
		/// Display the Yes or No Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayYesOrNoResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 7;
			ResponseTypeListBox.Refresh();
			label5.Location = new Point( 14, displayPoint.Y + 10 );
			label5.Show();
			radioButton1.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 10 );
			radioButton1.Show();
			radioButton2.Location = new Point( label5.Size.Width + 70, displayPoint.Y + 10 );
			radioButton2.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, label5.Location.Y + label5.Height);
		}

		/// <summary>
		/// Display the Number Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayNumberResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 8;
			ResponseTypeListBox.Refresh();
			label5.Location = new Point( 14, displayPoint.Y + 10 );
			label5.Show();
			ultraNumericEditor1.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 8 );
			ultraNumericEditor1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, label5.Location.Y + label5.Height);
		}

		/// <summary>
		/// Display the Amount Response example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayAmountResponse( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 9;
			ResponseTypeListBox.Refresh();
			label5.Location = new Point( 14, displayPoint.Y + 10 );
			label5.Show();
			ultraTextEditor4.Location = new Point( label5.Size.Width + 20, displayPoint.Y + 8 );
			ultraTextEditor4.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, label5.Location.Y + label5.Height);
		}

		/// <summary>
		/// Display the One Choice From List example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayOneChoiceFromList( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 10;
			ResponseTypeListBox.Refresh();
			// Both list layouts reuse ResponseText and show SpellChecker2 for it.
			SpellChecker2.Show();
			ultraLabel4.Location = new Point( 14, displayPoint.Y + 5 );
			ultraLabel4.Show();
			ResponseText.Location = new Point( 14, displayPoint.Y + 25 );
			ResponseText.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, ResponseText.Location.Y + ResponseText.Height);
		}

		/// <summary>
		/// Display the Checkbox List example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayCheckboxList( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 11;
			ResponseTypeListBox.Refresh();
			SpellChecker2.Show();
			ultraLabel4.Location = new Point( 14, displayPoint.Y + 5 );
			ultraLabel4.Show();
			ResponseText.Location = new Point( 14, displayPoint.Y + 25 );
			ResponseText.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            RelativeControlMove(requiredCKB, displayPoint.X, ResponseText.Location.Y + ResponseText.Height);
		}

		/// <summary>
		/// Display the Confirmation example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplayConfirmation( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 12;
			ResponseTypeListBox.Refresh();
			ultraLabel3.Location = new Point( 14, displayPoint.Y + 5 );
			ultraLabel3.Show();
			// The sample acknowledgement check box is for display only; checkBox1_CheckedChanged
			// keeps it unchecked.
			checkBox1.Location = new Point( 14, displayPoint.Y + 25 );
			checkBox1.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
            // Placed from QuestionText's X rather than displayPoint.X; displayPoint.X is taken
            // from that same value, so the position is the same.
            RelativeControlMove(requiredCKB, QuestionText.Location.X, checkBox1.Location.Y + checkBox1.Height);
		}

		/// <summary>
		/// Display the Signature and Date example.
		/// </summary>
		/// <param name="displayPoint">Point of origin for the example</param>
		private void DisplaySignatureAndDate( Point displayPoint )
		{
			HideCustomControls();
			ResponseTypeListBox.SelectedIndex = 13;
			ResponseTypeListBox.Refresh();
			// This layout does not call RelativeControlMove, so requiredCKB, hidden by
			// HideCustomControls, stays hidden for Signature & Date, as it does for the four
			// text-style layouts.
			ultraLabel5.Location = new Point( 14, displayPoint.Y + 5 );
			ultraLabel5.Show();
			ultraLabel6.Location = new Point( 14, displayPoint.Y + 45 );
			ultraLabel6.Show();
			ultraLabel7.Location = new Point( 300, displayPoint.Y + 45 );
			ultraLabel7.Show();
            OkButton.Location = new Point(275, displayPoint.Y + 205);
			OkButton.Show();
            CancelButton.Location = new Point(380, displayPoint.Y + 205);
			CancelButton.Show();
			QuestionText.Focus();
			QuestionText.Select( 0, 0 );
		}
		#endregion

		#region Custom Controls Traffic Control
        /// <summary>
        /// Places a control 5 pixels to the right of x and 10 pixels below y, and makes it visible.
        /// The layouts use it for requiredCKB and piNoteCHK, which HideCustomControls hides, so
        /// being moved here is what shows them again.
        /// </summary>
        private void RelativeControlMove( Control control, int x, int y )
        {
            control.Location = new Point( x + 5, y + 10 );
            control.Show();
        }


        /// <summary>
		/// Hide all the custom controls from the previous control choice.
		/// </summary>
		private void HideCustomControls()
		{
			// Several Hide methods hide the same shared controls (label5, ResponseText,
			// ultraLabel4, requiredCKB); hiding a control twice has no further effect. Together
			// they cover every optional control, plus the spell-check button for ResponseText.
			HideBodyText();
			HideNoteResponse();
			HideShortTextResponse();
			HideDateResponse();
			HideYesOrNoResponse();
			HideNumberResponse();
			HideAmountResponse();
			HideOneChoiceFromList();
			HideCheckboxList();
			HideConfirmation();
			HideSignatureAndDate();
			this.SpellChecker2.Hide();
		}
		#endregion

		#region Custom Controls Show and Hide Controls
		/// <summary>
		/// Hide the examples in the informational Response Type panel.
		/// </summary>
		private void HideBodyText()
		{
			textBox1.Hide();
			textBox2.Hide();
			textBox3.Hide();
			textBox4.Hide();
			label1.Hide();
			label2.Hide();
			label3.Hide();
			label4.Hide();
			ultraLabel3.Hide();
			panel1.Hide();
            // requiredCKB is hidden here as part of clearing every layout; layouts that offer it
            // show it again through RelativeControlMove.
            requiredCKB.Hide();
		}

		/// <summary>
		/// Hide the Note Response data entry controls.
		/// </summary>
		private void HideNoteResponse()
		{
			ResponseText.Hide();
			label5.Hide();
			label6.Hide();
			numericUpDown1.Hide();
            piNoteCHK.Hide();
		}

		/// <summary>
		/// Hide the Short Text Response data entry controls.
		/// </summary>
		private void HideShortTextResponse()
		{
			label5.Hide();
			ultraTextEditor3.Hide();
		}

		/// <summary>
		/// Hide the Date Response data entry controls.
		/// </summary>
		private void HideDateResponse()
		{
			label5.Hide();
			ultraDateTimeEditor1.Hide();
			checkBox2.Hide();
		}

		/// <summary>
		/// Hide the Yes or No Response data entry controls.
		/// </summary>
		private void HideYesOrNoResponse()
		{
			label5.Hide();
			ultraTextEditor3.Hide();
			radioButton1.Hide();
			radioButton2.Hide();
		}

		/// <summary>
		/// Hide the Number Response data entry controls.
		/// </summary>
		private void HideNumberResponse()
		{
			label5.Hide();
			ultraNumericEditor1.Hide();
		}

		/// <summary>
		/// Hide the Amount Response data entry controls.
		/// </summary>
		private void HideAmountResponse()
		{
			label5.Hide();
			ultraTextEditor4.Hide();
		}

		/// <summary>
		/// Hide the One Choice From List data entry controls.
		/// </summary>
		private void HideOneChoiceFromList()
		{
			ultraLabel4.Hide();
			ResponseText.Hide();
		}

		/// <summary>
		/// Hide the Checkbox List data entry controls.
		/// </summary>
		private void HideCheckboxList()
		{
			ultraLabel4.Hide();
			ResponseText.Hide();
		}

		/// <summary>
		/// Hide the Confirmation data entry controls.
		/// </summary>
		private void HideConfirmation()
		{
			ultraLabel3.Hide();
			checkBox1.Hide();
		}

		/// <summary>
		/// Hide the Signature and Date data entry controls.
		/// </summary>
		private void HideSignatureAndDate()
		{
			ultraLabel5.Hide();
			ultraLabel6.Hide();
			ultraLabel7.Hide();
			requiredCKB.Hide();
		}
		#endregion

		#region Events - Check State Changed
		/// <summary>
		/// Prevent user from changing checkbox value.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void checkBox1_CheckedChanged( object sender, EventArgs e )
		{
			// Unchecking inside the handler raises CheckedChanged once more, but with Checked
			// false the second call only moves focus, so it does not loop.
			if( checkBox1.Checked )
			{
				checkBox1.Checked = false;
			}
			checkBox1.Focus();
		}

		/// <summary>
		/// Use radio button like a checkbox.  Can uncheck the control.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void radioButton2_Click( object sender, EventArgs e )
		{
			// Both Yes and No buttons have AutoCheck off, so these handlers decide their state.
			// Clicking a checked button clears it; clicking an unchecked one checks it and clears
			// the other, so no answer at all is possible. A disabled button is forced off.
			if( radioButton2.Enabled == true )
			{
				if( radioButton2.Checked == true )
				{
					radioButton2.Checked = false;
				}
				else
				{
					radioButton2.Checked = true;
					radioButton1.Checked = false;
				}
			}
			else
			{
				radioButton2.Checked = false;
			}
		}
		
		/// <summary>
		/// Use radio button like a checkbox.  Can uncheck the control.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void radioButton1_Click( object sender, EventArgs e )
		{
			// Mirror of radioButton2_Click with the two buttons' roles swapped.
			if( radioButton1.Enabled == true )
			{
				if( radioButton1.Checked == true )
				{
					radioButton1.Checked = false;
				}
				else
				{
					radioButton1.Checked = true;
					radioButton2.Checked = false;
				}
			}
			else
			{
				radioButton1.Checked = false;
			}
		}

		/// <summary>
		/// Checking the today checkbox populates the date editor in response to change state.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void checkBox2_CheckedChanged( object sender, EventArgs e )
		{
			// Unchecking today clears the date rather than keeping the one last shown, so
			// PopulateQuestion then stores DateTime.MinValue unless a date is entered.
			if( checkBox2.Checked == true )
			{
				ultraDateTimeEditor1.Value = System.DateTime.Now;
			}
			else
			{
				ultraDateTimeEditor1.Value = null;
			}
		}
		#endregion

		#region Events - Key Down
		/// <summary>
		/// Escape keystroke will close the Question Setup Dialog in the same way as the Cancel button.
		/// The Escape key does not function on this Form.  Must capture the event and fire Cancel code.
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void QuestionSetupDialog_KeyDown( object sender, KeyEventArgs e )
		{
			// KeyPreview is on for this form, so Escape reaches this handler whichever control has
			// focus.
			if( e.KeyCode == Keys.Escape )
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
				Close();
			}
		}
		#endregion

		#region Events - Load
		/// <summary>
		/// Populate the dialog with the Response Types
		/// </summary>
		/// <param name="sender">parameter is required but not used</param>
		/// <param name="e">parameter is required but not used</param>
		private void QuestionSetupDialog_Load( object sender, EventArgs e )
		{
			PopulateResponseTypeListBox();	//Sets the index to type 0.
			ultraNumericEditor1.Value = "";	//Blank out.

			// An Undefined type marks a new question, which opens on the type 10 (Yes or No)
			// layout with empty text. Otherwise SetupQuestion fills the controls, and the stored
			// type number chooses the layout, which also selects the matching list entry.
			if(Question.Type == Rallato.Common.Questionaire.EQResponseType.Undefined) //New Question
			{
				DisplayQuestionExample( 10 );
				QuestionText.Text = "";
			}
			else //Question From Database
			{
				SetupQuestion();
				DisplayQuestionExample( (int)Question.Type );
				// The question text is assigned again after the layout step.
				QuestionText.Text = Question.QuestionText;
			}
			QuestionText.Focus(); //Must put focus on editable data input.
			QuestionText.Select( 0, 0 );
		}
		#endregion

		#region Value Changed Events
		/// <summary>
		/// Keeps the amount text a valid number of at most two decimal places.
		/// </summary>
		/// <param name="sender">Default sender parameter.</param>
		/// <param name="e">Default e parameter.</param>
		private void ultraTextEditor4_ValueChanged( object sender, EventArgs e )
		{
			// Checks each edit of the amount text. An empty box resets the remembered value, and a
			// lone "." is allowed as the start of a decimal. Text that does not parse, or that
			// exceeds 9999999.99 (digits 999999999 with scale 2), is replaced with the last
			// accepted text, and the caret moves to the end.
			if( ultraTextEditor4.Text == "" )
			{
				_LastValidAmount = string.Empty;
				return;
			}
			else if( ultraTextEditor4.Text == "." )
			{
				return;
			}
			decimal v;
			try
			{
				v = decimal.Parse( ultraTextEditor4.Text, System.Globalization.NumberStyles.Number );
			}
			catch
			{
				ultraTextEditor4.Text = _LastValidAmount;
				ultraTextEditor4.Select( ultraTextEditor4.Text.Length, 0 );
				ultraTextEditor4.Focus();
				return;
			}
			if( v.CompareTo( new decimal( 999999999, 0, 0, false, 2 ) ) > 0 )
			{
				ultraTextEditor4.Text = _LastValidAmount;
				ultraTextEditor4.Select( ultraTextEditor4.Text.Length, 0 );
				ultraTextEditor4.Focus();
				return;
			}

			// Decimal places are counted as the characters after the first period. For example,
			// "3.5" leaves 2 and is formatted N1, "3.25" leaves 3 and is formatted N2, and "3.255"
			// leaves 4 and reverts. Without a period, "1234" becomes "1,234" under en-US.
			int periodIndex = ultraTextEditor4.Text.IndexOf( "." );
			if( periodIndex >= 0 ) //Has Decimal Point
			{
				if( ultraTextEditor4.Text.Length - periodIndex == 2 ) //one decimal place
				{
					ultraTextEditor4.Text = v.ToString( "N1" );
				}
				else if( ultraTextEditor4.Text.Length - periodIndex == 3 ) //two decimal places
				{
					ultraTextEditor4.Text = v.ToString( "N2" );
				}
				else if( ultraTextEditor4.Text.Length - periodIndex > 3 ) //too many decimal places, revert to last saved value
				{
					ultraTextEditor4.Text = _LastValidAmount;
				}
			}
			else //No Decimal Point, remove any decimal separators.
			{
				ultraTextEditor4.Text = v.ToString( "N0" );
			}
			// Each accepted result is remembered as the fallback for the next rejected edit, and
			// the caret is put at the end of the reformatted text.
			_LastValidAmount = ultraTextEditor4.Text;
			ultraTextEditor4.Select( ultraTextEditor4.Text.Length, 0 );
		}

		private void QuestionText_AfterEnterEditMode( object sender, EventArgs e )
		{
			// The body runs only on the first entry into edit mode after the form opens.
			if( _OnStartup )
			{
				//Fix problem with highlighting all the text when the form loads.
				QuestionText.Select( 0, 0 );
				_OnStartup = false;
			}
		}	
		
		private void numericUpDown1_KeyUp( object sender, KeyEventArgs e )
		{
			// Keeps the line count at no more than Maximum, which is 20 in the designer, after
			// each key release, then repaints the control.
			if( numericUpDown1.Value > numericUpDown1.Maximum )
			{
				numericUpDown1.Value = numericUpDown1.Maximum;
			}
			numericUpDown1.Refresh();

		}

		/// <summary>
		/// The last amount text accepted by ultraTextEditor4_ValueChanged; it is restored when a
		/// later edit is rejected.
		/// </summary>
		private string _LastValidAmount = string.Empty;
		private void ultraTextEditor4_Leave( object sender, EventArgs e )
		{
			// On leaving the box, an amount that parses is normalized to two decimals in the
			// current culture; for example, "7" becomes "7.00". Text that does not parse is left
			// as it is.
			if( ultraTextEditor4.Text != "" )
			{
				decimal temp;
				if( decimal.TryParse(ultraTextEditor4.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out temp) )
				{
					ultraTextEditor4.Text = temp.ToString( "N2" );
				}
			}
		}
        #endregion

        #region Click Events - Spell Checker

        private void SpellChecker1_Click_1(object sender, EventArgs e)
        {
            // Runs the spell checker on the question editor, passing this form's handle and the
            // editor's handle.
            SpellCheckerFuncs.CheckControlText(this.Handle, QuestionText.Handle);
        }

        private void SpellChecker2_Click_1(object sender, EventArgs e)
        {
			// The same check for ResponseText, used by the Note and list layouts, where this
			// button is shown.
			SpellCheckerFuncs.CheckControlText( this.Handle, ResponseText.Handle );
		}
        #endregion

        #region Mouse Hover - Spell Checker

        private void SpellChecker2_MouseHover(object sender, EventArgs e)
        {
            // Sets the button's tooltip when the pointer rests on it.
            SpellCheckerFuncs.SetBtnToolTip(SpellChecker2);
        }

        #endregion

        #region CheckStateChanged
        private void requiredCKB_CheckStateChanged( object sender, EventArgs e )
        {
            // A required field gets no Yes or No default: checking the box clears and disables
            // both buttons, and unchecking it only re-enables them without restoring a choice.
            if( requiredCKB.Checked )
            {
                radioButton1.Enabled = false;
                radioButton2.Enabled = false;
                radioButton1.Checked = false;
                radioButton2.Checked = false;
            }
            else
            {
                radioButton1.Enabled = true;
                radioButton2.Enabled = true;
            }
        }
        #endregion

        #region TextChanged 
        /// <summary>
        /// Handles the fix to correct cross platform CrLfs and truncates the text 
        /// is Text exceeds max length.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuestionText_TextChanged(object sender, EventArgs e)
        {
            // Works in two passes. The first normalizes line endings with FixCrLf and truncates to
            // MaxLength (2001 in the designer); if either step changed the text, assigning it
            // raises TextChanged again. If the text was truncated, that nested pass finds
            // textLimitExceeded set, warns once, clears the flag and moves the caret to the end.
            string tempText = string.Empty;
            bool crLfChanged = false;

            if (textLimitExceeded == false)
            {
                tempText = TextboxCorrection.FixCrLf(QuestionText.Text, out crLfChanged);
                tempText = TextboxCorrection.TruncateText(tempText, this.QuestionText.MaxLength, out textLimitExceeded);

                if ((crLfChanged == true) || (textLimitExceeded == true))
                {
                    QuestionText.Text = tempText;
                    crLfChanged = false;
                }
            }
            else
            {
                MessageBox.Show("The text exceeds the maximum character limit. It has been shortened to fit the space limit.", "Sample Practice Suite", MessageBoxButtons.OK);
                textLimitExceeded = false;
                QuestionText.SelectionStart = QuestionText.Text.Length;
                QuestionText.ScrollToCaret();
            }
            // Each pass ends with no text selected.
            QuestionText.SelectionLength = 0;
        }
        #endregion

        #region Designer's Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Disposes the designer's component container, which owns imageList1, then lets the
            // base form dispose its controls.
            if( disposing ) {
                if( components != null ) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuestionSetupDialog));
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.OkButton = new Infragistics.Win.Misc.UltraButton();
            this.CancelButton = new Infragistics.Win.Misc.UltraButton();
            this.ResponseTypeListBox = new System.Windows.Forms.ListBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.ultraTextEditor3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraDateTimeEditor1 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.QuestionText = new Rallato.Controls.Core.Text.RichTextEditor();
            this.ResponseText = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SpellChecker2 = new System.Windows.Forms.Button();
            this.requiredCKB = new System.Windows.Forms.CheckBox();
            this.piNoteCHK = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(13, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(242, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Response &Type (choose one of the following);";
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(164, 867);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 20;
            this.OkButton.Text = "OK";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(245, 867);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 21;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ResponseTypeListBox
            // 
            this.ResponseTypeListBox.FormattingEnabled = true;
            this.ResponseTypeListBox.Location = new System.Drawing.Point(12, 37);
            this.ResponseTypeListBox.Name = "ResponseTypeListBox";
            this.ResponseTypeListBox.Size = new System.Drawing.Size(446, 173);
            this.ResponseTypeListBox.TabIndex = 1;
            this.ResponseTypeListBox.Click += new System.EventHandler(this.ResponseTypeListBox_Click);
            this.ResponseTypeListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResponseTypeListBox_KeyDown);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(14, 408);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "Example:";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox4);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(13, 430);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 128);
            this.panel1.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(147, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 14);
            this.label4.TabIndex = 7;
            this.label4.Text = "Smallest-size \"question\" text";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(144, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(208, 19);
            this.label3.TabIndex = 5;
            this.label3.Text = "Large-size \"question\" text";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(144, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(267, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Largest-size \"question\" text";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(146, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Average-size \"question\" text";
            // 
            // textBox4
            // 
            this.textBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox4.Location = new System.Drawing.Point(0, 96);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(445, 32);
            this.textBox4.TabIndex = 6;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "Condensed Text ";
            // 
            // textBox3
            // 
            this.textBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBox3.BackColor = System.Drawing.SystemColors.Control;
            this.textBox3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox3.Location = new System.Drawing.Point(0, 64);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(445, 32);
            this.textBox3.TabIndex = 4;
            this.textBox3.TabStop = false;
            this.textBox3.Text = "Sub Header Text";
            // 
            // textBox2
            // 
            this.textBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(0, 32);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(443, 32);
            this.textBox2.TabIndex = 2;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "Header Text";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(445, 32);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Body Text";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 566);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(206, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Default &Response for data entry (optional):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 699);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(168, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "&Number of lines to provide for text:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(208, 696);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(44, 20);
            this.numericUpDown1.TabIndex = 10;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown1_KeyUp);
            // 
            // ultraTextEditor3
            // 
            this.ultraTextEditor3.Location = new System.Drawing.Point(171, 752);
            this.ultraTextEditor3.MaxLength = 15;
            this.ultraTextEditor3.Name = "ultraTextEditor3";
            this.ultraTextEditor3.Size = new System.Drawing.Size(110, 21);
            this.ultraTextEditor3.TabIndex = 17;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoCheck = false;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(40, 729);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(43, 17);
            this.radioButton1.TabIndex = 12;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Yes";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoCheck = false;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(99, 729);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(39, 17);
            this.radioButton2.TabIndex = 13;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "No";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // ultraNumericEditor1
            // 
            this.ultraNumericEditor1.Location = new System.Drawing.Point(307, 752);
            this.ultraNumericEditor1.MaskInput = "{LOC}nnnnnnnnnn";
            this.ultraNumericEditor1.MaxValue = 999999999;
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.Nullable = true;
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(88, 21);
            this.ultraNumericEditor1.TabIndex = 18;
            // 
            // checkBox1
            // 
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox1.Location = new System.Drawing.Point(18, 779);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(412, 34);
            this.checkBox1.TabIndex = 19;
            this.checkBox1.Text = "By checking this box, I acknowledge that I have read this statement and agree to t" +
                "he contents.";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(16, 757);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(149, 14);
            this.ultraLabel4.TabIndex = 16;
            this.ultraLabel4.Text = "&Response List (one per line):";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(16, 812);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(410, 26);
            this.ultraLabel5.TabIndex = 22;
            this.ultraLabel5.Text = "This is recommended for printed Questionnaires, to print the following example. T" +
                "he signature line will be extended for the date to be right-aligned on the page." +
                "";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(7, 844);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(284, 19);
            this.ultraLabel6.TabIndex = 18;
            this.ultraLabel6.Text = "Signature: __________________________________";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(300, 844);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(151, 19);
            this.ultraLabel7.TabIndex = 19;
            this.ultraLabel7.Text = "Date:_________________";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(340, 723);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(115, 17);
            this.checkBox2.TabIndex = 15;
            this.checkBox2.Text = "&Default to \"Today\"";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // ultraTextEditor4
            // 
            appearance1.TextHAlignAsString = "Right";
            this.ultraTextEditor4.Appearance = appearance1;
            this.ultraTextEditor4.Location = new System.Drawing.Point(227, 723);
            this.ultraTextEditor4.MaxLength = 13;
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraTextEditor4.Size = new System.Drawing.Size(93, 21);
            this.ultraTextEditor4.TabIndex = 14;
            this.ultraTextEditor4.ValueChanged += new System.EventHandler(this.ultraTextEditor4_ValueChanged);
            this.ultraTextEditor4.Leave += new System.EventHandler(this.ultraTextEditor4_Leave);
            // 
            // ultraDateTimeEditor1
            // 
            this.ultraDateTimeEditor1.Location = new System.Drawing.Point(340, 694);
            this.ultraDateTimeEditor1.Name = "ultraDateTimeEditor1";
            this.ultraDateTimeEditor1.Size = new System.Drawing.Size(100, 21);
            this.ultraDateTimeEditor1.TabIndex = 11;
            // 
            // QuestionText
            // 
            this.QuestionText.LabelText = "&Question Text:";
            this.QuestionText.Location = new System.Drawing.Point(13, 216);
            this.QuestionText.MaxLength = 2001;
            this.QuestionText.Name = "QuestionText";
            this.QuestionText.ShowClearButton = true;
            this.QuestionText.ShowCopyBtn = true;
            this.QuestionText.ShowCutBtn = true;
            this.QuestionText.ShowDateTimeButton = false;
            this.QuestionText.ShowPasteBtn = true;
            this.QuestionText.ShowSpellCheckButton = true;
            this.QuestionText.Size = new System.Drawing.Size(445, 168);
            this.QuestionText.TabIndex = 4;
            this.QuestionText.TextChanged += new System.EventHandler(this.QuestionText_TextChanged);
            // 
            // ResponseText
            // 
            this.ResponseText.HideSelection = false;
            this.ResponseText.Location = new System.Drawing.Point(13, 582);
            this.ResponseText.MaxLength = 1500;
            this.ResponseText.Multiline = true;
            this.ResponseText.Name = "ResponseText";
            this.ResponseText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResponseText.Size = new System.Drawing.Size(445, 105);
            this.ResponseText.TabIndex = 8;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SpellCheck_RewrittenClr.png");
            // 
            // SpellChecker2
            // 
            this.SpellChecker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.001F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpellChecker2.Image = ((System.Drawing.Image)(resources.GetObject("SpellChecker2.Image")));
            this.SpellChecker2.Location = new System.Drawing.Point(432, 389);
            this.SpellChecker2.Name = "SpellChecker2";
            this.SpellChecker2.Size = new System.Drawing.Size(27, 27);
            this.SpellChecker2.TabIndex = 5;
            this.SpellChecker2.Text = "&1";
            this.SpellChecker2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SpellChecker2.UseVisualStyleBackColor = true;
            this.SpellChecker2.Click += new System.EventHandler(this.SpellChecker2_Click_1);
            this.SpellChecker2.MouseHover += new System.EventHandler(this.SpellChecker2_MouseHover);
            // 
            // requiredCKB
            // 
            this.requiredCKB.AutoSize = true;
            this.requiredCKB.Location = new System.Drawing.Point(99, 796);
            this.requiredCKB.Name = "requiredCKB";
            this.requiredCKB.Size = new System.Drawing.Size(165, 17);
            this.requiredCKB.TabIndex = 20;
            this.requiredCKB.Text = "R&equire response for this field";
            this.requiredCKB.UseVisualStyleBackColor = true;
            this.requiredCKB.CheckStateChanged += new System.EventHandler(this.requiredCKB_CheckStateChanged);
            // 
            // piNoteCHK
            // 
            this.piNoteCHK.AutoSize = true;
            this.piNoteCHK.Location = new System.Drawing.Point(270, 796);
            this.piNoteCHK.Name = "piNoteCHK";
            this.piNoteCHK.Size = new System.Drawing.Size(212, 17);
            this.piNoteCHK.TabIndex = 21;
            this.piNoteCHK.Text = "Use Note to Update Patient Information";
            this.piNoteCHK.UseVisualStyleBackColor = true;
            // 
            // QuestionSetupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(473, 814);
            this.ControlBox = false;
            this.Controls.Add(this.SpellChecker2);
            this.Controls.Add(this.piNoteCHK);
            this.Controls.Add(this.requiredCKB);
            this.Controls.Add(this.ResponseText);
            this.Controls.Add(this.QuestionText);
            this.Controls.Add(this.ultraDateTimeEditor1);
            this.Controls.Add(this.ultraTextEditor4);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.ultraNumericEditor1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.ultraTextEditor3);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ResponseTypeListBox);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ultraLabel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuestionSetupDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Question Setup";
            this.Load += new System.EventHandler(this.QuestionSetupDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionSetupDialog_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
