/*
 * Drives the wave output level from a 0–100 slider plus a mute toggle. Dragging or pressing the
 * slider clears mute, and the mute button flips it. Either path then updates the button image and
 * tooltip and pushes the level through SetVolume. The mute flag is static, so every VolumeControl
 * reads and writes the same value.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls.Presenter;
using System.ComponentModel;
using System.Drawing;

namespace Rallato.Controls.Presenter
{
    /// <summary>
    /// Volume slider with a mute button for the wave output.
    /// </summary>
    public class VolumeControl : UserControl
    {
        private static readonly Color VolumeBackgroundColor = ColorTranslator.FromHtml("#7B90AF");
        /// <summary>
        /// Static, so one instance's mute also makes any other instance's next SetVolume send zero.
        /// </summary>
        private static bool m_muted;

        public VolumeControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.trackBar1.BackColor = VolumeControl.VolumeBackgroundColor;
            this.muteButton.FlatAppearance.BorderSize = 0;
            this.muteButton.FlatStyle = FlatStyle.Flat;
            this.muteButton.BackgroundImage = Rallato.Controls.Presenter.Properties.Resources.Unmute;
            this.muteButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.BackColor = VolumeControl.VolumeBackgroundColor;

        }

        private void SetMutePicture(bool muted)
        {
            this.muteButton.BackgroundImage =
                muted 
                ? Rallato.Controls.Presenter.Properties.Resources.mute
                : Rallato.Controls.Presenter.Properties.Resources.Unmute;
        }

        private void SetVolume()
        {
            // The slider value (0–100 from the designer's Maximum) maps onto 0–65535 with integer
            // division: 50 gives 65535*50/100 = 32767. While muted the slider keeps its position,
            // so unmuting restores the earlier level.
            uint wVol = (uint)(ushort.MaxValue * (VolumeControl.m_muted ? 0 : this.trackBar1.Value) / 100);
            // Shifts bind tighter than & and |, so this is (wVol << 16) | (wVol & 0xffff): the
            // same level fills both 16-bit halves, e.g. 32767 becomes 0x7FFF7FFF.
            UInt32 vol = (wVol << 16 | wVol & 0xffff);
            NativeMethods.WaveOutSetVolume(IntPtr.Zero, vol);
        }

        private void SetMuteToolTip(bool isMuted)
        {
            // The tooltip names the action a click will take, so a muted control offers "Unmute".
            this.muteToolTip.SetToolTip(this.muteButton, isMuted ? "Unmute" : "Mute");
        
        }

        /// <summary>
        /// Moving the slider always ends mute before the new level is applied.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            VolumeControl.m_muted = false;
            this.SetVolume();
            this.SetMutePicture(VolumeControl.m_muted);
            this.SetMuteToolTip(VolumeControl.m_muted);
        }

        private void muteButton_Click(object sender, EventArgs e)
        {
            // Only here can mute be switched on; the volume is resent after the visuals update.
            VolumeControl.m_muted = !VolumeControl.m_muted;
            this.SetMutePicture(VolumeControl.m_muted);
            this.SetMuteToolTip(VolumeControl.m_muted);
            this.SetVolume();
        }

        private void trackBar1_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the slider also unmutes, even if the value does not change.
            VolumeControl.m_muted = false;
            this.SetVolume();
            this.SetMutePicture(VolumeControl.m_muted);
            this.SetMuteToolTip(VolumeControl.m_muted);
        }
        #region Copnonents

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    // components owns the tooltip, so disposing it releases the tooltip too.
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBar1 = new NoFocusTrackBar();
            this.muteButton = new System.Windows.Forms.Button();
            this.muteToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(28, 3);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(109, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 100;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
            // 
            // muteButton
            // 
            this.muteButton.Location = new System.Drawing.Point(0, 0);
            this.muteButton.Name = "muteButton";
            this.muteButton.Size = new System.Drawing.Size(30, 30);
            this.muteButton.TabIndex = 1;
            this.muteToolTip.SetToolTip(this.muteButton, "Mute");
            this.muteButton.UseVisualStyleBackColor = true;
            this.muteButton.Click += new System.EventHandler(this.muteButton_Click);
            // 
            // VolumeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.muteButton);
            this.Controls.Add(this.trackBar1);
            this.Name = "VolumeControl";
            this.Size = new System.Drawing.Size(140, 30);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private System.ComponentModel.IContainer components;
        private NoFocusTrackBar trackBar1;
        private System.Windows.Forms.Button muteButton;
        private System.Windows.Forms.ToolTip muteToolTip;

        #endregion
    }
}
