using System;
using System.Drawing;
using System.Windows.Forms;

namespace eServicesRegistrationWizard
{
    /// <summary>
    /// The dial-up connection for sending the registration by modem: asks for the number, dials it
    /// through DUNWrapper and waits until the connection stands or fails.
    /// </summary>
    public class Dialup : Form
    {
        public enum ConnectionStatus { NotConnected, Connecting, Connected, Failed }

        private const string EntryName = "eServices Registration";

        private readonly TextBox txtPhone = new TextBox();
        private readonly Label lblStatus = new Label();
        private readonly Button btnDial = new Button();
        private readonly Button btnCancel = new Button();
        private readonly Timer timer = new Timer();

        public Dialup()
        {
            Text = "eServices Registration Wizard - Dial-up";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Controls.Add(new Label { Text = "Phone number:", Location = new Point(10, 14), AutoSize = true });
            txtPhone.Location = new Point(110, 10);
            txtPhone.Width = 195;
            lblStatus.Location = new Point(10, 44);
            lblStatus.Size = new Size(300, 20);
            btnDial.Text = "&Dial";
            btnDial.Location = new Point(150, 75);
            btnDial.Click += btnDial_Click;
            btnCancel.Text = "&Cancel";
            btnCancel.Location = new Point(232, 75);
            btnCancel.Click += (s, e) => { Status = ConnectionStatus.Failed; Close(); };
            Controls.AddRange(new Control[] { txtPhone, lblStatus, btnDial, btnCancel });
            AcceptButton = btnDial;
            timer.Interval = 500;
            timer.Tick += timer_Tick;
        }

        public ConnectionStatus Status { get; private set; }

        private void btnDial_Click(object sender, EventArgs e)
        {
            Status = ConnectionStatus.Connecting;
            lblStatus.Text = "Dialing " + txtPhone.Text + "...";
            btnDial.Enabled = false;
            // The dial is asynchronous: 0 means it started, the state is then polled.
            if (DUNWrapper.DialNumber(txtPhone.Text, EntryName, "", "") != 0)
            {
                Status = ConnectionStatus.Failed;
                Close();
                return;
            }
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            DUNWrapper.RASCONNSTATE state = DUNWrapper.ConnectionState();
            lblStatus.Text = state.ToString();
            if (state == DUNWrapper.RASCONNSTATE.Connected)
                Status = ConnectionStatus.Connected;
            else if (state == DUNWrapper.RASCONNSTATE.Disconnected || state == DUNWrapper.RASCONNSTATE.Nothing)
                Status = ConnectionStatus.Failed;
            else
                return;
            timer.Stop();
            Close();
        }

        /// <summary>Ends the dial-up connection, if this dialer made one.</summary>
        public void HangUp()
        {
            timer.Stop();
            if (Status == ConnectionStatus.Connected || Status == ConnectionStatus.Connecting)
                DUNWrapper.HangUp();
            Status = ConnectionStatus.NotConnected;
        }
    }
}
