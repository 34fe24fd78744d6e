/*
 * Shows a caption and a text in a small modal dialog that closes itself. Show builds the dialog,
 * starts a Windows Forms timer set to the timeout in milliseconds, then blocks in ShowDialog.
 * ShowDialog runs its own message loop, so the timer ticks even when called from a thread that has
 * no loop. The first tick or OK ends the dialog, and the using block disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NFCALA
{
    /// <summary>
    /// A notice that closes itself after the given time, or at OK. Show returns only once it has
    /// closed, and works from the NFC reader's thread as well as the UI thread.
    /// </summary>
    public class AutoClosingMessageBox : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Text;
        private System.Windows.Forms.Button OK_Btn;
        private System.Windows.Forms.Timer timer_Close;

        private AutoClosingMessageBox(string text, string caption, int timeout)
        {
            InitializeComponent();
            this.Text = caption;
            this.label_Text.Text = text;
            // Interval refuses values below 1, so a timeout of 0 or less throws here, before
            // anything is shown.
            this.timer_Close.Interval = timeout;
            this.timer_Close.Start();
        }

        public static void Show(string text, string caption, int timeout)
        {
            using (var box = new AutoClosingMessageBox(text, caption, timeout))
            {
                box.ShowDialog();
            }
        }

        private void timer_Close_Tick(object sender, EventArgs e)
        {
            timer_Close.Stop();
            Close();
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
            this.components = new System.ComponentModel.Container();
            this.label_Text = new System.Windows.Forms.Label();
            this.OK_Btn = new System.Windows.Forms.Button();
            this.timer_Close = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_Text
            // 
            this.label_Text.AutoSize = true;
            this.label_Text.Location = new System.Drawing.Point(20, 20);
            this.label_Text.Name = "label_Text";
            this.label_Text.TabIndex = 0;
            // 
            // OK_Btn
            // 
            this.OK_Btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_Btn.Location = new System.Drawing.Point(165, 60);
            this.OK_Btn.Name = "OK_Btn";
            this.OK_Btn.Size = new System.Drawing.Size(75, 23);
            this.OK_Btn.TabIndex = 1;
            this.OK_Btn.Text = "OK";
            this.OK_Btn.UseVisualStyleBackColor = true;
            // 
            // timer_Close
            // 
            this.timer_Close.Tick += new System.EventHandler(this.timer_Close_Tick);
            // 
            // AutoClosingMessageBox
            // 
            this.AcceptButton = this.OK_Btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 95);
            this.Controls.Add(this.label_Text);
            this.Controls.Add(this.OK_Btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoClosingMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
