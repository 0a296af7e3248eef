/*
 * The caller builds this dialog from one validity result, shows it modally, and then reads
 * _Ignoreable. Stop, Esc and closing the window all leave _Ignoreable false. Continue, which is
 * shown only when the constructor was given ignoreable, sets _Ignoreable to true and closes the
 * dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VeldaTor
{
    /// <summary>
    /// Shows the rows that a validity script returned, with the script's description. For an
    /// ignorable script the user may go on anyway (_Ignoreable becomes true); otherwise the
    /// import can only stop (_Ignoreable stays false).
    /// </summary>
    public class ValidityProcessLog : Form
    {
        #region Constructors (1) 

        public ValidityProcessLog(DataTable rows, string description, bool ignoreable)
        {
            this.InitializeComponent();
            // A null description shows as an empty box.
            this.txtDescription.Text = description ?? "";
            // The grid shows the given table as it is. The grid is read-only and allows no added
            // or deleted rows, so the user can only look at the rows.
            this.grdRows.DataSource = rows;
            this.btnContinue.Visible = ignoreable;
            // With Continue hidden, Stop moves into Continue's place at the right edge, so no gap
            // is left beside it.
            if (!ignoreable)
                this.btnStop.Left = this.btnContinue.Left;
            this.lblMessage.Text = ignoreable
                ? "اسکریپت اعتبارسنجی ردیف های زیر را برگرداند. می توانید ادامه دهید یا ورود اطلاعات را متوقف کنید."
                : "اسکریپت اعتبارسنجی ردیف های زیر را برگرداند. ورود اطلاعات متوقف می شود.";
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
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.grdRows = new System.Windows.Forms.DataGridView();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdRows)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(12, 12);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.Size = new System.Drawing.Size(536, 21);
            this.txtDescription.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(12, 40);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(536, 16);
            // 
            // grdRows
            // 
            this.grdRows.AllowUserToAddRows = false;
            this.grdRows.AllowUserToDeleteRows = false;
            this.grdRows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grdRows.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdRows.Location = new System.Drawing.Point(12, 60);
            this.grdRows.Name = "grdRows";
            this.grdRows.ReadOnly = true;
            this.grdRows.Size = new System.Drawing.Size(536, 260);
            this.grdRows.TabIndex = 0;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.Location = new System.Drawing.Point(473, 330);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(75, 23);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "ادامه";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStop.Location = new System.Drawing.Point(392, 330);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "توقف";
            this.btnStop.UseVisualStyleBackColor = true;
            // 
            // ValidityProcessLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnStop;
            this.ClientSize = new System.Drawing.Size(560, 363);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.grdRows);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnStop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidityProcessLog";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "نتیجه اعتبارسنجی";
            ((System.ComponentModel.ISupportInitialize)(this.grdRows)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnContinue_Click(object sender, EventArgs e)
        {
            this._Ignoreable = true;
            this.DialogResult = DialogResult.OK;
        }

        #endregion Methods 

        #region Fields (2) 

        /// <summary>
        /// True only when the user chose to go on past an ignorable script.
        /// </summary>
        public bool _Ignoreable;
        private IContainer components = null;

        #endregion 

        private TextBox txtDescription;
        private Label lblMessage;
        private DataGridView grdRows;
        private Button btnContinue;
        private Button btnStop;
    }
}
