/*
 * Lets the user link spreadsheet column headers to the fields of a table by setting each
 * TableFieldInfo's ExcelColumn and SourceType, then hands the table name and field list back to
 * the owning ExcelConfigureForm when OK is pressed. The constructor fills the field list, and Load
 * builds the column list, fills the table combo and draws the connection entries. Link and Unlink
 * change the selected field and rebuild the "column = field" entries. Selecting a connection or a
 * field selects the matching items in the other lists through their change handlers. _fields is
 * the caller's own list object, so clearing or filling it here changes the caller's list too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace VeldaTor
{
    public partial class ExcelMapFieldsForm : Form
    {
        List<TableFieldInfo> _fields;
        ExcelConfigureForm _owner;
        int _ExcelColumnsCount ;
        List<string> Mapped = new List<string>();
        public ExcelMapFieldsForm(int ExcelColumnsCount, List<TableFieldInfo > fields, ExcelConfigureForm owner)
        {
            InitializeComponent();
            _ExcelColumnsCount = ExcelColumnsCount;
            _fields = fields;
            _owner = owner;
            // The combo has no items yet (Load adds them), so this only shows the owner's table
            // name as text.
            cmbTable.Text = _owner.Tablename;
            foreach (TableFieldInfo f in _fields)
                lstTableFields.Items.Add(f);
        }

        private void btnLink_Click(object sender, EventArgs e)
        {
            // The chosen column is taken from the list's Text, so both a column and a field must
            // be selected.
            if (lstExcelColumns.SelectedIndex != -1 &&
                lstTableFields.SelectedIndex != -1)
            {
                (lstTableFields.SelectedItem as TableFieldInfo).ExcelColumn = lstExcelColumns.Text;
                (lstTableFields.SelectedItem as TableFieldInfo).SourceType = ColumnSourceType.Excel;
                btnLink.Enabled = false;
                btnUnlink.Enabled = true;
                UpdateConnections();
            }
        }

        /// <summary>
        /// Matching the whole "column = field name" entry keeps column "A" from selecting an
        /// "AB = ..." entry, and a field from selecting another field's entry on the same column.
        /// </summary>
        private void ActivateCorrespondingConnection()
        {
            for (int i = 0; i < lstConnections.Items.Count; i++)
            {
                if (lstConnections.Items[i].ToString() == lstExcelColumns.Text + " = " + lstTableFields.Text)
                {
                    lstConnections.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Each entry reads "column = field name". The parsing in
        /// lstConnections_SelectedIndexChanged and the whole-entry match above both depend on this
        /// format. Fields with a null or empty column are left out.
        /// </summary>
        private void UpdateConnections()
        {
            lstConnections.Items.Clear();
            foreach (TableFieldInfo info in lstTableFields.Items)
            {
                if (!string.IsNullOrEmpty(info.ExcelColumn))
                {
                    lstConnections.Items.Add(info.ExcelColumn + " = " + info.Name);
                }
            }
        }
        private void lstExcelColumns_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        string[] items;
        private void lstConnections_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (lstConnections.SelectedIndex != -1)
            {
                // The separator matches the " = " written by UpdateConnections, so a well-formed
                // entry yields exactly two parts.
                items = lstConnections.Text.Split(new string[]{" = "},StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 2)
                {
                    // Setting a ListBox's Text selects the item with that text. Selecting the
                    // field raises lstTableFields_SelectedIndexChanged, which sets the Link/Unlink
                    // buttons.
                    lstExcelColumns.Text = items[0];
                    lstTableFields.Text = items[1];
                }
            }
        }
        /// <summary>
        /// A longer header is greater ("AA" beats "Z"). Equal lengths are compared letter by
        /// letter, and equal headers return false.
        /// </summary>
        private bool IsExcelColumnGreaterThan(string strColumn1, string strColumn2)
        {
            if (strColumn1.Length > strColumn2.Length)
            {
                return true;
            }
            else
            {
                if (strColumn1.Length < strColumn2.Length)
                {
                    return false;
                }
                for (int i = 0; i < strColumn1.Length; i++)
                {
                    if (strColumn1[i] > strColumn2[i])
                    {
                        return true;
                    }
                    if (strColumn1[i] < strColumn2[i])
                    {
                        return false;
                    }
                }
                return false;
            }
        }
        private void ExcelMapFieldsForm_Load(object sender, EventArgs e)
        {
            foreach (TableFieldInfo info in lstTableFields.Items)
            {
                // A null ExcelColumn passes this test too, but it is dropped by the IsNullOrEmpty
                // check in the next loop.
                if (info.ExcelColumn != "")
                {
                    Mapped.Add(info.ExcelColumn);

                }
            }

            // Starting at "A" means at least one column is listed even when nothing is mapped.
            string MaxStr = "A";
            foreach (string x in Mapped)
            {
                    if(!string.IsNullOrEmpty(x))
                    {
                        if (x.Length > 0)
                        {
                            if (IsExcelColumnGreaterThan(x, MaxStr))
                            {
                                MaxStr = x;
                            }

                        }
                    }
                }

            int MaxColumnCount  ;
            if (MaxStr.Length == 1)
            {
                MaxColumnCount = MaxStr[0] - 'A' + 1;
            }
            else
            {
                // Two-letter headers are counted through the end of their first letter's block:
                // "AB" gives 1*26+26 = 52, enough to list up to "AZ".
                MaxColumnCount = (MaxStr[0] - 'A' + 1) * 26 + 26;
            }

            // The list is made long enough for both the passed count and every header already
            // mapped, so a saved mapping can still be selected.
            _ExcelColumnsCount = Math.Max(MaxColumnCount, _ExcelColumnsCount);

            for (int i = 0; i < _ExcelColumnsCount; i++)
            {
                lstExcelColumns.Items.Add(VeldaTor.ColumnIndexToColumnHeader(i));
            }

            cmbTable.Items.Clear();
            cmbTable.Items.AddRange(TableFieldInfo.Tables);
            UpdateConnections();

        }

        private void btnFindTable_Click(object sender, EventArgs e)
        {
            using (FindTable f = new FindTable(cmbTable.Items))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // _fields is cleared before the selection changes, because FillFieldsList only
                    // adds fields when _fields is empty. FillFieldsFromlst then copies the new
                    // table's fields back into _fields.
                    OldTableName = cmbTable.Text;
                    _fields.Clear(); 
                    cmbTable.SelectedItem = f.SelectedItem;
                    FillFieldsFromlst();
                    // Connections for the previous table no longer apply.
                    lstConnections.Items.Clear();
               
                    btnLink.Enabled = true;
                    btnUnlink.Enabled = false;
                }
            }
        }
        /// <summary>
        /// cmbTable is disabled in the designer, so this runs when btnFindTable_Click sets the
        /// selection in code.
        /// </summary>
        private void cmbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstTableFields.Items.Clear();
            FillFieldsList(cmbTable.Text);

        }
        private void FillFieldsList(string TableName)
        {
            
            TableFieldInfo[] Infos = TableFieldInfo.GetFieldsNameType(TableName);
            // While _fields still holds entries, the field list is left empty after the clear in
            // cmbTable_SelectedIndexChanged.
            if (_fields.Count == 0)
            {
                foreach (TableFieldInfo info in Infos)
                {

                    lstTableFields.Items.Add(info);
                }
            }

        }
        string OldTableName;
        public void FillFieldsFromlst()
        {
            if (_fields.Count == 0)
            {
            foreach (TableFieldInfo info in lstTableFields.Items)
            {
                _fields.Add(info);
            }
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK's DialogResult is OK, so the form closes after this hands the table name and
            // the shared field list to the owner.
            _owner.Tablename = cmbTable.Text;
            _owner.FieldsFromlst = _fields;
        }

        private void btnUnlink_Click(object sender, EventArgs e)
        {
            if (lstExcelColumns.SelectedIndex != -1 &&
                lstTableFields.SelectedIndex != -1)
            {
                TableFieldInfo info = lstTableFields.SelectedItem as TableFieldInfo;
                info.ExcelColumn = "";
                info.SourceType = ColumnSourceType.DefaultValue;
                // Clearing the field selection runs lstTableFields_SelectedIndexChanged, which
                // disables both buttons. The lines below then turn Link back on.
                lstExcelColumns.SelectedIndex = -1;
                lstTableFields.SelectedIndex = -1;
                btnLink.Enabled = true;
                btnUnlink.Enabled = false;
                UpdateConnections();
            }
        }


        /// <summary>
        /// btnCancel's DialogResult closes the form. Links already made stay on the TableFieldInfo
        /// objects.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        private void lstTableFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTableFields.SelectedIndex == -1)
            {
                btnLink.Enabled = btnUnlink.Enabled = false;
                return;
            }

            // A field is treated as linked only if its column appears in the column list.
            // Otherwise the selections below are cleared and Link is offered.
            foreach (object o in lstExcelColumns.Items)
                if (o.ToString() == (lstTableFields.SelectedItem as TableFieldInfo).ExcelColumn)
                {
                    lstExcelColumns.SelectedItem = o;
                    btnUnlink.Enabled = true;
                    btnLink.Enabled = false;
                    ActivateCorrespondingConnection();
                    return;
                }
            lstExcelColumns.SelectedIndex = -1;
            btnLink.Enabled = true;
            btnUnlink.Enabled = false;
            lstConnections.SelectedIndex = -1;
        }
    }
}
