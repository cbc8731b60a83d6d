/*
 * Provides a group box with From and To text boxes, each paired with a chevron button, for
 * choosing a range of values. FromValue and ToValue return the trimmed text and report a blank box
 * as ALL_DELIMITER. Writes pass through SetCueValue, which shows the delimiter only in read-only
 * mode and otherwise stores an empty box. A chevron click fills its box from
 * SimpleSelectEntityForm when a provider is set, or else from the string returned by the
 * OnCheveronClicked handler. After a click, and whenever a box loses focus, the two values are
 * swapped if From sorts after To.
 */
using Rallato.Common.Controls.Core;
using Rallato.Controls.Core.Buttons;
using Rallato.Shared.Controls;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Range
{
    /// <summary>
    /// Event arguments for a chevron button click
    /// </summary>
    public class SimpleCheveronButtonEventArgs : EventArgs
    {
        /// <summary>
        /// Created in CheveronButton_Click with the untrimmed text of the box next to the clicked
        /// button.
        /// </summary>
        internal SimpleCheveronButtonEventArgs(bool fromWasClicked, string currentText)
        {
            FromWasClicked = fromWasClicked;
            AssociatedControlText = currentText;
        }

        /// <summary>
        /// FromWasCliced
        /// </summary>
        public bool FromWasClicked { get; set; }

        /// <summary>
        /// associated control's text
        /// </summary>
        public string AssociatedControlText { get; set; }
    }

    /// <summary>
    /// CheveronButton eventHanlder
    /// </summary>
    /// <param name="sender">the parent (this)</param>
    /// <param name="eventArgs">where the click came from</param>
    /// <returns></returns>
    public delegate string RangeCheveronClicked(Object sender, SimpleCheveronButtonEventArgs eventArgs);

    /// <summary>
    /// User Control that has two labels and two textboxes.  The chevron buttons allow user 
    /// intervention to select a range.  The textbox effectively displays the results
    /// of a dialog for selection.
    /// </summary>
    public partial class SimpleRangeBaseControl : UserControl
    {
        /// <summary>
        /// Marks an endpoint that covers the whole range. FromValue and ToValue return it for a
        /// blank box.
        /// </summary>
        public const string ALL_DELIMITER = "<ALL>";

        /// <summary>
        /// When set, the provider takes precedence over OnCheveronClicked for chevron clicks.
        /// </summary>
        protected ISimpleListDataProvider _provider;
        public SimpleRangeBaseControl()
        {
            InitializeComponent();
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ToValue
        {
            get
            {
                return TransformRangeString(_toCueTextBox.Text);
            }
            set
            {
                SetCueValue(_toCueTextBox, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string FromValue
        {
            get
            {
                return TransformRangeString(_fromCueTextBox.Text);
            }
            set 
            {
                SetCueValue(_fromCueTextBox, value);
            }
        }

        /// <summary>
        /// value will never be null..either text or <All>
        /// </summary>
        /// <param name="txtBox"></param>
        /// <param name="value"></param>
        private void SetCueValue(CueTextBox txtBox, string value)
        {
            // Null becomes empty and whitespace is trimmed. With ReadOnly true, " " or "<ALL>"
            // displays "<ALL>". With ReadOnly false, any casing of the marker, such as "<all>",
            // matches the case-insensitive compare and clears the box, and " A1 " is stored as
            // "A1".
            string noWhiteSpace = value == null ? string.Empty : value.Trim();
            //<All> only applies in readonly mode
            if (this.ReadOnly)
            {//set to either empty or <All>
                if (noWhiteSpace == string.Empty || noWhiteSpace == ALL_DELIMITER)
                {
                    txtBox.Text = ALL_DELIMITER;
                    return;
                }
            }
            //if <All> set it back to empty string
            //allows us to get back to empty string and be ready for save/beginning..
            if (string.Compare(noWhiteSpace, ALL_DELIMITER, true) == 0)
            {
                txtBox.Text = string.Empty;
                return;
            }
            
            txtBox.Text = noWhiteSpace;
        }
        private string TransformRangeString(string value)
        {
            // Returns the trimmed text, or ALL_DELIMITER when the text is empty or whitespace. For
            // example, " B7 " gives "B7" and "  " gives "<ALL>".
            string bob = value.Trim();

            if (string.IsNullOrWhiteSpace(value))
                bob = ALL_DELIMITER;
            return bob;
        }

        /// <summary>
        /// ReadOnly property
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                // The setter keeps both boxes in step, so the From box's flag stands for both.
                return _fromCueTextBox.ReadOnly;
            }
            set
            {
                _fromCueTextBox.ReadOnly = value;
                _toCueTextBox.ReadOnly = value;

            }
        }

        [Category("Behavior"), Description("character casing")]
        public CharacterCasing CharacterCasing
        {
            get { return _toCueTextBox.CharacterCasing; }
            set
            {
                _toCueTextBox.CharacterCasing = value;
                _fromCueTextBox.CharacterCasing = value;
            }
        }

        [Category("Behavior"), Description("character casing"), DefaultValue(30)]
        public int MaxLength
        {
            get { return _fromCueTextBox.MaxLength; }
            set
            {
                _fromCueTextBox.MaxLength = value;
                _toCueTextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Event handler for Chevron Clicks
        /// </summary>
        [Category("Behavior")]
        public event RangeCheveronClicked OnCheveronClicked;
        
        [Description("The text for the groupbox")]
        [Category("Appearance"), DefaultValue("&Select Range")]
        public string GroupBoxText
        {
            get { return this._groupBox.Text; }
            set { this._groupBox.Text = value; }
        }

        /// <summary>
        /// Dynamically loads a data provider
        /// </summary>
        /// <param name="assemblyName">assembly location</param>
        /// <param name="className">fully qualified className</param>
        /// <returns></returns>
        protected ISimpleListDataProvider DynamicallyLoadProvider(string assemblyName, string className)
        {
            object providerObject = null;
            // Loads the assembly from the given path and looks up the type by its full name. An
            // unknown type leaves the result null.
            Type provider = Assembly.LoadFrom(assemblyName).GetType(className);
            if (provider != null)
            {
                try
                {
					// Needs a public parameterless constructor. If creation throws, the message is
					// written to the console and null is returned. The final cast throws
					// InvalidCastException when the object does not implement
					// ISimpleListDataProvider.
					providerObject = Activator.CreateInstance(provider);
                }
            	catch(Exception ex)
            	{
					System.Console.WriteLine(ex.Message);            		
            	}
            }

            return (ISimpleListDataProvider)providerObject;
        }
        /// <summary>
        /// checks for the to string prior to the from string and 
        /// inverts them.  
        /// </summary>
        /// <returns></returns>
        protected virtual void InvertRangeOnInvalidSelection()
        {
            // The check is skipped when either side is blank or the delimiter. Otherwise the
            // trimmed texts are compared with culture-sensitive string.Compare. For example, From
            // "M" and To "C" compare greater than zero, so they become From "C" and To "M".
            if (this.FromValue != ALL_DELIMITER && this.ToValue != ALL_DELIMITER)
            {
                if (string.Compare(this._fromCueTextBox.Text.Trim(), this._toCueTextBox.Text.Trim()) > 0)
                {
                    this.InvertRange();
                }
            }
        }
        protected void InvertRange()
        {
            // Writes the boxes' Text directly, so SetCueValue's delimiter handling does not apply
            // to the swapped values.
            string temp = this._toCueTextBox.Text.Trim();
            this._toCueTextBox.Text = this._fromCueTextBox.Text.Trim();
            this._fromCueTextBox.Text = temp;
        }

        /// <summary>
        /// A provider, when set, takes precedence over the event. With neither, the click only
        /// rechecks the order.
        /// </summary>
        protected virtual void CheveronButton_Click(object sender, EventArgs e)
        {
            //ALT 2 - us a simple provider
            if (_provider != null)
            {
                HandleSimpleProviderClick(sender);
            }
            else if (this.OnCheveronClicked != null)
            {
                SimpleCheveronButtonEventArgs args;
                if (sender == this._fromCheveronButton)
                    args = new SimpleCheveronButtonEventArgs(true, this._fromCueTextBox.Text);
                else
                    args = new SimpleCheveronButtonEventArgs(false, this._toCueTextBox.Text);

                // The handler's return value becomes the text of the box next to the clicked
                // button, and an empty or whitespace result leaves the box unchanged. With several
                // handlers attached, only the last one's return value is used.
                string result = this.OnCheveronClicked(this, args);
                //Dialog was probably cancelled
                if (!string.IsNullOrWhiteSpace(result))
                {
                    if (sender == this._toCheveronButton)
                        this.ToValue = result;
                    else
                        this.FromValue = result;
                }
            }
            // Runs after either path, so a selection that puts From after To is swapped at once.
            this.InvertRangeOnInvalidSelection();
        }

        protected void HandleSimpleProviderClick(object sender)
        {
            // A null result means nothing was chosen, and both boxes stay as they are.
            Tuple<string, object> result = SimpleSelectEntityForm.Launch(this._provider);
            if (null != result)
            {
                string displayText = result.Item1;
                // A padded delimiter is reduced to the exact marker. The setter's SetCueValue then
                // shows it in read-only mode and clears the box otherwise.
                if (displayText.Trim() == ALL_DELIMITER)
                {
                    displayText = ALL_DELIMITER;
                }

                if (sender == _toCheveronButton)
                {
                    ToValue = displayText;
                }
                else
                    FromValue = displayText;
            }
        }

        /// <summary>
        /// Write-only. Assigning a non-null provider switches chevron clicks to the selection form.
        /// </summary>
        public ISimpleListDataProvider DataSourceProvider
        {
            set
            {
                this._provider = value;
            }
        }

        private void ToCueTextBox_Leave(object sender, EventArgs e)
        {
            CueBoxLeave(this._toCueTextBox);
        }


        private void FromCueTextBox_Leave(object sender, EventArgs e)
        {
            CueBoxLeave(this._fromCueTextBox);
        }

        private void CueBoxLeave(CueTextBox tbox)
        {
            // On leaving a box, its text is trimmed and a typed delimiter becomes an empty box. In
            // read-only mode an empty box then shows the delimiter, and finally the order is
            // rechecked.
            tbox.Text = tbox.Text.Trim();
            if (tbox.Text == ALL_DELIMITER)
                tbox.Text = string.Empty;
            if (this.ReadOnly && tbox.Text == string.Empty)
                tbox.Text = ALL_DELIMITER;

            this.InvertRangeOnInvalidSelection();
        }

        private void CueTextBox_Enter(object sender, EventArgs e)
        {
            // SelectAll is posted with BeginInvoke so it runs after the current focus and mouse
            // handling has finished, leaving the whole text selected when the box is entered.
            TextBox tb = sender as TextBox;
            if (tb != null)
                this.BeginInvoke(new Action(() =>
                {
                    tb.SelectAll();
                }));
        }
    }
}
