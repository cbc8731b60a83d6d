/*
 * Lets only one copy per session run the tray reminder. Main creates a mutex named after the
 * assembly, and only the process that created it runs WebSyncReminderContext; WebSyncForm itself
 * is never shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WebSyncReminder
{
    /// <summary>
    /// Summary description for WebSyncForm.
    /// </summary>
    public class WebSyncForm : Form
    {
        /// <summary>
        /// Static, so the mutex stays referenced while Application.Run blocks and the name stays
        /// held.
        /// </summary>
        private static Mutex mutex;

        public WebSyncForm()
        {
            InitializeComponent();
        }        
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(115, 94);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(648, 648);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "WebSyncForm";
            this.ShowInTaskbar = false;
            this.Text = "WebSync";
        }            
        [STAThread]
        static void Main()
        {
            // Acquire the lock for this machine
            bool bCreatedNew = false;
            string m_id = @"Local\" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

            try
            {
                mutex = new Mutex(false, m_id, out bCreatedNew);
            }
            catch
            {
                Application.Exit();
            }

            if (bCreatedNew == true)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new WebSyncReminderContext());
            }
        }
    }
}
