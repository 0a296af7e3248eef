/*
 * A dialog whose four properties read straight from its controls, so the caller reads them after
 * OK. The parameterless constructor opens empty with the first type selected. The other
 * constructor copies an AddParameter into the controls and, in edit mode, locks everything except
 * the value. btnOK_Click requires a name and a value. For the date type it also tries
 * PersianDate.Parse and asks the user before it keeps a value that fails.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DotNetPluginCommon;
using FarsiLibrary.Utils;

namespace VeldaTor
{
    /// <summary>
    /// Adds or edits one named parameter: name, value, Persian name and value type. A date value
    /// is typed as a Persian date such as 1393/01/01. Opened with edit true (a run), only the
    /// value can change. The four properties are never null.
    /// </summary>
    public class EditParameterForm : Form
    {
        #region Constructors (2) 

        public EditParameterForm()
        {
            this.InitializeComponent();
            // Selects the first of the three list entries, so a new parameter never starts with an
            // empty ValueType.
            this.cmbValueType.SelectedItem = "متن";
        }

        public EditParameterForm(AddParameter p, bool edit)
        {
            this.InitializeComponent();
            // With a null p the boxes stay empty and, unlike the parameterless constructor, no
            // type is selected, so ValueType returns "" until the user picks one.
            if (p != null)
            {
                this.txtParameter.Text = p.Parameter ?? "";
                this.txtValue.Text = p.Value ?? "";
                this.txtPersianName.Text = p.PersianName ?? "";
                // A type that is not in the list is kept as it is.
                if (!string.IsNullOrEmpty(p.ValueType))
                {
                    // A DropDownList can select only items in its list, so a stored type such as
                    // "Integer" is added first and then returned unchanged by ValueType.
                    if (!this.cmbValueType.Items.Contains(p.ValueType))
                        this.cmbValueType.Items.Add(p.ValueType);
                    this.cmbValueType.SelectedItem = p.ValueType;
                }
            }
            if (edit)
            {
                this.txtParameter.ReadOnly = true;
                this.txtPersianName.ReadOnly = true;
                // A ComboBox has no ReadOnly, so the type is locked by disabling the list.
                this.cmbValueType.Enabled = false;
                // Opens with the focus in the value box, the one input still editable.
                this.ActiveControl = this.txtValue;
            }
        }

        #endregion Constructors 

        /// <summary>
        /// Only the name is trimmed. The value and the Persian name come back as typed, so a value
        /// of spaces passes the check in btnOK_Click.
        /// </summary>
        public string Parameter { get { return this.txtParameter.Text.Trim(); } }
        public string Value { get { return this.txtValue.Text; } }
        public string PersianName { get { return this.txtPersianName.Text; } }
        /// <summary>
        /// SelectedItem is null only when nothing was selected, as with a null p or an empty stored
        /// type.
        /// </summary>
        public string ValueType { get { return this.cmbValueType.SelectedItem == null ? "" : this.cmbValueType.SelectedItem.ToString(); } }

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
            this.lblParameter = new System.Windows.Forms.Label();
            this.txtParameter = new System.Windows.Forms.TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.lblPersianName = new System.Windows.Forms.Label();
            this.txtPersianName = new System.Windows.Forms.TextBox();
            this.lblValueType = new System.Windows.Forms.Label();
            this.cmbValueType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels (right) and inputs (left)
            // 
            this.lblParameter.AutoSize = true;
            this.lblParameter.Location = new System.Drawing.Point(222, 15);
            this.lblParameter.Name = "lblParameter";
            this.lblParameter.Text = "پارامتر:";
            this.txtParameter.Location = new System.Drawing.Point(12, 12);
            this.txtParameter.Name = "txtParameter";
            this.txtParameter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtParameter.Size = new System.Drawing.Size(200, 21);
            this.txtParameter.TabIndex = 0;
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(222, 42);
            this.lblValue.Name = "lblValue";
            this.lblValue.Text = "مقدار:";
            this.txtValue.Location = new System.Drawing.Point(12, 39);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(200, 21);
            this.txtValue.TabIndex = 1;
            this.lblPersianName.AutoSize = true;
            this.lblPersianName.Location = new System.Drawing.Point(222, 69);
            this.lblPersianName.Name = "lblPersianName";
            this.lblPersianName.Text = "نام فارسی:";
            this.txtPersianName.Location = new System.Drawing.Point(12, 66);
            this.txtPersianName.Name = "txtPersianName";
            this.txtPersianName.Size = new System.Drawing.Size(200, 21);
            this.txtPersianName.TabIndex = 2;
            this.lblValueType.AutoSize = true;
            this.lblValueType.Location = new System.Drawing.Point(222, 96);
            this.lblValueType.Name = "lblValueType";
            this.lblValueType.Text = "نوع مقدار:";
            this.cmbValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbValueType.Items.AddRange(new object[] { "متن", "عدد", "تاریخ" });
            this.cmbValueType.Location = new System.Drawing.Point(12, 93);
            this.cmbValueType.Name = "cmbValueType";
            this.cmbValueType.Size = new System.Drawing.Size(200, 21);
            this.cmbValueType.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(137, 127);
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
            this.btnCancel.Location = new System.Drawing.Point(56, 127);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EditParameterForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 162);
            this.Controls.Add(this.lblParameter);
            this.Controls.Add(this.txtParameter);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblPersianName);
            this.Controls.Add(this.txtPersianName);
            this.Controls.Add(this.lblValueType);
            this.Controls.Add(this.cmbValueType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditParameterForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "پارامتر";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Name and value are required, or the dialog stays open with a message. A date that does
        /// not read as a Persian date is kept only if the user confirms it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Goes through the getters, so a name of only spaces counts as empty here.
            if (this.Parameter == "" || this.Value == "")
            {
                LanlafenMessageBox.Show("لطفا نام پارامتر و مقدار آن را وارد کنید");
                return;
            }
            // Compared against the exact list entry, so a type kept from the model that is not in
            // the list never gets the date check.
            if (this.ValueType == "تاریخ")
            {
                try
                {
                    // The result is discarded; the parse only checks the value, and Value keeps
                    // the text as typed.
                    PersianDate.Parse(this.Value);
                }
                catch (Exception)
                {
                    // Only asked, not refused: a model may carry a date type on a row that is not
                    // a date, and in a run the type cannot be changed here.
                    if (LanlafenMessageBox.Show("تاریخ باید به صورت شمسی باشد، مانند 1393/01/01. آیا مقدار به همین صورت ثبت شود؟", "تأییدیه", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        return;
                }
            }
            // Closes the dialog; the caller reads the properties, since nothing is written back
            // into the AddParameter.
            this.DialogResult = DialogResult.OK;
        }

        #endregion Methods 

        #region Fields (1) 

        private IContainer components = null;

        #endregion 

        private Label lblParameter;
        private TextBox txtParameter;
        private Label lblValue;
        private TextBox txtValue;
        private Label lblPersianName;
        private TextBox txtPersianName;
        private Label lblValueType;
        private ComboBox cmbValueType;
        private Button btnOK;
        private Button btnCancel;
    }
}
