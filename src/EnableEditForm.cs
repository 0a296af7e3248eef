/*
 * Mirrors one flag of an ExcelConfigureForm. The constructor copies owner.EnableEdit into the
 * check box, and btnOK_Click assigns the box back before closing. Cancel closes without touching
 * the owner.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VeldaTor
{
    /// <summary>
    /// Switches the import-model screen's edit mode (Alt+W there). The check box starts from the
    /// screen's EnableEdit, and OK writes it back.
    /// </summary>
    public class EnableEditForm : Form
    {
        #region Constructors (1) 

        public EnableEditForm(ExcelConfigureForm owner)
        {
            // Checked before any control is built; the owner is read at once and written through
            // again on OK.
            if (owner == null)
                throw new ArgumentNullException("owner");
            this.InitializeComponent();
            this._ConfigureForm = owner;
            this.chkEnableEdit.Checked = owner.EnableEdit;
        }

        #endregion Constructors 

        #region Methods (3) 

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
            this.chkEnableEdit = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkEnableEdit
            // 
            this.chkEnableEdit.Location = new System.Drawing.Point(54, 20);
            this.chkEnableEdit.Name = "chkEnableEdit";
            this.chkEnableEdit.Size = new System.Drawing.Size(156, 17);
            this.chkEnableEdit.TabIndex = 0;
            this.chkEnableEdit.Text = "امکان ویرایش مدل";
            this.chkEnableEdit.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(135, 55);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "تأیید";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(54, 55);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EnableEditForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 90);
            this.Controls.Add(this.chkEnableEdit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnableEditForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ویرایش";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Assigned on every OK, whether the box was changed or not.
            this._ConfigureForm.EnableEdit = this.chkEnableEdit.Checked;
            this.DialogResult = DialogResult.OK;
        }

        #endregion Methods 

        #region Fields (2) 

        private IContainer components = null;
        /// <summary>
        /// The screen whose EnableEdit this dialog reads once and writes once.
        /// </summary>
        private ExcelConfigureForm _ConfigureForm;

        #endregion 

        private CheckBox chkEnableEdit;
        private Button btnOK;
        private Button btnCancel;
    }
}
