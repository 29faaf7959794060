/*
 * Borderless splash form that starts at half opacity, fades in to fully opaque and back out to
 * transparent on a 60 ms timer, then stops the timer and closes itself. The fadeIn and fadeOut
 * flags encode three phases: fading in, fading out, and done once both are false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TORTEZA.FileSystemUIComponent.View
{
    public class Splash : Form
    {
        Timer m_objTimer = null;

        private bool fadeIn = true;
        private bool fadeOut = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Splash
        /// </summary>
        public Splash()
        {
            // The timer is created first because SetAndStartTimer and OnVisibleChanged both use
            // it. The Common instance is not kept, so only the effects of its constructor matter.
            try
            {
                m_objTimer = new Timer();

                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.Opacity = 0.5;
                InitializeComponent();
                SetAndStartTimer();
                new Common();
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// LogError
        /// </summary>
        /// <param name="p_objExc"></param>
        private void LogError(Exception p_objExc)
        {
            if (null != p_objExc)
            {
                Common.LogFile.Error(p_objExc.Message);
                Common.LogFile.Error(p_objExc.StackTrace);
            }
        }

        /// <summary>
        /// SetAndStartTimer
        /// </summary>
        private void SetAndStartTimer()
        {
            try
            {
                // At 60 ms per tick and 0.02 per step, rising from 0.5 to 1 takes about 25 ticks,
                // roughly 1.5 seconds. Falling from 1 to 0 takes about 50 ticks, roughly 3
                // seconds.
                m_objTimer.Interval = 60;
                m_objTimer.Tick += new EventHandler(m_objTimer_Tick);
                m_objTimer.Start();
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// m_objTimer_Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A phase changes on the tick after its limit is reached, not on the tick that
                // reaches it.
                if (fadeIn)
                {
                    if (this.Opacity < 1)
                    {
                        this.Opacity += 0.02;
                    }
                    else
                    {
                        this.fadeIn = false;
                        this.fadeOut = true;
                    }
                }
                else if (fadeOut)
                {
                    if (this.Opacity > 0)
                    {
                        this.Opacity -= 0.02;
                    }
                    else
                    {
                        this.fadeOut = false;
                    }
                }

                // Both flags false means the fade-out has finished; the timer is stopped before
                // Close so no further tick runs against the closing form.
                if (!fadeIn && !fadeOut)
                {
                    m_objTimer.Stop();
                    this.Close();
                }
            }
            catch (Exception p_objExc)
            {
                LogError(p_objExc);
            }
        }

        /// <summary>
        /// Runs the fade timer only while the splash is shown.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Pauses the timer while the form is hidden and resumes it when shown again, but never
            // restarts it once both fades are done.
            m_objTimer.Enabled = this.Visible && (fadeIn || fadeOut);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged
        /// resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::TORTEZA.FileSystemUIComponent.Properties.Resources.attach_466;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(347, 179);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Splash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.ResumeLayout(false);

        }

    }
}
