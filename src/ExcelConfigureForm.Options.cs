using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using DotNetPluginCommon;
using System.Diagnostics;

namespace VeldaTor
{
    public partial class ExcelConfigureForm : Form
    {
        private void chkSalary_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSalary.Checked)
                SalaryDataBase = 1;
            else
                SalaryDataBase = 0;
            // Switches the connection to the selected database kind, so the table list below is
            // rebuilt from that database's TableFieldInfo.Tables rather than the previous set.
            PrepareConnection(txtXmlFilePath.Text, SalaryDataBase);
            cmbTable.Items.Clear();

            cmbTable.Items.AddRange(TableFieldInfo.Tables);
        }


        private void chkPersianNum_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPersianNum.Checked)
            {
                // EnableEdit guards against writing back while the checkbox is being set
                // programmatically to show the selected field; with no field selected there is
                // nothing to write.
                if (EnableEdit && lstTableFields.SelectedItem != null)
                (lstTableFields.SelectedItem as TableFieldInfo).PersiaNum = 1;
            }
            else
            {
                if (EnableEdit && lstTableFields.SelectedItem != null)
                (lstTableFields.SelectedItem as TableFieldInfo).PersiaNum = 0;
            }
        }

        public bool ExcelBugFix { get { return _ExcelBugFix; } set { _ExcelBugFix = value; } }
        private void chkExcelBugFix_CheckedChanged(object sender, EventArgs e)
        {
            _ExcelBugFix = chkExcelBugFix.Checked;
        }

        private void grdPreprocess_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens the script path held in the second column with its associated program; only
            // allowed while the model is editable.
            if (txtModelName.Enabled)
                Process.Start(grdPreprocess.Rows[e.RowIndex].Cells[1].Value.ToString());
        }

        private void grdValidity_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (txtModelName.Enabled)
                Process.Start(grdValidity.Rows[e.RowIndex].Cells[1].Value.ToString());
        }

        private void grdPost_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (txtModelName.Enabled)
                Process.Start(grdPost.Rows[e.RowIndex].Cells[1].Value.ToString());
        }

        private void btnExcelKill_Click(object sender, EventArgs e)
        {
            if (LanlafenMessageBox.Show("آیا از خروج تمام نمونه های اکسل از حافظه اطمینان دارید؟", "تأییدیه", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Ends every process named EXCEL for the current user, including ones not started
                // by this tool, and any unsaved workbooks in them are lost.
                foreach (Process p in Process.GetProcessesByName("EXCEL"))
                {
                    p.Kill();
                }
                LanlafenMessageBox.Show("انجام شد.");
            }
        }

        private void chkNoOffice_CheckedChanged(object sender, EventArgs e)
        {
            // Only the setting in memory changes here; it is not written to disk until
            // Settings.Save is called.
            Properties.Settings.Default.ExcelLibrary=(chkNoOffice.Checked) ? "ClosedXML" : "Interop";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
