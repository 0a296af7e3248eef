/*
 * A modal picker that fills a caller's ScriptInfo with a script file's path, the typed description
 * and the file's whole text, but only once btnOK_Click has checked and read the file. The
 * constructor fixes the phase, which sets the title and whether the Ignoreable box counts. Browse
 * only fills the path box. Ignoreable is read from the form afterwards and is never written into
 * the info.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DotNetPluginCommon;

namespace VeldaTor.Classes
{
    /// <summary>
    /// Picks an SQL script file and its description for one phase ("Pre", "Val" or "post"). OK
    /// fills the ScriptInfo with the file's path, the description and the file's text; the info
    /// is left untouched otherwise. Only the validity phase ("Val") shows the Ignoreable box.
    /// </summary>
    public class LoadSqlFile : Form
    {
        #region Constructors (1) 

        public LoadSqlFile(ScriptInfo info, string phase)
        {
            // Checked before InitializeComponent, so a null info fails before any control is
            // built; btnOK_Click later writes into it without a check.
            if (info == null)
                throw new ArgumentNullException("info");
            this.InitializeComponent();
            this._Info = info;
            // The match is exact and case-sensitive: "val" counts as another phase, so the box
            // stays hidden and Ignoreable stays false.
            this._IsValidity = phase == "Val";
            this.chkIgnoreable.Visible = this._IsValidity;
            // Any phase other than "Pre" or "Val", such as "post" or an empty string, gets the
            // third title.
            if (phase == "Pre")
                this.Text = "اسکریپت پیش از ورود اطلاعات";
            else if (this._IsValidity)
                this.Text = "اسکریپت اعتبارسنجی";
            else
                this.Text = "اسکریپت پس از ورود اطلاعات";
        }

        #endregion Constructors 

        /// <summary>
        /// Whether the validity script may be passed over; always false for the other phases.
        /// </summary>
        public bool Ignoreable
        {
            // Tests _IsValidity rather than the box's Visible, which reads false whenever the form
            // itself is not shown.
            get { return this._IsValidity && this.chkIgnoreable.Checked; }
        }

        #region Methods (4) 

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
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.chkIgnoreable = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(366, 15);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Text = "فایل:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(41, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFilePath.Size = new System.Drawing.Size(300, 21);
            this.txtFilePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(10, 11);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(27, 23);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(366, 44);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "توضیحات:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(10, 41);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(331, 21);
            this.txtDescription.TabIndex = 2;
            // 
            // chkIgnoreable
            // 
            this.chkIgnoreable.Location = new System.Drawing.Point(200, 70);
            this.chkIgnoreable.Name = "chkIgnoreable";
            this.chkIgnoreable.Size = new System.Drawing.Size(141, 17);
            this.chkIgnoreable.TabIndex = 3;
            this.chkIgnoreable.Text = "قابل صرف نظر کردن";
            this.chkIgnoreable.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(266, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "تأیید";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(185, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // LoadSqlFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(430, 131);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.chkIgnoreable);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadSqlFile";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog _Dialog = new OpenFileDialog())
            {
                _Dialog.Filter = "SQL Files (*.sql)|*.sql|All Files (*.*)|*.*";
                // If the file dialog is cancelled, the path box keeps whatever was typed there.
                if (_Dialog.ShowDialog(this) == DialogResult.OK)
                    this.txtFilePath.Text = _Dialog.FileName;
            }
        }

        /// <summary>
        /// Without a readable file the dialog stays open with a message.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trim makes a path of only spaces count as empty.
            string _Path = this.txtFilePath.Text.Trim();
            if (_Path == "")
            {
                LanlafenMessageBox.Show("لطفا فایل اسکریپت را انتخاب کنید");
                return;
            }
            // File.Exists is also false for a folder or a path that cannot be reached, so these
            // get the same message.
            if (!File.Exists(_Path))
            {
                LanlafenMessageBox.Show("فایل انتخاب شده وجود ندارد");
                return;
            }

            string _Script;
            try
            {
                // Read errors, such as a locked file, show the exception's message and leave the
                // info unchanged.
                _Script = File.ReadAllText(_Path);
            }
            catch (Exception exc)
            {
                LanlafenMessageBox.Show(exc.Message, "قادر به خواندن فایل نمی باشد");
                return;
            }

            // Reached only after a successful read, so a rejected OK leaves all three fields as
            // they were; the description is stored untrimmed and may be empty.
            this._Info.FilePath = _Path;
            this._Info.Description = this.txtDescription.Text;
            this._Info.ScriptContent = _Script;
            // The OK button has no DialogResult of its own, so the form closes only here, after
            // every check has passed.
            this.DialogResult = DialogResult.OK;
        }

        #endregion Methods 

        #region Fields (3) 

        private IContainer components = null;
        /// <summary>
        /// The caller's object, changed in place on OK.
        /// </summary>
        private ScriptInfo _Info;
        private bool _IsValidity;

        #endregion 

        private Label lblFilePath;
        private TextBox txtFilePath;
        private Button btnBrowse;
        private Label lblDescription;
        private TextBox txtDescription;
        private CheckBox chkIgnoreable;
        private Button btnOK;
        private Button btnCancel;
    }
}
