/*
 * Modal dialog for composing text with a chosen font and color. The constructor paints its panel
 * with a ten-stop vertical gradient. The properties read and write the text box's color, text and
 * font, and the OK and Cancel buttons set DialogResult so the caller can read the results.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DradaVia.MedVisor
{
	[DesignerCategory("Form")]
	class TextToolDialog : System.Windows.Forms.Form
	{
		public TextToolDialog()
		{
			InitializeComponent();
			// The gradient runs from y=-130.17 to y=319.03, so the 215-pixel-tall panel shows only
			// the part between positions of about 0.29 and 0.77.
			LinearGradientBrush lgb = new LinearGradientBrush(new RectangleF(200.462891f,
				-130.174286f, 1.000000f, 449.204773f),
				Color.White, Color.Black, LinearGradientMode.Vertical);
			ColorBlend cb = new ColorBlend(10);
			cb.Colors = new Color[]
				{
					Color.FromArgb(-7561286),
					Color.FromArgb(-8547663),
					Color.FromArgb(-7890249),
					Color.FromArgb(-6246201),
					Color.FromArgb(-5260080),
					Color.FromArgb(-4799788),
					Color.FromArgb(-5260080),
					Color.FromArgb(-7167043),
					Color.FromArgb(-8416078),
					Color.FromArgb(-8810834)
				};
			// The positions pair one-to-one with the ten colors and must start at 0 and end at 1
			// for InterpolationColors to accept them.
			cb.Positions = new float[]
				{
					0.00000f,
                 0.2337150f,
                 0.3482308f,
                 0.5394737f,
                 0.6303571f,
                 0.6901596f,
                 0.7126555f,
                 0.8287881f,
                 0.9287523f,
                 1.0000000f
				};
			lgb.InterpolationColors = cb;
			panel1.BackBrush = lgb;

		}

		~TextToolDialog()
		{
		}

		public Color TextColor
		{
			get
			{
				return richTextBox1.ForeColor;
			}
			set
			{
				richTextBox1.ForeColor = value;
			}
		}


		public string ComposedText
		{
			get
			{
				return richTextBox1.Text;
			}
		}

		public Font ChosenFont
		{
			get
			{
				return fontDialog1.Font;
			}
			set
			{
				// The font is assigned to the dialog first, so the getter, which reads the dialog,
				// returns what was set.
				fontDialog1.Font = value;
				richTextBox1.Font = fontDialog1.Font;
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// The dialog is seeded with the current text color. Font and color reach the text box
			// only when the user confirms with OK.
			fontDialog1.Color = richTextBox1.ForeColor;
			if (fontDialog1.ShowDialog() == DialogResult.OK)
			{
				richTextBox1.Font = fontDialog1.Font;
				richTextBox1.ForeColor = fontDialog1.Color;
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.richTextBox1 = new System.Windows.Forms.TextBox();
			this.okButton = new DradaVia.MedVisor.SquareButton();
			this.fontButton = new DradaVia.MedVisor.SquareButton();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.cancelButton = new DradaVia.MedVisor.SquareButton();
			this.panel1 = new DradaVia.MedVisor.BackBrushPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.AcceptsReturn = true;
			this.richTextBox1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Location = new System.Drawing.Point(31, 56);
			this.richTextBox1.MaximumSize = new System.Drawing.Size(340, 100);
			this.richTextBox1.Multiline = true;
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.richTextBox1.Size = new System.Drawing.Size(340, 100);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.WordWrap = false;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(227, 178);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(69, 25);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// fontButton
			// 
			this.fontButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.fontButton.Location = new System.Drawing.Point(152, 178);
			this.fontButton.Name = "fontButton";
			this.fontButton.Size = new System.Drawing.Size(69, 25);
			this.fontButton.TabIndex = 2;
			this.fontButton.Text = "Font";
			this.fontButton.Click += new System.EventHandler(this.button2_Click);
			// 
			// fontDialog1
			// 
			this.fontDialog1.FontMustExist = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(302, 178);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(69, 25);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Controls.Add(this.fontButton);
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Controls.Add(this.richTextBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(391, 215);
			this.panel1.TabIndex = 4;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(28, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(345, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Type the text in the box, change the formatting if desired, then click OK.";
			// 
			// TextToolDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(159)))), ((int)(((byte)(186)))));
			this.ClientSize = new System.Drawing.Size(391, 215);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TextToolDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Text";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox richTextBox1;
		private DradaVia.MedVisor.SquareButton okButton;
		private DradaVia.MedVisor.SquareButton fontButton;
		private System.Windows.Forms.FontDialog fontDialog1;
		private DradaVia.MedVisor.SquareButton cancelButton;
		private DradaVia.MedVisor.BackBrushPanel panel1;
		private System.Windows.Forms.Label label1;

	}
}
