using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Rallato.Shared.Interfaces;

namespace Rallato.Shared.Forms.Pacifiers
{
    /// <summary>
    /// The suite's "please wait" window: its own UI thread shows the title, the label and a progress
    /// bar from Start to End, so that it keeps painting while the caller's thread does the work.
    /// </summary>
    public class GenericPacifier : IGenericPacifier, IDisposable
    {
        private readonly string title;
        private readonly string label;
        private readonly ManualResetEvent shown = new ManualResetEvent(false);
        private Thread thread;
        private Form form;
        private ProgressBar bar;
        private bool ending;

        /// <summary>Raised when the user closes the window before End (the caller stops waiting).</summary>
        public event EventHandler AbortCallBack;

        public GenericPacifier(string title, string label)
        {
            this.title = title;
            this.label = label;
        }

        public void Start()
        {
            if (thread != null)
            {
                return;
            }
            thread = new Thread(Run) { IsBackground = true, Name = "Pacifier" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne();
        }

        public void ReportProgressPercentage(int percent)
        {
            var value = Math.Max(0, Math.Min(100, percent));
            OnForm(() => bar.Value = value);
        }

        public void End()
        {
            if (thread == null)
            {
                return;
            }
            ending = true;
            OnForm(() => form.Close());
            thread.Join();
            thread = null;
        }

        public void Dispose()
        {
            End();
        }

        private void OnForm(Action action)
        {
            var f = form;
            if (f != null && f.IsHandleCreated && !f.IsDisposed)
            {
                f.BeginInvoke(action);
            }
        }

        private void Run()
        {
            try
            {
                form = new Form
                {
                    Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false, TopMost = true,
                    StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(360, 90), ShowInTaskbar = false
                };
                form.Controls.Add(new Label { Text = label, Left = 12, Top = 12, Width = 336, Height = 24 });
                bar = new ProgressBar { Left = 12, Top = 48, Width = 336, Height = 20 };
                form.Controls.Add(bar);
                form.Shown += (s, e) => shown.Set();
                form.FormClosing += (s, e) => { if (!ending) AbortCallBack?.Invoke(this, EventArgs.Empty); };
                Application.Run(form);
            }
            catch (Exception)
            {
                // No window can be shown (no display): the job goes on without one.
            }
            finally
            {
                shown.Set();
                form = null;
            }
        }
    }
}
