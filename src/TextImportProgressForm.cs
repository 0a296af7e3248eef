/*
 * Keeps one static wait window for the whole process. ShowWaitMessage makes it on first use, or
 * again after it was disposed, then shows, raises and paints it. HideWaitMessage only hides it, so
 * the next ShowWaitMessage reuses the same window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VeldaTor
{
    /// <summary>
    /// A small modeless "please wait" window shown while a text file is read. One window is kept
    /// and reused; hiding it when it is not shown does nothing.
    /// </summary>
    public class TextImportProgressForm : Form
    {
        #region Constructors (1) 

        /// <summary>
        /// The constructor is private, so the window is only made through ShowWaitMessage and stays
        /// the single shared instance.
        /// </summary>
        private TextImportProgressForm()
        {
            this.InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (4) 

        /// <summary>
        /// Shows the window and paints it at once, since the caller keeps the UI thread busy.
        /// </summary>
        public static void ShowWaitMessage()
        {
            // A disposed form can't be shown again, so a new one takes its place.
            if (_WaitForm == null || _WaitForm.IsDisposed)
                _WaitForm = new TextImportProgressForm();
            if (!_WaitForm.Visible)
                _WaitForm.Show();
            _WaitForm.BringToFront();
            _WaitForm.Refresh();
            // DoEvents handles the pending window messages before the caller's long work starts,
            // so the window is drawn and not left blank.
            Application.DoEvents();
        }

        public static void HideWaitMessage()
        {
            // Hide, not Close, keeps the window alive for reuse.
            if (_WaitForm != null && !_WaitForm.IsDisposed && _WaitForm.Visible)
                _WaitForm.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWait.Name = "lblWait";
            this.lblWait.Text = "لطفا صبر کنید...";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextImportProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 60);
            this.ControlBox = false;
            this.Controls.Add(this.lblWait);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextImportProgressForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ورود فایل متنی";
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Methods 

        #region Fields (2) 

        private static TextImportProgressForm _WaitForm;
        private IContainer components = null;

        #endregion 

        private Label lblWait;
    }
}
