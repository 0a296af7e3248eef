namespace VeldaTor
{
    partial class ExcelMapFieldsForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnOK = new System.Windows.Forms.Button();
            this.lstConnections = new System.Windows.Forms.ListBox();
            this.grpConnected = new System.Windows.Forms.GroupBox();
            this.pbxConnected = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstTableFields = new System.Windows.Forms.ListBox();
            this.grpFields = new System.Windows.Forms.GroupBox();
            this.btnFindTable = new System.Windows.Forms.Button();
            this.cmbTable = new System.Windows.Forms.ComboBox();
            this.pbxFactor = new System.Windows.Forms.PictureBox();
            this.btnUnlink = new System.Windows.Forms.Button();
            this.btnLink = new System.Windows.Forms.Button();
            this.grpExcel = new System.Windows.Forms.GroupBox();
            this.lstExcelColumns = new System.Windows.Forms.ListBox();
            this.pbxExcel = new System.Windows.Forms.PictureBox();
            this.grpConnected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxConnected)).BeginInit();
            this.grpFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFactor)).BeginInit();
            this.grpExcel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxExcel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(527, 486);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "تأیید";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lstConnections
            // 
            this.lstConnections.FormattingEnabled = true;
            this.lstConnections.Location = new System.Drawing.Point(10, 20);
            this.lstConnections.Name = "lstConnections";
            this.lstConnections.Size = new System.Drawing.Size(519, 147);
            this.lstConnections.TabIndex = 3;
            this.lstConnections.SelectedIndexChanged += new System.EventHandler(this.lstConnections_SelectedIndexChanged);
            // 
            // grpConnected
            // 
            this.grpConnected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpConnected.Controls.Add(this.lstConnections);
            this.grpConnected.Controls.Add(this.pbxConnected);
            this.grpConnected.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpConnected.Location = new System.Drawing.Point(3, 295);
            this.grpConnected.Name = "grpConnected";
            this.grpConnected.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grpConnected.Size = new System.Drawing.Size(600, 185);
            this.grpConnected.TabIndex = 14;
            this.grpConnected.TabStop = false;
            this.grpConnected.Text = "ارتباطات: ";
            // 
            // pbxConnected
            // 
            this.pbxConnected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxConnected.Image = global::VeldaTor.Properties.Resources.link48;
            this.pbxConnected.Location = new System.Drawing.Point(535, 20);
            this.pbxConnected.Name = "pbxConnected";
            this.pbxConnected.Size = new System.Drawing.Size(48, 48);
            this.pbxConnected.TabIndex = 2;
            this.pbxConnected.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(446, 486);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lstTableFields
            // 
            this.lstTableFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTableFields.FormattingEnabled = true;
            this.lstTableFields.Location = new System.Drawing.Point(10, 59);
            this.lstTableFields.Name = "lstTableFields";
            this.lstTableFields.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstTableFields.Size = new System.Drawing.Size(191, 212);
            this.lstTableFields.TabIndex = 2;
            this.lstTableFields.SelectedIndexChanged += new System.EventHandler(this.lstTableFields_SelectedIndexChanged);
            // 
            // grpFields
            // 
            this.grpFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFields.Controls.Add(this.btnFindTable);
            this.grpFields.Controls.Add(this.cmbTable);
            this.grpFields.Controls.Add(this.lstTableFields);
            this.grpFields.Controls.Add(this.pbxFactor);
            this.grpFields.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpFields.Location = new System.Drawing.Point(329, 3);
            this.grpFields.Name = "grpFields";
            this.grpFields.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grpFields.Size = new System.Drawing.Size(273, 286);
            this.grpFields.TabIndex = 9;
            this.grpFields.TabStop = false;
            this.grpFields.Text = "فیلدها: ";
            // 
            // btnFindTable
            // 
            this.btnFindTable.Image = global::VeldaTor.Properties.Resources.find16;
            this.btnFindTable.Location = new System.Drawing.Point(11, 31);
            this.btnFindTable.Name = "btnFindTable";
            this.btnFindTable.Size = new System.Drawing.Size(23, 22);
            this.btnFindTable.TabIndex = 16;
            this.btnFindTable.UseVisualStyleBackColor = true;
            this.btnFindTable.Click += new System.EventHandler(this.btnFindTable_Click);
            // 
            // cmbTable
            // 
            this.cmbTable.Enabled = false;
            this.cmbTable.FormattingEnabled = true;
            this.cmbTable.Location = new System.Drawing.Point(39, 32);
            this.cmbTable.Name = "cmbTable";
            this.cmbTable.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbTable.Size = new System.Drawing.Size(162, 21);
            this.cmbTable.TabIndex = 3;
            this.cmbTable.SelectedIndexChanged += new System.EventHandler(this.cmbTable_SelectedIndexChanged);
            // 
            // pbxFactor
            // 
            this.pbxFactor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxFactor.Image = global::VeldaTor.Properties.Resources.factorno48;
            this.pbxFactor.Location = new System.Drawing.Point(219, 20);
            this.pbxFactor.Name = "pbxFactor";
            this.pbxFactor.Size = new System.Drawing.Size(48, 48);
            this.pbxFactor.TabIndex = 1;
            this.pbxFactor.TabStop = false;
            // 
            // btnUnlink
            // 
            this.btnUnlink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnlink.Enabled = false;
            this.btnUnlink.Image = global::VeldaTor.Properties.Resources.unlink24;
            this.btnUnlink.Location = new System.Drawing.Point(285, 147);
            this.btnUnlink.Name = "btnUnlink";
            this.btnUnlink.Size = new System.Drawing.Size(35, 36);
            this.btnUnlink.TabIndex = 11;
            this.btnUnlink.UseVisualStyleBackColor = true;
            this.btnUnlink.Click += new System.EventHandler(this.btnUnlink_Click);
            // 
            // btnLink
            // 
            this.btnLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLink.Enabled = false;
            this.btnLink.Image = global::VeldaTor.Properties.Resources.link24;
            this.btnLink.Location = new System.Drawing.Point(285, 105);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new System.Drawing.Size(35, 36);
            this.btnLink.TabIndex = 10;
            this.btnLink.UseVisualStyleBackColor = true;
            this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // grpExcel
            // 
            this.grpExcel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpExcel.Controls.Add(this.lstExcelColumns);
            this.grpExcel.Controls.Add(this.pbxExcel);
            this.grpExcel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpExcel.Location = new System.Drawing.Point(3, 3);
            this.grpExcel.Name = "grpExcel";
            this.grpExcel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grpExcel.Size = new System.Drawing.Size(273, 286);
            this.grpExcel.TabIndex = 15;
            this.grpExcel.TabStop = false;
            this.grpExcel.Text = "ستونهای اکسل: ";
            // 
            // lstExcelColumns
            // 
            this.lstExcelColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstExcelColumns.FormattingEnabled = true;
            this.lstExcelColumns.Location = new System.Drawing.Point(6, 20);
            this.lstExcelColumns.Name = "lstExcelColumns";
            this.lstExcelColumns.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstExcelColumns.Size = new System.Drawing.Size(195, 251);
            this.lstExcelColumns.TabIndex = 3;
            // 
            // pbxExcel
            // 
            this.pbxExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxExcel.ErrorImage = null;
            this.pbxExcel.Image = global::VeldaTor.Properties.Resources.excel48;
            this.pbxExcel.Location = new System.Drawing.Point(208, 20);
            this.pbxExcel.Name = "pbxExcel";
            this.pbxExcel.Size = new System.Drawing.Size(48, 48);
            this.pbxExcel.TabIndex = 1;
            this.pbxExcel.TabStop = false;
            // 
            // ExcelMapFieldsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(606, 513);
            this.Controls.Add(this.grpExcel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpConnected);
            this.Controls.Add(this.btnUnlink);
            this.Controls.Add(this.btnLink);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpFields);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelMapFieldsForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ارتباط ستونهای اکسل با فیلدهای جدول";
            this.Load += new System.EventHandler(this.ExcelMapFieldsForm_Load);
            this.grpConnected.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxConnected)).EndInit();
            this.grpFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxFactor)).EndInit();
            this.grpExcel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxExcel)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListBox lstConnections;
        private System.Windows.Forms.PictureBox pbxConnected;
        private System.Windows.Forms.GroupBox grpConnected;
        private System.Windows.Forms.Button btnUnlink;
        private System.Windows.Forms.Button btnLink;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pbxFactor;
        private System.Windows.Forms.ListBox lstTableFields;
        private System.Windows.Forms.GroupBox grpFields;
        private System.Windows.Forms.ComboBox cmbTable;
        private System.Windows.Forms.Button btnFindTable;
        private System.Windows.Forms.GroupBox grpExcel;
        private System.Windows.Forms.ListBox lstExcelColumns;
        private System.Windows.Forms.PictureBox pbxExcel;
    }
}
