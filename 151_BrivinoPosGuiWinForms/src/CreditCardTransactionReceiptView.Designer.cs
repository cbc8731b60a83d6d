using Brivino.Core.Ui.WinForms;
using System.ComponentModel;
using System.Windows.Forms;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Gui.WinForms
{
    public class CreditCardTransactionReceiptView : Brivino.Pos.Gui.WinForms.PosBaseView<Brivino.Pos.Core.CreditCardTransactionReceipt.CreditCardTransactionReceiptViewModel>, Brivino.Pos.Core.CreditCardTransactionReceipt.ICreditCardTransactionReceiptView
    {
        private IContainer components;

        private Button buttonClose;
        private Label labelResponseMessage;
        private Button buttonPrint;
        private Label labelAmountTitle;
        private Label labelAmount;
        private ComboBox comboBoxPrintOptions;
        private Label label1;
        private Label labelCardInfoTitle;
        private Label labelCardInfo;
        private Button buttonTokenizeCard;
        private PictureBox pictureBox1GreenCheckMark;
        private Label labelCardSaved;
        private Label signatureDeviceLabel;

        public CreditCardTransactionReceiptView()
        {
            InitializeComponent();
        }

        private void TransactionResponseView_Load(object sender, System.EventArgs e)
        {
            labelResponseMessage.Text = ViewModel.ResponseMessage;
            labelAmount.Text = ViewModel.Amount;
            labelCardInfo.Text = ViewModel.CardInfo;
            signatureDeviceLabel.Visible = ViewModel.SignatureDeviceErrorVisible;
        }

        protected override void Bind()
        {
            BindingSource printOptionsSource = new BindingSource
            {
                DataSource = ViewModel.PrintOptions
            };

            CreateBinding(buttonTokenizeCard.DataBindings, "Visible", ViewModel, "SaveCardButtonVisible", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(buttonPrint.DataBindings, "Visible", ViewModel, "PrintReceiptButtonVisible", true, DataSourceUpdateMode.OnPropertyChanged);

            comboBoxPrintOptions.DataSource = printOptionsSource.DataSource;
            comboBoxPrintOptions.DisplayMember = "Description";
            comboBoxPrintOptions.ValueMember = "PrintOption";
            comboBoxPrintOptions.Enabled = ViewModel.EnablePrintOptionComboBox;

            CreateBinding(comboBoxPrintOptions.DataBindings, "SelectedValue", ViewModel, "SelectedPrintOption", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(buttonTokenizeCard.DataBindings, "Enabled", ViewModel, "EnableSaveCard", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(labelCardSaved.DataBindings, "Visible", ViewModel, "CardTokenizedSuccessfully", true, DataSourceUpdateMode.OnPropertyChanged);
            CreateBinding(pictureBox1GreenCheckMark.DataBindings, "Visible", ViewModel, "CardTokenizedSuccessfully", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            ViewModel.PrintReceiptCommand.Execute(this);
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            ViewModel.CloseCommand.Execute(this);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape
                || keyData == (Keys.F4 | Keys.Alt))
            {
                CloseView();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buttonTokenizeCard_Click(object sender, System.EventArgs e)
        {
            ViewModel.TokenizeCardCommand.Execute(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelResponseMessage = new System.Windows.Forms.Label();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.labelAmountTitle = new System.Windows.Forms.Label();
            this.labelAmount = new System.Windows.Forms.Label();
            this.comboBoxPrintOptions = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCardInfoTitle = new System.Windows.Forms.Label();
            this.labelCardInfo = new System.Windows.Forms.Label();
            this.buttonTokenizeCard = new System.Windows.Forms.Button();
            this.pictureBox1GreenCheckMark = new PictureBox();
            this.labelCardSaved = new Label();
            this.signatureDeviceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1GreenCheckMark)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(317, 178);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelResponseMessage
            // 
            this.labelResponseMessage.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelResponseMessage.Location = new System.Drawing.Point(12, 13);
            this.labelResponseMessage.Name = "labelResponseMessage";
            this.labelResponseMessage.Size = new System.Drawing.Size(380, 66);
            this.labelResponseMessage.TabIndex = 2;
            this.labelResponseMessage.Text = "ResponseMessage";
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(225, 178);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(86, 23);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Print Receipt";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelAmountTitle
            // 
            this.labelAmountTitle.AutoSize = true;
            this.labelAmountTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAmountTitle.Location = new System.Drawing.Point(12, 88);
            this.labelAmountTitle.Name = "labelAmountTitle";
            this.labelAmountTitle.Size = new System.Drawing.Size(53, 13);
            this.labelAmountTitle.TabIndex = 6;
            this.labelAmountTitle.Text = "Amount:";
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(134, 88);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(40, 13);
            this.labelAmount.TabIndex = 7;
            this.labelAmount.Text = "$47.10";
            // 
            // comboBoxPrintOptions
            // 
            this.comboBoxPrintOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintOptions.FormattingEnabled = true;
            this.comboBoxPrintOptions.Location = new System.Drawing.Point(12, 179);
            this.comboBoxPrintOptions.Name = "comboBoxPrintOptions";
            this.comboBoxPrintOptions.Size = new System.Drawing.Size(191, 21);
            this.comboBoxPrintOptions.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(12, 161);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Print Options:";
            // 
            // labelCardInfoTitle
            // 
            this.labelCardInfoTitle.AutoSize = true;
            this.labelCardInfoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCardInfoTitle.Location = new System.Drawing.Point(28, 110);
            this.labelCardInfoTitle.Name = "labelCardInfoTitle";
            this.labelCardInfoTitle.Size = new System.Drawing.Size(37, 13);
            this.labelCardInfoTitle.TabIndex = 12;
            this.labelCardInfoTitle.Text = "Card:";
            // 
            // labelCardInfo
            // 
            this.labelCardInfo.AutoSize = true;
            this.labelCardInfo.Location = new System.Drawing.Point(134, 110);
            this.labelCardInfo.Name = "labelCardInfo";
            this.labelCardInfo.Size = new System.Drawing.Size(43, 13);
            this.labelCardInfo.TabIndex = 13;
            this.labelCardInfo.Text = "123654";
            // 
            // buttonTokenizeCard
            // 
            this.buttonTokenizeCard.Location = new System.Drawing.Point(137, 128);
            this.buttonTokenizeCard.Name = "buttonTokenizeCard";
            this.buttonTokenizeCard.Size = new System.Drawing.Size(75, 23);
            this.buttonTokenizeCard.TabIndex = 14;
            this.buttonTokenizeCard.Text = "Save Card";
            this.buttonTokenizeCard.UseVisualStyleBackColor = true;
            this.buttonTokenizeCard.Click += new System.EventHandler(this.buttonTokenizeCard_Click);
            // 
            // pictureBox1GreenCheckMark
            // 
            this.pictureBox1GreenCheckMark.Location = new System.Drawing.Point(218, 132);
            this.pictureBox1GreenCheckMark.Name = "pictureBox1GreenCheckMark";
            this.pictureBox1GreenCheckMark.Size = new System.Drawing.Size(18, 15);
            this.pictureBox1GreenCheckMark.TabIndex = 15;
            this.pictureBox1GreenCheckMark.TabStop = false;
            // 
            // labelCardSaved
            // 
            this.labelCardSaved.AutoSize = true;
            this.labelCardSaved.ForeColor = System.Drawing.Color.Green;
            this.labelCardSaved.Location = new System.Drawing.Point(243, 134);
            this.labelCardSaved.Name = "labelCardSaved";
            this.labelCardSaved.Size = new System.Drawing.Size(61, 13);
            this.labelCardSaved.TabIndex = 16;
            this.labelCardSaved.Text = "Card saved";

            // 
            // signatureDeviceLabel
            // 
            this.signatureDeviceLabel.AutoSize = true;
            this.signatureDeviceLabel.ForeColor = System.Drawing.Color.Red;
            this.signatureDeviceLabel.Location = new System.Drawing.Point(277, 161);
            this.signatureDeviceLabel.Name = "signatureDeviceLabel";
            this.signatureDeviceLabel.Size = new System.Drawing.Size(115, 13);
            this.signatureDeviceLabel.TabIndex = 17;
            this.signatureDeviceLabel.Text = "Signature not captured";

            this.Load += new System.EventHandler(this.TransactionResponseView_Load);
            // 
            // CreditCardTransactionReceiptView
            // 
            this.AcceptButton = this.buttonPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 212);
            this.Controls.Add(signatureDeviceLabel);
            this.Controls.Add(labelCardSaved);
            this.Controls.Add(this.pictureBox1GreenCheckMark);
            this.Controls.Add(this.buttonTokenizeCard);
            this.Controls.Add(this.labelCardInfo);
            this.Controls.Add(this.labelCardInfoTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxPrintOptions);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.labelAmountTitle);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.labelResponseMessage);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreditCardTransactionReceiptView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = BrivinoProductFactory.ApplicationName;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1GreenCheckMark)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
