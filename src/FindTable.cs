/*
 * Copies the combo box's item texts into a private list when built, then rebuilds the list box
 * from that copy through FillList on every change of the search text. OK, Enter (the AcceptButton)
 * and a double-click on the list all run btnOK_Click, which keeps the dialog open with a message
 * while nothing is selected, and otherwise stores the text and closes the dialog with OK. Cancel
 * and Esc close it with Cancel and leave SelectedItem null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DotNetPluginCommon;

namespace VeldaTor
{
    /// <summary>
    /// Lists the tables of a combo box; the search box narrows the list as the user types. OK with
    /// a table selected closes the dialog and leaves the table's name in SelectedItem.
    /// </summary>
    public class FindTable : Form
    {
        #region Constructors (1) 

        public FindTable(ComboBox.ObjectCollection tables)
        {
            this.InitializeComponent();
            // A null collection gives an empty list, and null items are skipped. Only the texts
            // are kept, so later changes to the combo box don't reach this dialog.
            if (tables != null)
                foreach (Object _Table in tables)
                    if (_Table != null)
                        this._Tables.Add(_Table.ToString());
            // An empty filter matches every name, because IndexOf of "" is 0, so the dialog opens
            // with all tables listed and the first one selected.
            this.FillList("");
        }

        #endregion Constructors 

        /// <summary>
        /// The table chosen with OK; null until then.
        /// </summary>
        public string SelectedItem
        {
            get { return this._SelectedItem; }
        }

        #region Methods (5) 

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
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lstTables = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(222, 12);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(50, 13);
            this.lblSearch.Text = "جستجو:";
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(12, 9);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSearch.Size = new System.Drawing.Size(200, 21);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // lstTables
            // 
            this.lstTables.FormattingEnabled = true;
            this.lstTables.Location = new System.Drawing.Point(12, 38);
            this.lstTables.Name = "lstTables";
            this.lstTables.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstTables.Size = new System.Drawing.Size(260, 212);
            this.lstTables.TabIndex = 1;
            this.lstTables.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(197, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "تأیید";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(116, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FindTable
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 293);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lstTables);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindTable";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "جستجوی جدول";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This also happens when the filter matched nothing, since FillList then leaves no
            // selection.
            if (this.lstTables.SelectedItem == null)
            {
                LanlafenMessageBox.Show("لطفا یک جدول انتخاب کنید");
                return;
            }
            this._SelectedItem = this.lstTables.SelectedItem.ToString();
            // Setting DialogResult on a modal form closes it, and ShowDialog returns this value.
            this.DialogResult = DialogResult.OK;
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            this.FillList(this.txtSearch.Text);
        }

        /// <summary>
        /// Shows the tables whose name contains the text, ignoring case, and selects the first one
        /// so that Enter takes it.
        /// </summary>
        private void FillList(string text)
        {
            // After trimming, a search of spaces alone shows every table, and "ab " finds "xab".
            text = text.Trim();
            // BeginUpdate and EndUpdate keep the list from redrawing once for each item that is
            // added.
            this.lstTables.BeginUpdate();
            this.lstTables.Items.Clear();
            foreach (string _Table in this._Tables)
                if (_Table.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    this.lstTables.Items.Add(_Table);
            if (this.lstTables.Items.Count > 0)
                this.lstTables.SelectedIndex = 0;
            this.lstTables.EndUpdate();
        }

        #endregion Methods 

        #region Fields (3) 

        private IContainer components = null;
        private List<string> _Tables = new List<string>();
        private string _SelectedItem;

        #endregion 

        private Label lblSearch;
        private TextBox txtSearch;
        private ListBox lstTables;
        private Button btnOK;
        private Button btnCancel;
    }
}
