/*
 * Loads a saved import model from XML into the configuration form, previews a sample workbook in
 * grdExcel, and on confirmation validates the settings, writes the model and records its path in a
 * recent-files registry list. ExcelConfigureForm_Load restores persisted settings, reads the
 * model's import properties, script grids and field mappings, then sizes cmbExcel from the widest
 * mapped column. LoadIntoGrid fills grdExcel either through an external driver process that writes
 * a temporary text file or through Excel automation, and the sample-sheet controls call it
 * whenever the chosen sheet changes. btnOK_Click runs its checks in order, calls ExportXml only
 * when they all pass, and saves settings last, while FieldsFromlst is the field list shared with
 * the mapping and table-finding dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Linq;
using DotNetPluginCommon;

namespace VeldaTor
{
    public partial class ExcelConfigureForm : System.Windows.Forms.Form
    {
        #region ExcelConfigure_In_Load
        /// <summary>
        /// Builds the form's state from persisted settings and the model file named by
        /// VeldaTorSettings.FilePath. Any exception while parsing the model resets the four option
        /// combos to their first items and shows the exception text, but the column list in
        /// cmbExcel is still built afterwards from whatever fields reached lstTableFields.
        /// </summary>
        private void ExcelConfigureForm_Load(object sender, EventArgs e)
        {
            // Restores the preview, row-limit, skip-row, sheet-index and log controls before
            // anything else reads them; LoadIntoGrid, called through LoadFile below, reads the
            // limit controls.
            LoadSettings();
            txtXmlFilePath.Text = VeldaTorSettings.FilePath;
            ReadXmlFile(txtXmlFilePath.Text);
            cmbTable.Items.Clear();
            // cmbTable is offered every table name TableFieldInfo.Tables returns, so a saved table
            // name can be picked or matched below.
            cmbTable.Items.AddRange(TableFieldInfo.Tables);
            // Fields are gathered here first and moved into lstTableFields only after all Table
            // nodes are parsed, so a failure part-way leaves the list untouched.
            List<TableFieldInfo> FieldsFromXml = new List<TableFieldInfo>();
            // An empty model path skips all XML parsing; the form then opens with only the
            // settings and an empty field list.
            if (txtXmlFilePath.Text != "")
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(txtXmlFilePath.Text);
                    XmlNode nodes = doc.DocumentElement;
                    // ModelName is required in every ImportProperties node, while SalaryDataBase
                    // and ExcelBugFix are optional; a missing SalaryDataBase leaves the field and
                    // its checkbox as they were.
                    foreach (XmlNode node in nodes.SelectNodes("ImportProperties"))
                    {
                        txtModelName.Text = node["ModelName"].InnerText;
                        if (node.SelectNodes("SalaryDataBase").Count != 0)
                        {
                            SalaryDataBase = Int32.Parse(node["SalaryDataBase"].InnerText);
                            // Any non-zero value ticks chkSalary; for example 2 is treated the
                            // same as 1.
                            if (SalaryDataBase == 0)
                            {
                                chkSalary.Checked = false;
                            }
                            else
                            {
                                chkSalary.Checked = true;
                            }
                        }
                        // ExcelBugFix defaults to true when the element is absent; chkExcelBugFix
                        // is only updated when the element is present, and then only the value 1
                        // counts as true.
                        ExcelBugFix = true;
                        if (node.SelectNodes("ExcelBugFix").Count != 0)
                        {
                            ExcelBugFix = int.Parse(node["ExcelBugFix"].InnerText) == 1;
                            chkExcelBugFix.Checked = ExcelBugFix;
                        }
                    }
                    // A second pass over the same nodes handles the file-type settings; when a
                    // node has no Type element the combos fall back to fixed defaults instead of
                    // keeping earlier values.
                    foreach (XmlNode node in nodes.SelectNodes("ImportProperties"))
                    {
                        if (node.SelectNodes("Type").Count != 0)
                        {
                            strType = node["Type"].InnerText;
                            // Once Type exists, Delimiter, Encoding, TextType and TextSep are read
                            // unconditionally, so a model that has Type but lacks any of them
                            // throws and lands in the catch below.
                            strDelimiter = node["Delimiter"].InnerText;
                            strEncoding = node["Encoding"].InnerText;
                            strTextType = node["TextType"].InnerText;
                            strTextSep = node["TextSep"].InnerText;
                            cmbType.SelectedItem = strType;
                            cmbEncoding.SelectedItem = strEncoding;
                            cmbTextType.SelectedItem = strTextType;
                            // Only for this type value are the saved delimiter or the per-column
                            // lengths restored, depending on which text-type option cmbTextType
                            // now shows; for any other type they stay only in the str fields.
                            if (strType == "متنی")
                            {
                                if (cmbTextType.Text == "با جدا کننده")
                                {
                                    cmbDelimiter.Text = strDelimiter;
                                }
                                if (cmbTextType.Text == "اندازه ثابت")
                                {
                                    txtSep.Text = strTextSep;
                                }
                            }
                        }
                        else
                        {
                            cmbType.SelectedItem = "اکسل";
                            cmbDelimiter.SelectedItem = "Comma";
                            cmbEncoding.SelectedItem = "ANSI";
                            cmbTextType.SelectedItem = "با جدا کننده";
                        }
                    }
                    // Control visibility is decided from the combos' displayed text after the
                    // assignments above, so a saved value that is not one of the combo's items
                    // leaves the type branch unselected and hides the delimiter, encoding and
                    // width controls.
                    if (cmbType.Text == "متنی")
                    {
                        cmbEncoding.Visible = true;
                        lblEncoding.Visible = true;
                        cmbTextType.Visible = true;
                        // The two text-type options are mutually exclusive: one shows the
                        // delimiter combo, the other shows txtSep with btnRefresh for per-column
                        // lengths.
                        if (cmbTextType.Text == "با جدا کننده")
                        {
                            cmbDelimiter.Visible = true;
                            lblSep.Visible = true;
                            txtSep.Visible = false;
                            btnRefresh.Visible = false;
                        }
                        if (cmbTextType.Text == "اندازه ثابت")
                        {
                            cmbDelimiter.Visible = false;
                            lblSep.Visible = false;
                            txtSep.Visible = true;
                            btnRefresh.Visible = true;
                        }
                    }
                    else
                    {
                        cmbDelimiter.Visible = false;
                        cmbEncoding.Visible = false;
                        lblSep.Visible = false;
                        lblEncoding.Visible = false;
                        cmbTextType.Visible = false;
                        txtSep.Visible = false;
                        btnRefresh.Visible = false;
                    }
                    // When a preview file was handed to the form, it is loaded right away and the
                    // sample-file picker is locked so the user cannot swap it.
                    if (!String.IsNullOrEmpty(_PreviewFile))
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // DoEvents lets the wait cursor appear before LoadFile blocks the UI
                        // thread.
                        System.Windows.Forms.Application.DoEvents();
                        LoadFile(_PreviewFile);
                        if (!string.IsNullOrEmpty(_TextFile))
                        {
                            txtSampleFilePath.Text = _TextFile;
                        }
                        this.Cursor = Cursors.Default;
                        btnLoadSample.Enabled = false;
                        txtSampleFilePath.ReadOnly = true;
                    }
                    // result is reset for every validity entry so one ignorable script does not
                    // mark the next one ignorable when its IgnoreableValid element is missing or
                    // unparsable.
                    bool result = false;
                    foreach (XmlNode node in nodes.SelectNodes("ImportProperties"))
                    {
                        foreach (XmlNode list3 in node.SelectNodes("PreImportScripts"))
                        {
                            foreach (XmlNode node3 in list3.SelectNodes("PreImportValue"))
                            {
                                string filepath = node3["FilePathSelect"].InnerText;
                                string description = node3["DescriptionSelect"].InnerText;
                                // Script entries with an empty path are dropped; their description
                                // alone is not kept in any grid.
                                if (filepath != "")
                                {
                                    grdPreprocess.Rows.Add(description, filepath);
                                }
                            }
                        }
                        // Sorting is turned off on every script grid column because the row order
                        // is the order the scripts are kept in the model.
                        if (grdPreprocess.Columns != null)
                        {
                            foreach (DataGridViewColumn dc in grdPreprocess.Columns)
                            {
                                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                        foreach (XmlNode list1 in node.SelectNodes("ValidityImportScripts"))
                        {
                            foreach (XmlNode node1 in list1.SelectNodes("ValidityImportValue"))
                            {
                                string filepath = node1["FilePathSelectValidXml"].InnerText;
                                string description = node1["DescriptionSelectValidXml"].InnerText;
                                result = false;
                                if (node1.SelectNodes("IgnoreableValid").Count != 0)
                                {
                                    // TryParse accepts only Boolean text such as "true" or
                                    // "False"; anything else, including "1", leaves result false
                                    // and the row is shown with the non-ignorable icon.
                                    Boolean.TryParse(node1["IgnoreableValid"].InnerText,out result);
                                }
                                if (filepath != "")
                                {
                                    if (result)
                                    {
                                        // The icon only displays the flag; the Tag holds the bool
                                        // itself, so code reading the grid can use the Tag instead
                                        // of comparing images.
                                        int i = grdValidity.Rows.Add(description, filepath, new System.Drawing.Icon(Properties.Resources.Ignoreable2, 16, 16));
                                        grdValidity.Rows[i].Tag = result;
                                    }
                                    else
                                    {
                                        int i = grdValidity.Rows.Add(description, filepath, new System.Drawing.Icon(Properties.Resources.NoIgnorable, 16, 16));
                                        grdValidity.Rows[i].Tag = result;
                                    }
                                }
                            }
                        }
                        if (grdValidity.Columns != null)
                        {
                            foreach (DataGridViewColumn dc in grdValidity.Columns)
                            {
                                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                        foreach (XmlNode list4 in node.SelectNodes("PostImportScripts"))
                        {
                            foreach (XmlNode node5 in list4.SelectNodes("PostImportValue"))
                            {
                                string filepath = node5["FilePathSelectPostXml"].InnerText;
                                string description = node5["DescriptionSelectPostXml"].InnerText;
                                if (filepath != "")
                                {
                                    grdPost.Rows.Add(description, filepath);
                                }
                            }
                        }
                        if (grdPost.Columns != null)
                        {
                            foreach (DataGridViewColumn dc in grdPost.Columns)
                            {
                                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                    }
                    // Every Table node overwrites Tablename and cmbTable.Text, so with several
                    // Table nodes the last name wins while the fields of all of them are
                    // collected.
                    foreach (XmlNode tableNode in nodes.SelectNodes("Table"))
                    {
                        Tablename = tableNode.Attributes["Table"].Value;
                        // If setting the text selects a matching item,
                        // cmbTable_SelectedIndexChanged fills lstTableFields from the table's
                        // schema; the list is cleared again below so it ends up holding only the
                        // saved fields.
                        cmbTable.Text = Tablename;
                        foreach (XmlNode node1 in tableNode.SelectNodes("Field"))
                        {
                            TableFieldInfo field = new TableFieldInfo();
                            field.Name = node1["Name"].InnerText;
                            field.DataType = node1["DataType"].InnerText;
                            field.FieldSize = node1["DataSize"].InnerText;
                            // An empty Source or DateType keeps the field's default enum value;
                            // otherwise the text must name an enum member or the converter throws
                            // into the catch below.
                            if (node1["Source"].InnerText != "")
                            {
                                field.SourceType = (ColumnSourceType)new EnumConverter(typeof(ColumnSourceType)).ConvertFromString(node1["Source"].InnerText);
                            }
                            field.DefaultValue = node1["DefaultValue"].InnerText;
                            field.IncDefaultVal = node1["IncDefaultVal"].InnerText;
                            field.ExcelColumn = node1["ExcelColumn"].InnerText;
                            field.FormatDate = node1["FormatDate"].InnerText;
                            // PersianNum is optional per field; when absent, PersiaNum keeps its
                            // default.
                            if (node1.SelectNodes("PersianNum").Count != 0)
                            {
                                field.PersiaNum = Convert.ToInt32(node1["PersianNum"].InnerText);
                            }
                            if (node1["DateType"].InnerText != "")
                            {
                                field.DateType = (EDateType)new EnumConverter(typeof(EDateType)).ConvertFromString(node1["DateType"].InnerText);
                            }
                            FieldsFromXml.Add(field);
                        }
                    }
                    lstTableFields.Items.Clear();
                    // FieldsFromlst is emptied so the next FillFieldsFromlst call rebuilds it from
                    // the freshly loaded list instead of reusing fields of an earlier table.
                    FieldsFromlst.Clear();
                    foreach (TableFieldInfo field in FieldsFromXml)
                    {
                        lstTableFields.Items.Add(field);
                    }
                }
                catch (Exception ex)
                {

                    cmbEncoding.SelectedIndex = 0;
                    cmbTextType.SelectedIndex = 0;
                    cmbDelimiter.SelectedIndex = 0;
                    cmbType.SelectedIndex = 0;
                    LanlafenMessageBox.Show("فایل نامعتبر است " + ex.ToString());
                }
            }
            // The column choices in cmbExcel must cover both the sample grid's columns and every
            // column a saved mapping refers to, whichever is larger.
            int colCounter = grdExcel.ColumnCount;
            // Try to find maxColumn
            foreach (TableFieldInfo f in lstTableFields.Items)
            {
                if (f.ExcelColumn != "")
                {
                    // Mapped collects the mapped column letters of every listed field; fields with
                    // no mapped column are skipped.
                    Mapped.Add(f.ExcelColumn);
                }
            }
            // Starting at "A" means an empty mapping still yields at least one column.
            string strMaxCol = "A";
            foreach (string item in Mapped)
            {
                if (!string.IsNullOrEmpty(item) && item.Length > 0 && IsExcelColumnGreaterThan(item, strMaxCol))
                {
                    strMaxCol = item;
                }
            }
            // One letter gives its position, e.g. "C" gives 67-65+1 = 3; two letters give every
            // column up to the end of that first letter's block, e.g. "AB" gives 1*26+26 = 52,
            // which also covers AC through AZ.
            colCounter = Math.Max(strMaxCol.Length == 1 ? strMaxCol[0] - 65 + 1 : (strMaxCol[0] - 65 + 1) * 26 + 26, colCounter);
            for (int i = 0; i < colCounter; i++)
            {
                // Indexes run from zero, so with colCounter 3 the items are the headers for
                // indexes 0, 1 and 2.
                cmbExcel.Items.Add(VeldaTor.ColumnIndexToColumnHeader(i));
            }
        }
        #endregion

        #region LoadSettings
        /// <summary>
        /// Mirrors SaveSettings field for field; a control added to one should be added to the
        /// other so the value survives between sessions.
        /// </summary>
        private void LoadSettings()
        {
            chkShowPreview.Checked = VeldaTorSettings.ShowPreview;
            chkLimitSamplePreview.Checked = VeldaTorSettings.LimitSampleFileRows;
            numLimitSamplePreview.Value = VeldaTorSettings.SampleFilePreviewLimit;
            numNumberOfRows.Value = VeldaTorSettings.NumberOfRows;
            numSkipRows.Value = VeldaTorSettings.NumSkipRows;
            numInputSheet.Value = VeldaTorSettings.SheetIndex;
            chkLog.Checked = VeldaTorSettings.SaveShowLog;
        }
        #endregion

        /// <summary>
        /// Orders column letters as Excel does: a longer name is greater, and equal lengths compare
        /// character by character. For example "AA" beats "Z" by length, and "AC" beats "AB" at the
        /// second character; equal names return false. Comparison is by character code, so letters
        /// are expected in one case.
        /// </summary>
        private bool IsExcelColumnGreaterThan(string strColumn1, string strColumn2)
        {
            string _strColumn1 = strColumn1.Trim(), _strColumn2 = strColumn2.Trim();
            if (_strColumn1.Length > _strColumn2.Length)
                return true;
            if (_strColumn1.Length < _strColumn2.Length)
                return false;

            for (int i = 0; i < _strColumn1.Length; i++)
            {
                if (_strColumn1[i] != _strColumn2[i])
                    return _strColumn1[i] > _strColumn2[i];
            }
            return false;
        }

        #region SaveSettings
        /// <summary>
        /// Called only at the end of btnOK_Click, so settings changed and then cancelled are not
        /// persisted.
        /// </summary>
        private void SaveSettings()
        {
            VeldaTorSettings.ShowPreview = chkShowPreview.Checked;
            VeldaTorSettings.NumberOfRows = (int)numNumberOfRows.Value;

            VeldaTorSettings.LimitSampleFileRows = chkLimitSamplePreview.Checked;
            VeldaTorSettings.SampleFilePreviewLimit = (int)numLimitSamplePreview.Value;
            VeldaTorSettings.NumSkipRows = (int)numSkipRows.Value;
            VeldaTorSettings.SheetIndex = (int)numInputSheet.Value;
            VeldaTorSettings.SaveShowLog = chkLog.Checked;
        }
        #endregion

        #region LoadIntoGrid
        /// <summary>
        /// Fills grdExcel with the given one-based sheet as strings under Excel-style column
        /// headers, reading at most limit rows when limit is not -1. Both branches end by enabling
        /// the sample-sheet controls, except the early return for a missing driver, which leaves
        /// them as they were.
        /// </summary>
        private void LoadIntoGrid(string FilePath, int SheetNumber, int limit = -1)
        {
            if (chkNoOffice.Checked) // ClosedXml is used
            {
                string tempFile = null;
                try
                {
                    // The driver executable is looked up next to the running assembly, not in the
                    // current directory.
                    string driver = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LanlafenClosedXMLDriver.exe");
                    if (!File.Exists(driver))
                    {
                        LanlafenMessageBox.Show("فایل LanlafenClosedXMLDriver.exe در مسیر تدبیر قرار ندارد.");
                        return;
                    }
                    tempFile = Path.GetTempFileName();
                    Process p = new Process();
                    // The driver is told to load FilePath into tempFile, with the sheet converted
                    // to a zero-based index and the row limit passed through; for sheet 2 and no
                    // limit the arguments end with "1 0 -1".
                    p.StartInfo = new ProcessStartInfo(driver, "load \"" + FilePath + "\" \"" + tempFile + "\" " + (SheetNumber - 1) + " 0 " + limit);
                    p.Start();
                    // The temp file is read only after the process exits, so its output is
                    // complete.
                    p.WaitForExit();
                    p.Dispose();
                    using (TextReader r = new StreamReader(tempFile))
                    {
                        // The file format is: a column count line, one type line per column
                        // (skipped), then per row a line with its value count followed by that
                        // many value lines; reading stops at the first empty or missing count
                        // line. An empty first line leaves grdExcel unchanged.
                        string str = r.ReadLine();
                        if (!string.IsNullOrEmpty(str))
                        {
                            int nColumns = Int32.Parse(str);
                            DataTable dt = new DataTable();

                            for (int i = 0; i < nColumns; i++)
                            {
                                str = r.ReadLine(); // type
                                dt.Columns.Add(VeldaTor.ColumnIndexToColumnHeader(i), typeof(string));
                            }
                            str = r.ReadLine();
                            int j = 0;
                            while (!string.IsNullOrEmpty(str))
                            {
                                // n values go into row j starting at column 0; a row with fewer
                                // values than nColumns keeps DBNull in its remaining cells.
                                int n = Int32.Parse(str);
                                dt.Rows.Add(dt.NewRow());
                                for (int i = 0; i < n; i++)
                                {
                                    str = r.ReadLine();
                                    dt.Rows[j][i] = str;
                                }
                                j++;
                                str = r.ReadLine();
                            }
                            grdExcel.DataSource = dt;
                            for (int i = 0; i < nColumns; i++)
                            {
                                grdExcel.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                    }
                    // The temp file is removed on success as well, so repeated previews do not
                    // accumulate temp files.
                    File.Delete(tempFile);
                }
                catch (Exception ex)
                {
                    // The temp file goes also when reading it throws.
                    if (File.Exists(tempFile))
                        File.Delete(tempFile);
                    // A failure is shown with full exception text and the method continues, so the
                    // sample controls are still enabled.
                    LanlafenMessageBox.Show(ex.ToString());
                }
            }
            else // MS Office is used
            {
                // Missing.Value stands for each optional Workbooks.Open argument that is left at
                // Excel's default.
                object missing = System.Reflection.Missing.Value;

                // Thread Culture intentionally used by office to parse date cells so decided to change it to en-US
                System.Globalization.CultureInfo preCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // Each call starts its own Excel instance, which is quit and released at the end
                // whether or not reading succeeded.
                excel = new Microsoft.Office.Interop.Excel.Application();
                if (excel == null)
                {
                    LanlafenMessageBox.Show("دسترسی به excel امکان ندارد.");
                }
                else
                {
                    try
                    {
                        excel.Visible = false;
                        // helps read empty values from excel
                        excel.UserControl = true;

                        // The third argument opens the workbook read-only, so the sample file is
                        // not changed by the preview.
                        Microsoft.Office.Interop.Excel.Workbook currentWorkbook = excel.Application.Workbooks.Open(FilePath, missing,
                                                                             true, missing, missing, missing,
                                                                             missing, missing, missing, true, missing, missing,
                                                                             missing, missing, missing);

                        // A sheet number beyond the workbook's sheet count leaves grdExcel as it
                        // was, without a message.
                        if (SheetNumber <= currentWorkbook.Worksheets.Count)
                        {
                            var worksheet = (Microsoft.Office.Interop.Excel.Worksheet)currentWorkbook.Worksheets.get_Item(SheetNumber);
                            // Row and column counts come from the used range; with a limit of 50
                            // and 200 used rows, only 50 rows are read.
                            int nRows = worksheet.UsedRange.Cells.Rows.Count;
                            if (limit != -1)
                            {
                                nRows = Math.Min(nRows, limit);
                            }
                            int nColumns = worksheet.UsedRange.Cells.Columns.Count;
                            DataTable dt = new DataTable();

                            for (int i = 0; i < nColumns; i++)
                            {
                                dt.Columns.Add(VeldaTor.ColumnIndexToColumnHeader(i), typeof(string));
                            }
                            // All rows are created first so cells can be assigned by index in the
                            // loop below.
                            for (int i = 0; i < nRows; i++)
                            {
                                dt.Rows.Add(dt.NewRow());
                            }
                            for (int i = 0; i < nRows; i++)
                            {
                                for (int j = 0; j < nColumns; j++)
                                {
                                    string startColumnLetter = VeldaTor.ColumnIndexToColumnHeader(j);
                                    int startRow = i + 1;
                                    int endRow = i + 1;
                                    // Cells are read one at a time as single-cell ranges, e.g.
                                    // "B3" for i = 2 and j = 1; each range is released right after
                                    // use to keep COM references from piling up.
                                    Microsoft.Office.Interop.Excel.Range cellRange = worksheet.Cells.get_Range(startColumnLetter + startRow, startColumnLetter + endRow);
                                    // Excel stores dates as numbers (OLE Automation dates). A numeric
                                    // cell counts as a date when its number format, without bracketed
                                    // codes such as [Red] and quoted text, contains a day, month or
                                    // year letter, and it is then written as MM/dd/yyyy. For example,
                                    // 45000 becomes 03/15/2023.
                                    if (cellRange.Value2 != null && cellRange.Value2.GetType() == typeof(double) && cellRange.NumberFormat != null && Regex.Replace(cellRange.NumberFormat.ToString(), "\\[[^\\]]*\\]|\"[^\"]*\"", "").IndexOfAny(new char[] { 'm', 'M', 'y', 'Y', 'd', 'D' }) != -1)
                                    {
                                        dt.Rows[i][j] = DateTime.FromOADate((double)cellRange.Value2).ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Non-date values use Value2's own ToString under the
                                        // en-US culture set above, so numbers are written with a
                                        // dot as decimal separator.
                                        dt.Rows[i][j] = cellRange.Value2 == null ? "" : cellRange.Value2.ToString();
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cellRange);
                                }
                            }
                            // The worksheet reference is released before the grid is bound; later
                            // code uses only the DataTable.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);

                            grdExcel.DataSource = dt;
                            for (int i = 0; i < nColumns; i++)
                            {
                                grdExcel.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                        }
                        // restore thread culture
                        System.Threading.Thread.CurrentThread.CurrentCulture = preCulture;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(currentWorkbook);
                    }
                    catch (Exception ex)
                    {
                        // A workbook that can't be opened or read is reported; Excel is still quit below.
                        System.Threading.Thread.CurrentThread.CurrentCulture = preCulture;
                        LanlafenMessageBox.Show(ex.ToString());
                    }
                }
                // Quit and ReleaseComObject run on both the success and failure paths, and excel
                // is set to null so later code does not reuse a released instance.
                excel.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
                excel = null;
            }
            EnableSampleSheetRelatedControls(true);
        }
        #endregion

        #region EnableSampleSheetRelatedControls
        /// <summary>
        /// Applies one enabled state to the sheet combo, the sheet number, their labels and the
        /// preview grid together.
        /// </summary>
        private void EnableSampleSheetRelatedControls(bool enable)
        {
            cmbSampleSheet.Enabled = numSampleSheet.Enabled = lblSampleOrder.Enabled = grdExcel.Enabled = lblSampleSheet.Enabled = enable;
        }
        #endregion

        #region cmbSampleSheet_SelectedIndexChanged
        /// <summary>
        /// The three sources are checked independently, so when more than one is set the grid is
        /// reloaded once per match and the last load is what stays visible. Setting numSampleSheet
        /// first keeps the sheet number in step with the combo.
        /// </summary>
        private void cmbSampleSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ExcelFilepath) && cmbSampleSheet.SelectedIndex != -1)
            {
                // The combo index is zero-based and sheets are one-based: index 0 loads sheet 1.
                numSampleSheet.Value = cmbSampleSheet.SelectedIndex + 1;
                LoadIntoGrid(ExcelFilepath, cmbSampleSheet.SelectedIndex + 1, chkLimitSamplePreview.Checked ? (int)numLimitSamplePreview.Value : -1);
            }
            if (!string.IsNullOrEmpty(_PreviewFile) && cmbSampleSheet.SelectedIndex != -1)
            {
                numSampleSheet.Value = cmbSampleSheet.SelectedIndex + 1;
                LoadIntoGrid(_PreviewFile, cmbSampleSheet.SelectedIndex + 1, chkLimitSamplePreview.Checked ? (int)numLimitSamplePreview.Value : -1);
            }
            if (cmbType.Text == "متنی" && !string.IsNullOrEmpty(ExcelPath) && cmbSampleSheet.SelectedIndex != -1)
            {
                numSampleSheet.Value = cmbSampleSheet.SelectedIndex + 1;
                LoadIntoGrid(ExcelPath, cmbSampleSheet.SelectedIndex + 1, chkLimitSamplePreview.Checked ? (int)numLimitSamplePreview.Value : -1);
            }
        }
        #endregion

        #region numSampleSheet_ValueChanged
        /// <summary>
        /// numInputSheet always follows the sample sheet, so the sheet chosen for preview is also
        /// the one saved and used for import.
        /// </summary>
        private void numSampleSheet_ValueChanged(object sender, EventArgs e)
        {
            numInputSheet.Value = numSampleSheet.Value;
            // The index is set only when it differs, which stops the two handlers from triggering
            // each other repeatedly; an empty combo is left alone.
            if (cmbSampleSheet.Items.Count > 0 && numSampleSheet.Value != cmbSampleSheet.SelectedIndex + 1)
            {
                cmbSampleSheet.SelectedIndex = (int)(numSampleSheet.Value - 1);
            }
        }
        #endregion

        #region BtnOK
        /// <summary>
        /// When editing is enabled, checks run in order and the first failure shows a message, sets
        /// DialogResult to None so the form stays open, and returns; only after all pass is the
        /// model written through ExportXml. When editing is off, only FilePath is taken from the
        /// path box. In both cases the form then closes with OK, the recent-files list is updated
        /// and settings are saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (EnableEdit)
            {
                foreach (TableFieldInfo item in lstTableFields.Items)
                {
                    // Each field is checked in list order and the first problem stops the loop, so
                    // only one field is reported per click.
                    if (item.SourceType == ColumnSourceType.Excel && item.ExcelColumn == "")
                    {
                        this.DialogResult = DialogResult.None;
                        LanlafenMessageBox.Show("ستون اکسلی برای " + item.Name + " در نظر گرفته نشده است");

                        return;
                    }
                    if (item.SourceType == ColumnSourceType.IncDefaultValue && item.IncDefaultVal == "")
                    {
                        this.DialogResult = DialogResult.None;
                        LanlafenMessageBox.Show("مقداری برای فیلد " + item.Name + " در نظر گرفته نشده است");

                        return;
                    }
                    if ((item.DataType == "datetime") && (item.SourceType == ColumnSourceType.DefaultValue))
                    {
                        // These two strings are the empty forms of a date entry, one with a
                        // four-character year slot and one with two; a default datetime that still
                        // equals either is treated as unset.
                        if ((item.DefaultValue == "    /  /") || (item.DefaultValue == "  /  /"))
                        {
                            this.DialogResult = DialogResult.None;
                            LanlafenMessageBox.Show("لطفا برای فیلد  " + item.Name + " تاریخ مشخص کنید");

                            return;
                        }
                    }
                }
                if (cmbTable.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    LanlafenMessageBox.Show("لطفا نام جدول را مشخص کنید");
                    return;
                }
                if (txtXmlFilePath.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    LanlafenMessageBox.Show(" لطفا مسیر فایل مدل را مشخص کنید و در صورت عدم وجود، فایل مدل را ذخیره کنید  ");
                    return;
                }
                if (txtModelName.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    LanlafenMessageBox.Show(" لطفا نام فایل مدل را مشخص کنید   ");
                    return;
                }
                // For the delimiter text option a delimiter is required; the fixed-length option
                // instead needs the column lengths checked below.
                if (cmbType.Text == "متنی" && cmbTextType.Text == "با جدا کننده" && cmbDelimiter.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    LanlafenMessageBox.Show("لطفا جداکننده را مشخص کنید");
                    return;
                }
                if (cmbType.Text == "متنی" && cmbTextType.Text == "اندازه ثابت")
                {
                    if (txtSep.Text == "")
                    {
                        this.DialogResult = DialogResult.None;
                        LanlafenMessageBox.Show("لطفا تعداد کاراکتر هر ستون را مشخص کنید");
                        return;
                    }
                    // Lengths must be Latin digits and commas with no spaces: "100,200,100" passes
                    // the first pattern, a single "100" passes the second, while "100, 200" fails
                    // both.
                    bool isValidLengths1 = new Regex(@"^\d+?[\,\d]+$").IsMatch(txtSep.Text);
                    bool isValidLengths2 = new Regex(@"^[\d]+$").IsMatch(txtSep.Text);
                    if (!isValidLengths1 && !isValidLengths2)
                    {
                        LanlafenMessageBox.Show("فرمت اندازه کاراکترها اشتباه است. اندازه کاراکترها را شبیه شکل زیر وارد کنید:\n100, 200, 100\nفرمت بالا یعنی ستون اول ۱۰۰ کاراکتر طول دارد، دومی ۲۰۰ کاراکتر و سومی ۱۰۰ کاراکتر\nفرمت مورد انتظار فقط شامل ارقام لاتین 0 تا 9 و کاما (,) است و فضای خالی قابل قبول نیست.");
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                // ExportXml returning false keeps the form open; any message is left to ExportXml
                // itself.
                if (!(ExportXml()))
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(txtXmlFilePath.Text))
            {
                // Without edit rights the model is not rewritten; only its path is passed on
                // through FilePath.
                FilePath = txtXmlFilePath.Text;
            }
            // btnOK has no DialogResult of its own: Mono closes a modal form with a button's
            // DialogResult before its Click runs, so the screen closes here, once the checks passed.
            this.DialogResult = DialogResult.OK;
            // ExcelPath is removed only when no preview file was supplied, so a caller-provided
            // preview file is never deleted here.
            if (string.IsNullOrEmpty(_PreviewFile) && !string.IsNullOrEmpty(ExcelPath) && File.Exists(ExcelPath))
            {
                File.Delete(ExcelPath);
            }
            // Both flags are reset on every click because they are fields and would otherwise
            // carry over from an earlier confirmation.
            EmptySlotFilled = 0;
            AlreadyListed = 0;
            // The recent-files key is opened writable; when RecentFile1 is absent, RecentFile1 to
            // RecentFile10 are created empty so the later shift always finds ten slots.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\TELRANIX\\Lanlafen Accounting System\\Recent File List", true);
            if (regKey.GetValue("RecentFile1") == null)
            {
                for (int i = 1; i <= 10; i++)
                {
                    regKey.SetValue("RecentFile" + i, "");
                }
            }
            // First pass: if the model path is already listed, AlreadyListed marks it and the list is left
            // as it is.
            string[] ValueNames = regKey.GetValueNames(); // enumerate all value names in the key
            foreach (string value in ValueNames)
            {
                if (regKey.GetValue(value).ToString() == txtXmlFilePath.Text)
                {
                    AlreadyListed = 1;
                }
            }
            // Second pass: the first empty value in enumeration order receives the path, and
            // EmptySlotFilled stops the shift below from also running.
            foreach (string value in ValueNames)
            {
                if ((AlreadyListed == 0) && (regKey.GetValue(value).ToString() == ""))
                {
                    EmptySlotFilled = 1;
                    regKey.SetValue(value, txtXmlFilePath.Text);
                    break;
                }
            }
            // With no empty slot and the path not yet listed, entries move down one place:
            // RecentFile1 goes to 2, 9 goes to 10, the old RecentFile10 is dropped, and the new
            // path becomes RecentFile1.
            if ((EmptySlotFilled == 0) && (ValueNames.Length != 0) && (AlreadyListed == 0))
            {
                try
                {
                    //Recent File Of  1
                    String OneString = regKey.GetValue("RecentFile1").ToString();
                    //Recent File Of  2
                    String TwoString = regKey.GetValue("RecentFile2").ToString();
                    //Recent File Of  3
                    String ThreeString = regKey.GetValue("RecentFile3").ToString();
                    //Recent File Of  4
                    String FourString = regKey.GetValue("RecentFile4").ToString();
                    //Recent File Of  5
                    String FiveString = regKey.GetValue("RecentFile5").ToString();
                    //Recent File Of  6
                    String SixString = regKey.GetValue("RecentFile6").ToString();
                    //Recent File Of  7
                    String SevenString = regKey.GetValue("RecentFile7").ToString();
                    //Recent File Of  8
                    String EightString = regKey.GetValue("RecentFile8").ToString();
                    //Recent File Of  9
                    String NineString = regKey.GetValue("RecentFile9").ToString();

                    regKey.SetValue("RecentFile2", OneString);
                    regKey.SetValue("RecentFile3", TwoString);
                    regKey.SetValue("RecentFile4", ThreeString);
                    regKey.SetValue("RecentFile5", FourString);
                    regKey.SetValue("RecentFile6", FiveString);
                    regKey.SetValue("RecentFile7", SixString);
                    regKey.SetValue("RecentFile8", SevenString);
                    regKey.SetValue("RecentFile9", EightString);
                    regKey.SetValue("RecentFile10", NineString);
                    regKey.SetValue("RecentFile1", txtXmlFilePath.Text);
                }
                catch (Exception ex)
                {
                    // A registry failure during the shift is only reported; the key is still
                    // closed and settings saved below.
                    LanlafenMessageBox.Show(ex.Message);
                }
            }
            regKey.Close();
            SaveSettings();

        }
        #endregion

        #region TableFields
        public List<String> TableFields
        {
            get { return _TableFields; }
            set { _TableFields = value; }
        }
        #endregion

        #region BtnMapFields
        /// <summary>
        /// FieldsFromlst is passed to the mapping dialog and read back after OK, so the mapped
        /// fields come through the shared list rather than a return value; on cancel the list box
        /// is left unchanged.
        /// </summary>
        private void btnMapFields_Click(object sender, EventArgs e)
        {
            if (EnableEdit)
            {
                // The mapping dialog gets the sample grid's current column count, so loading a
                // sample first widens the columns it can offer.
                int colCounter = grdExcel.ColumnCount;
                FillFieldsFromlst();
                using (ExcelMapFieldsForm _ExcelMapFieldsForm = new ExcelMapFieldsForm(colCounter, FieldsFromlst, this))
                {
                    if (_ExcelMapFieldsForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // Tablename is written back to cmbTable so the table name stays in step
                        // with the fields returned from the mapping dialog.
                        cmbTable.Text = Tablename;
                        lstTableFields.Items.Clear();
                        foreach (TableFieldInfo Field in FieldsFromlst)
                        {
                            lstTableFields.Items.Add(Field);
                        }
                    }
                }
            }
        }
        #endregion

        #region BtnFindTable
        /// <summary>
        /// Choosing a table in the dialog remembers the previous name in OldTableName and clears
        /// FieldsFromlst, so the next mapping rebuilds fields from the new table's list. The data
        /// type and length boxes are cleared whether or not a table was chosen.
        /// </summary>
        private void btnFindTable_Click(object sender, EventArgs e)
        {
            if (EnableEdit)
            {
                using (FindTable _FindTable = new FindTable(cmbTable.Items))
                {
                    if (_FindTable.ShowDialog(this) == DialogResult.OK)
                    {
                        OldTableName = cmbTable.Text;
                        FieldsFromlst.Clear();
                        cmbTable.Text = _FindTable.SelectedItem;
                        Tablename = cmbTable.Text;
                    }
                }
                txtDataType.Clear();
                txtFieldLength.Clear();
            }
        }
        #endregion

        #region CmbTable_SelectedIndexChanged
        /// <summary>
        /// Any table change replaces lstTableFields with the schema fields of the table now shown,
        /// dropping mappings made for the previous table.
        /// </summary>
        private void cmbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstTableFields.Items.Clear();
            FillFieldsList(cmbTable.Text);
        }

        private void FillFieldsList(string TableName)
        {
            // The result is kept in the fields field as well as being shown in the list box.
            fields = TableFieldInfo.GetFieldsNameType(TableName);
            foreach (TableFieldInfo field in fields)
            {
                lstTableFields.Items.Add(field);
            }
        }
        #endregion 

        #region FillFieldsFromlst
        /// <summary>
        /// Copies lstTableFields into FieldsFromlst only when the shared list is empty, so fields
        /// already edited through the mapping dialog are kept until the table changes or a model is
        /// reloaded.
        /// </summary>
        public void FillFieldsFromlst()
        {
            if (FieldsFromlst.Count == 0)
            {
                foreach (TableFieldInfo field in lstTableFields.Items)
                {
                    FieldsFromlst.Add(field);
                }
            }
        }
        #endregion

    }
}
