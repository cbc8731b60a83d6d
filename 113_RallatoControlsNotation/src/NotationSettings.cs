/*
 * A fixed dialog for editing five ink presets, either pen or highlighter depending on whether the
 * title is exactly "Pen Settings". The constructor creates the presets, reads stored presets from
 * the NOTATION section through RegFuncs, lists one description per preset, and loads the first
 * preset into the thickness, tip and color editors. Picking a list row loads that preset into the
 * editors. Changing thickness or tip rewrites the row and the preset, and color changes update the
 * preset's Win32 color. OK writes each preset as "color,thickness,tip" along with the stored
 * selection indexes and then closes; Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.Notation
{
    public class NotationSettings : System.Windows.Forms.Form
    {
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor2;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ultraColorPicker1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private System.Windows.Forms.ListBox listBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;

        /// <summary>
        /// Five presets each. Only the array for the chosen mode is filled in the constructor, so
        /// the other one stays all null.
        /// </summary>
        private InkSettingsDefaults [] penDefaults = new InkSettingsDefaults[5];
        private InkSettingsDefaults [] highlighterDefaults = new InkSettingsDefaults[5];

        /// <summary>
        /// Setting keys under NOTATION, one per preset slot, matched to the preset arrays by index.
        /// </summary>
        private readonly string [] inkPenDefinitions = new string[5];
        private readonly string [] inkHighlightDefinitions = new string[5];
        
        /// <summary>
        /// Indexed by thickness position. CreateDescription reads labels from here, so the order
        /// must match the items added to ultraComboEditor1.
        /// </summary>
        private InkSettings [] penThickness = new InkSettings[4];
        private InkSettings [] penTips = new InkSettings[2];
        /// <summary>
        /// Read from settings in the constructor, so WriteInkSettings writes back the stored selections.
        /// </summary>
        private readonly int m_CurrentlySelectedPen;
        private readonly int m_CurrentlySelectedHighlighter;
        private readonly int m_CurrentlySelectedEraser;
        /// <summary>
        /// UpdateListBoxSelections uses the thickness and tip counts as its bounds, and the loops
        /// use the preset count.
        /// </summary>
        private const int numberOfDefaults = 5;
        private const int numberOfPenThickness = 4;
        private const int numberOfPenTips = 2;
        private bool penOptionsSelected = false; //false if highlighter options are chosen
        public string TitleString { get; set; }

        /// <summary>
        /// titleString must not be null, because CompareTo is called on it. Any title other than
        /// "Pen Settings" selects highlighter mode.
        /// </summary>
        public NotationSettings(string titleString)
        {
            if (titleString.CompareTo("Pen Settings") == 0)
                      penOptionsSelected = true;

            TitleString = titleString;

            // Must run first so the combos and the list box exist before items are added. The
            // "Notation Settings" caption it sets is replaced below by the mode title.
            InitializeComponent();
            // fill in the pen thickness segment
            ultraComboEditor1.Items.Clear();
            // Item order defines thickness positions 0 to 3, matching penThickness.
            ultraComboEditor1.Items.Add("Fine");
            ultraComboEditor1.Items.Add("Medium");
            ultraComboEditor1.Items.Add("Thick");
            ultraComboEditor1.Items.Add("Marker");

            // fill in the pen tip segment
            ultraComboEditor2.Items.Clear();
            // Point is tip 0 (IPT_BALL) and Chisel is tip 1 (IPT_RECTANGLE), matching how the
            // presets store TipPos.
            ultraComboEditor2.Items.Add("Point");
            ultraComboEditor2.Items.Add("Chisel");
            
            // set the pin default values
            // make sure to update inkPenDefinitions when adding
            // more pen settings
            if (penOptionsSelected)
                    {
                // Placeholder objects that ReadInkSettings fills in place rather than replaces.
                // Their values remain only where a stored value is longer than one character but
                // does not split into three parts.
                penDefaults[0] = new InkSettingsDefaults(0, 0, 0);
                penDefaults[1] = new InkSettingsDefaults(0, 1, 0);
                penDefaults[2] = new InkSettingsDefaults(0, 2, 0);
                penDefaults[3] = new InkSettingsDefaults(0, 3, 0);
                penDefaults[4] = new InkSettingsDefaults(0, 3, 1);
                Text = "Pen Settings";
            }
            else
            {
                highlighterDefaults[0] = new InkSettingsDefaults(0, 0, 0);
                highlighterDefaults[1] = new InkSettingsDefaults(0, 1, 0);
                highlighterDefaults[2] = new InkSettingsDefaults(0, 2, 0);
                highlighterDefaults[3] = new InkSettingsDefaults(0, 3, 0);
                highlighterDefaults[4] = new InkSettingsDefaults(0, 3, 1);
                Text = "Highlighter Settings";
            }

            inkPenDefinitions[0] = "INKPENDEF1";
            inkPenDefinitions[1] = "INKPENDEF2";
            inkPenDefinitions[2] = "INKPENDEF3";
            inkPenDefinitions[3] = "INKPENDEF4";
            inkPenDefinitions[4] = "INKPENDEF5";

            inkHighlightDefinitions[0] = "INKHLDEF1";
            inkHighlightDefinitions[1] = "INKHLDEF2";
            inkHighlightDefinitions[2] = "INKHLDEF3";
            inkHighlightDefinitions[3] = "INKHLDEF4";
            inkHighlightDefinitions[4] = "INKHLDEF5";

            // Non-numeric stored text makes Convert.ToInt32 throw FormatException, which fails the
            // constructor.
            m_CurrentlySelectedPen = Convert.ToInt32(RegFuncs.GetAppSettingsString("NOTATION", "CurSelPen", "0"));
            m_CurrentlySelectedHighlighter = Convert.ToInt32(RegFuncs.GetAppSettingsString("NOTATION", "CurSelHL", "0"));
            m_CurrentlySelectedEraser = Convert.ToInt32(RegFuncs.GetAppSettingsString("NOTATION", "CurSelEraser", "0"));

            // set the pen thickness
            penThickness[0] = new InkSettings("Fine", 0);
            penThickness[1] = new InkSettings("Medium", 1);
            penThickness[2] = new InkSettings("Thick", 2);
            penThickness[3] = new InkSettings("Marker", 3);

            // set the pen tips
            penTips[0] = new InkSettings("Point", 0);
            penTips[1] = new InkSettings("Chisel", 0);

            // addd all the predefined pen settings to
            // the list
            ReadInkSettings();

            // One list row per preset, so the list index equals the preset index in every handler
            // below.
            for (int i = 0; i < numberOfDefaults; i++)
            {
                if (penOptionsSelected)
                    listBox1.Items.Add(CreateDescription(penDefaults[i].ThicknessPos, penDefaults[i].TipPos));
                else
                    listBox1.Items.Add(CreateDescription(highlighterDefaults[i].ThicknessPos, highlighterDefaults[i].TipPos));
            }

            // initialize with the first item
            listBox1.SelectedIndex = 0;

            // The editors already hold preset 0 at this point, so these assignments repeat the
            // same values.
            if(penOptionsSelected)
            {
                ultraComboEditor1.SelectedIndex = penDefaults[0].ThicknessPos;
                ultraComboEditor2.SelectedIndex = penDefaults[0].TipPos;
                ultraColorPicker1.ColorWin32 = penDefaults[0].Color;
            }
            else
            {
                ultraComboEditor1.SelectedIndex = highlighterDefaults[0].ThicknessPos;
                ultraComboEditor2.SelectedIndex = highlighterDefaults[0].TipPos;
                ultraColorPicker1.ColorWin32 = highlighterDefaults[0].Color;
            }

            listBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Both combos share UltraComboEditor1_ValueChanged, and the three color events run
        /// identical handlers. The Cancel button is also the form's CancelButton, so Escape closes
        /// the dialog without saving.
        /// </summary>
        private void InitializeComponent() {
            ultraColorPicker1 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ultraComboEditor2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            listBox1 = new System.Windows.Forms.ListBox();
            ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(ultraColorPicker1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraComboEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraComboEditor2)).BeginInit();
            SuspendLayout();
            // 
            // ultraColorPicker1
            // 
            this.ultraColorPicker1.Location = new System.Drawing.Point(16, 168);
            this.ultraColorPicker1.Name = "ultraColorPicker1";
            this.ultraColorPicker1.Size = new System.Drawing.Size(144, 24);
            this.ultraColorPicker1.TabIndex = 7;
            this.ultraColorPicker1.Text = "Control";
            this.ultraColorPicker1.ColorOleChanged += new System.EventHandler(this.UltraColorPicker1_ColorOleChanged);
            this.ultraColorPicker1.ColorWin32Changed += new System.EventHandler(this.UltraColorPicker1_ColorWin32Changed);
            this.ultraColorPicker1.ColorHtmlChanged += new System.EventHandler(this.UltraColorPicker1_ColorHtmlChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(16, 144);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(96, 16);
            this.ultraLabel1.TabIndex = 9;
            this.ultraLabel1.Text = "Color:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(184, 144);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel2.TabIndex = 10;
            this.ultraLabel2.Text = "Thickness:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(336, 144);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(100, 24);
            this.ultraLabel3.TabIndex = 11;
            this.ultraLabel3.Text = "Tip Style:";
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.Location = new System.Drawing.Point(184, 168);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(128, 24);
            this.ultraComboEditor1.TabIndex = 12;
            this.ultraComboEditor1.ValueChanged += new System.EventHandler(this.UltraComboEditor1_ValueChanged);
            // 
            // ultraComboEditor2
            // 
            this.ultraComboEditor2.Location = new System.Drawing.Point(336, 168);
            this.ultraComboEditor2.Name = "ultraComboEditor2";
            this.ultraComboEditor2.Size = new System.Drawing.Size(112, 24);
            this.ultraComboEditor2.TabIndex = 13;
            this.ultraComboEditor2.ValueChanged += new System.EventHandler(this.UltraComboEditor1_ValueChanged);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(288, 208);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(74, 23);
            this.ultraButton1.TabIndex = 14;
            this.ultraButton1.Text = "OK";
            this.ultraButton1.Click += new System.EventHandler(this.Okbutton_click);
            // 
            // ultraButton2
            // 
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(376, 208);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.TabIndex = 15;
            this.ultraButton2.Text = "Cancel";
            this.ultraButton2.Click += new System.EventHandler(this.Cancelbutton_click);
            // 
            // listBox1
            // 
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(16, 32);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(392, 84);
            this.listBox1.TabIndex = 16;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.ListBox_SelectedIndexChanged);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(16, 8);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(96, 16);
            this.ultraLabel4.TabIndex = 17;
            this.ultraLabel4.Text = "Current Pens:";
            // 
            // NotationSettings
            // 
            this.AcceptButton = this.ultraButton1;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.ultraButton2;
            this.ClientSize = new System.Drawing.Size(457, 249);
            this.ControlBox = false;
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.ultraButton2);
            this.Controls.Add(this.ultraButton1);
            this.Controls.Add(this.ultraComboEditor2);
            this.Controls.Add(this.ultraComboEditor1);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraColorPicker1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotationSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Notation Settings";
            ((System.ComponentModel.ISupportInitialize)(ultraColorPicker1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ultraComboEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ultraComboEditor2)).EndInit();
            ResumeLayout(false);

        }

        /// <summary>
        /// Writes only the presets for the active mode, then the three selection indexes read at
        /// construction; always returns true.
        /// </summary>
        public bool WriteInkSettings()
        {
            if (penOptionsSelected)
                WritePenSettings();
            else
                WriteHighlighterSettings();

            //save current values too

            RegFuncs.WriteAppSettings("NOTATION", "CurSelPen", m_CurrentlySelectedPen);
            RegFuncs.WriteAppSettings("NOTATION", "CurSelHL", m_CurrentlySelectedHighlighter);
            RegFuncs.WriteAppSettings("NOTATION", "CurSelEraser", m_CurrentlySelectedEraser);
            
            return true;
        }

        /// <summary>
        /// One key per preset in "color,thickness,tip" form. For example, Color.Red is Win32 255,
        /// so with thickness 0 and tip 0 it is stored as "255,0,0".
        /// </summary>
        public void WritePenSettings()
        {
            for (int i = 0; i < numberOfDefaults; i++)
            {
                string colorStr = penDefaults[i].Color.ToString();
                string thickStr = penDefaults[i].ThicknessPos.ToString();
                string tipStr = penDefaults[i].TipPos.ToString();

                string totalStr = colorStr + "," + thickStr + "," + tipStr;

                RegFuncs.WriteAppSettings("NOTATION", inkPenDefinitions [i], totalStr);
            }
        }

        /// <summary>
        /// Same format as WritePenSettings, under the highlighter keys.
        /// </summary>
        public void WriteHighlighterSettings()
        {
            for (int i = 0; i < numberOfDefaults; i++)
            {
                string colorStr = highlighterDefaults[i].Color.ToString();
                string thickStr = highlighterDefaults[i].ThicknessPos.ToString();
                string tipStr = highlighterDefaults[i].TipPos.ToString();

                string totalStr = colorStr + "," + thickStr + "," + tipStr;

                RegFuncs.WriteAppSettings("NOTATION", inkHighlightDefinitions[i], totalStr);
            }
        }
        /// <summary>
        /// Chooses pen or highlighter by mode, like WriteInkSettings; always returns true.
        /// </summary>
        public bool ReadInkSettings()
        {
            if (penOptionsSelected)
                ReadPenSettings();
            else
                ReadHighlighterSettings();
            return true;
        }
        public bool ReadPenSettings()
        {
            for (int i = 0; i < numberOfDefaults; i++)
            {
                // A stored value of one character or less, such as "0", counts as absent and gives
                // the slot its built-in default.
                string tmpStr = RegFuncs.GetAppSettingsString("NOTATION", inkPenDefinitions[i], "0");
                if (tmpStr.Length > 1)
                {
                    char[] delim = { ',' };

                    // With a limit of 3, any extra commas stay in the tip field. Fewer than three
                    // parts leaves the slot with its placeholder values, and a number above 255
                    // makes Convert.ToByte throw OverflowException.
                    string[] values = tmpStr.Split(delim, 3);

                    if (values.Length == 3)
                    {
                        penDefaults[i].Color = Convert.ToInt32(values[0]);  //colors are always set the same
                        penDefaults[i].ThicknessPos = Convert.ToByte(values[1]);
                        penDefaults[i].TipPos = Convert.ToByte(values[2]);
                    }
                }
                else //no registry value yet...
                { 
                    // Built-in defaults by slot: thicknesses 0 to 3 with the ball tip, then slot 4
                    // repeats thickness 3 with the rectangle tip and a different color.
                    switch (i)
                    {
                        case 0:
                            penDefaults[i].Color = ColorTranslator.ToWin32(Color.Red);
                            penDefaults[i].ThicknessPos = 0;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                            break;
                        case 1:
                            penDefaults[i].Color = ColorTranslator.ToWin32(Color.LimeGreen);
                            penDefaults[i].ThicknessPos = 1;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                            break;
                        case 2:
                            penDefaults[i].Color = ColorTranslator.ToWin32(Color.Blue);
                            penDefaults[i].ThicknessPos = 2;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                            break;
                        case 3:
                            penDefaults[i].Color = ColorTranslator.ToWin32(Color.DimGray);
                            penDefaults[i].ThicknessPos = 3;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                            break;
                        case 4:
                            penDefaults[i].Color = ColorTranslator.ToWin32(Color.Green);
                            penDefaults[i].ThicknessPos = 3;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_RECTANGLE;
                            break;
                        default:
                            penDefaults[i].Color = 255;
                            penDefaults[i].ThicknessPos = 0;
                            penDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                            break;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Joins the thickness and tip labels: (2, 0) gives "Thick Point" and (3, 1) gives "Marker
        /// Chisel". Positions 4 and 5 also read "Marker", and above 5 the result is empty. tipPos
        /// must be 0 or 1, or the penTips lookup throws.
        /// </summary>
        public string CreateDescription(byte thicknessPos, byte tipPos)
        {
            string result = string.Empty;

            if (thicknessPos <= 3)
            {
                result = penThickness[thicknessPos].Description;
                result += " ";
                result += penTips[tipPos].Description;
            }
            else if (thicknessPos == 4 || thicknessPos == 5)
            {
                result = "Marker";
                result += " ";
                result += penTips[tipPos].Description;
            }
            return result;
        }

        /// <summary>
        /// Follows ReadPenSettings for the highlighter keys, with the built-in values supplied by
        /// SetHighlighterDefaults.
        /// </summary>
        public bool ReadHighlighterSettings()
        {
            for (int i = 0; i < numberOfDefaults; i++)
            {
                string tmpStr = RegFuncs.GetAppSettingsString("NOTATION", inkHighlightDefinitions[i], "0");
                if (tmpStr.Length > 1)
                {
                    char[] delim = { ',' };

                    string[] values = tmpStr.Split(delim, 3);

                    if (values.Length == 3)
                    {
                        highlighterDefaults[i].Color = Convert.ToInt32(values[0]);  //colors are always set the same
                        highlighterDefaults[i].ThicknessPos = Convert.ToByte(values[1]);
                        highlighterDefaults[i].TipPos = Convert.ToByte(values[2]);
                    }
                }
                else //no registry value yet...
                {
                    SetHighlighterDefaults(i);                    
                }

            }

            return true;
        }

        /// <summary>
        /// Same slot layout as the pen defaults but with highlighter colors; slot 4 again uses the
        /// rectangle tip.
        /// </summary>
        private void SetHighlighterDefaults(int i)
        {
            switch (i)
            {
                //main colors, chisel for the last one
                case 0:
                    highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Orange);
                    highlighterDefaults[i].ThicknessPos = 0;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                    break;
                case 1:
                    highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Yellow);
                    highlighterDefaults[i].ThicknessPos = 1;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                    break;
                case 2:
                    highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Green);
                    highlighterDefaults[i].ThicknessPos = 2;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                    break;
                case 3:
                    highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Blue);
                    highlighterDefaults[i].ThicknessPos = 3;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                    break;
                case 4:
                    highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Magenta);
                    highlighterDefaults[i].ThicknessPos = 3;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_RECTANGLE;
                    break;
                default:
                    highlighterDefaults[i].Color = 255;
                    highlighterDefaults[i].ThicknessPos = 0;
                    highlighterDefaults[i].TipPos = (int)InkPenTip.IPT_BALL;
                    break;
            }

        }

        /// <summary>
        /// Loads the selected preset into the editors. The combo handlers are detached first so
        /// these assignments cannot call UpdateListBoxSelections and rewrite the row being loaded.
        /// The color handlers stay attached, and they only store the same color back into the same
        /// preset.
        /// </summary>
        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = listBox1.SelectedIndex;

            // An index of -1 means no row is selected and is ignored.
            if (selectedIndex >= 0)
            {
                ultraComboEditor1.ValueChanged -= UltraComboEditor1_ValueChanged;
                ultraComboEditor2.ValueChanged -= UltraComboEditor1_ValueChanged;

                if (penOptionsSelected)
                {
                    ultraComboEditor1.SelectedIndex = penDefaults[selectedIndex].ThicknessPos;
                    ultraComboEditor2.SelectedIndex = penDefaults[selectedIndex].TipPos;
                    ultraColorPicker1.ColorWin32 = penDefaults[selectedIndex].Color;
                }
                else
                {
                    ultraComboEditor1.SelectedIndex = highlighterDefaults[selectedIndex].ThicknessPos;
                    ultraComboEditor2.SelectedIndex = highlighterDefaults[selectedIndex].TipPos;
                    ultraColorPicker1.ColorWin32 = highlighterDefaults[selectedIndex].Color;
                }

                ultraComboEditor1.ValueChanged += UltraComboEditor1_ValueChanged;
                ultraComboEditor2.ValueChanged += UltraComboEditor1_ValueChanged;
            }
        }

        /// <summary>
        /// The edits live only in the preset arrays of this form, so nothing is stored unless OK
        /// runs WriteInkSettings.
        /// </summary>
        private void Okbutton_click(object sender, EventArgs e)
        {
            WriteInkSettings();
            Close();
        }

        private void Cancelbutton_click(object sender, EventArgs e)
        {
            Close();
        }

        private void UltraComboEditor1_ValueChanged(object sender, EventArgs e)
        {
            UpdateListBoxSelections();
        }

        /// <summary>
        /// Rewrites the selected row's text and stores the new thickness and tip in the matching
        /// preset; color is handled separately by the picker handlers.
        /// </summary>
        private void UpdateListBoxSelections()
        {
            int selectedIndex = listBox1.SelectedIndex;
            int size = ultraComboEditor1.SelectedIndex;
            int tip = ultraComboEditor2.SelectedIndex;

            // adhere to limits
            if (size >= 0 && size <= numberOfPenThickness && 
                tip >= 0 && tip < numberOfPenTips)
            {
                // Reached only when both combos have a selection; size 1 with tip 0, for example,
                // gives "Medium Point".
                string newStr = CreateDescription((byte)size, (byte)tip);

                // Removing and then inserting puts the new text at the same index, and the
                // selection is set back to that index below.
                listBox1.Items.RemoveAt(selectedIndex);
                listBox1.Items.Insert(selectedIndex, newStr);
                
                // Detached while reselecting so the editors are not reloaded from the preset,
                // which is only updated after this point and would still hold the old values.
                listBox1.SelectedIndexChanged -= ListBox_SelectedIndexChanged;
                listBox1.SelectedIndex = selectedIndex;
                listBox1.SelectedIndexChanged += ListBox_SelectedIndexChanged;

                if (penOptionsSelected)
                {
                    penDefaults[selectedIndex].ThicknessPos = (byte)size;
                    penDefaults[selectedIndex].TipPos = (byte)tip;
                }
                else
                {
                    highlighterDefaults[selectedIndex].ThicknessPos = (byte)size;
                    highlighterDefaults[selectedIndex].TipPos = (byte)tip;
                }
            }
        }

        /// <summary>
        /// Copies the picker's Win32 color into the preset for the selected row. The other two
        /// color handlers do the same, so any of the three events leaves the same stored value.
        /// </summary>
        private void UltraColorPicker1_ColorHtmlChanged(object sender, System.EventArgs e)
        {
            int selectedIndex = listBox1.SelectedIndex;

            if(penOptionsSelected)
                penDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
            else
                highlighterDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
        }

        /// <summary>
        /// Same update as the HTML color handler.
        /// </summary>
        private void UltraColorPicker1_ColorOleChanged(object sender, System.EventArgs e)
        {
            int selectedIndex = listBox1.SelectedIndex;

            if(penOptionsSelected)
                penDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
            else
                highlighterDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
        }

        /// <summary>
        /// Same update as the HTML color handler.
        /// </summary>
        private void UltraColorPicker1_ColorWin32Changed(object sender, System.EventArgs e)
        {
            int selectedIndex = listBox1.SelectedIndex;

            if(penOptionsSelected)
                penDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
            else
                highlighterDefaults[selectedIndex].Color = ultraColorPicker1.ColorWin32;
        }
    }
}
