/*
 * Saves the configuration screen as an XML model file and keeps the field editor in step with the
 * table field chosen in the list. ExportXml reads the option controls, the three script grids and
 * the field list into a new document. It also reads each script row's file from disk, and writes
 * parameters from ParametersList or copies them from the file already at the target path. It
 * stores the path in VeldaTorSettings only after saving succeeds. Selecting a field fills the
 * editor controls with edits blocked, and the radio and combo handlers write choices back to the
 * selected TableFieldInfo only while EnableEdit is on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DotNetPluginCommon;

namespace VeldaTor
{
    public partial class ExcelConfigureForm : Form
    {
        public string Tablename { get => _Tablename; set => _Tablename = value; }

        #region ExportXml
        /// <summary>
        /// Writes the model file from what the screen holds, to txtXmlFilePath or to a path asked
        /// for. The scripts' SQL text is read from the grid rows' files. Without a confirmed
        /// parameter dialog, the parameters already in the file at that path are kept.
        /// </summary>
        private bool ExportXml()
        {
            // The text box path wins; the save dialog is shown only when the box is empty, and the
            // chosen path lands in the shared FilePathXml field.
            FilePathXml = txtXmlFilePath.Text;
            if (FilePathXml == "")
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = "Xml Files (*.xml)|*.xml";
                    // A cancelled dialog returns false before anything is built or written.
                    if (saveFileDialog.ShowDialog() != DialogResult.OK)
                        return false;
                    FilePathXml = saveFileDialog.FileName;
                }
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                // The root is appended to the document directly, because AddXmlElement needs a
                // parent that already has an OwnerDocument.
                XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("ImportModel"));
                XmlElement properties = AddXmlElement(root, "ImportProperties", null);
                AddXmlElement(properties, "ModelName", txtModelName.Text);
                // Check boxes are stored as "1" or "0", not as True/False.
                AddXmlElement(properties, "SalaryDataBase", chkSalary.Checked ? "1" : "0");
                AddXmlElement(properties, "ExcelBugFix", chkExcelBugFix.Checked ? "1" : "0");
                AddXmlElement(properties, "Type", cmbType.Text);
                AddXmlElement(properties, "Delimiter", cmbDelimiter.Text);
                AddXmlElement(properties, "Encoding", cmbEncoding.Text);
                AddXmlElement(properties, "TextType", cmbTextType.Text);
                AddXmlElement(properties, "TextSep", txtSep.Text);

                XmlElement scripts = AddXmlElement(properties, "PreImportScripts", null);
                foreach (DataGridViewRow row in grdPreprocess.Rows)
                {
                    // Column 1 holds the script's file path and column 0 its description. The
                    // file's whole text is embedded next to the path, so a row whose file can't be
                    // read throws. The catch below then shows the message and the model file is
                    // not written.
                    PreScript = File.ReadAllText(Convert.ToString(row.Cells[1].Value));
                    PreImportValue = AddXmlElement(scripts, "PreImportValue", null);
                    AddXmlElement(PreImportValue, "FilePathSelect", Convert.ToString(row.Cells[1].Value));
                    AddXmlElement(PreImportValue, "DescriptionSelect", Convert.ToString(row.Cells[0].Value));
                    AddXmlElement(PreImportValue, "FilePathSelectScript", PreScript);
                }
                scripts = AddXmlElement(properties, "ValidityImportScripts", null);
                foreach (DataGridViewRow row in grdValidity.Rows)
                {
                    ValidScript = File.ReadAllText(Convert.ToString(row.Cells[1].Value));
                    ValidityImportValue = AddXmlElement(scripts, "ValidityImportValue", null);
                    AddXmlElement(ValidityImportValue, "FilePathSelectValidXml", Convert.ToString(row.Cells[1].Value));
                    AddXmlElement(ValidityImportValue, "DescriptionSelectValidXml", Convert.ToString(row.Cells[0].Value));
                    AddXmlElement(ValidityImportValue, "ValidScriptXml", ValidScript);
                    // The row's Tag holds the ignorable flag; a row without one is not ignorable.
                    AddXmlElement(ValidityImportValue, "IgnoreableValid", Convert.ToBoolean(row.Tag).ToString());
                }
                scripts = AddXmlElement(properties, "PostImportScripts", null);
                foreach (DataGridViewRow row in grdPost.Rows)
                {
                    PostScript = File.ReadAllText(Convert.ToString(row.Cells[1].Value));
                    PostImportValue = AddXmlElement(scripts, "PostImportValue", null);
                    AddXmlElement(PostImportValue, "FilePathSelectPostXml", Convert.ToString(row.Cells[1].Value));
                    AddXmlElement(PostImportValue, "DescriptionSelectPostXml", Convert.ToString(row.Cells[0].Value));
                    AddXmlElement(PostImportValue, "PostScriptXml", PostScript);
                }

                XmlElement table = AddXmlElement(root, "Table", null);
                table.SetAttribute("Table", cmbTable.Text);
                // Every item in the list is cast to TableFieldInfo by the foreach; each becomes
                // one Field element with its settings as child elements.
                foreach (TableFieldInfo field in lstTableFields.Items)
                {
                    XmlElement element = AddXmlElement(table, "Field", null);
                    AddXmlElement(element, "Name", field.Name);
                    AddXmlElement(element, "DataType", field.DataType);
                    AddXmlElement(element, "DataSize", field.FieldSize);
                    AddXmlElement(element, "Source", field.SourceType.ToString());
                    AddXmlElement(element, "DefaultValue", field.DefaultValue);
                    AddXmlElement(element, "IncDefaultVal", field.IncDefaultVal);
                    AddXmlElement(element, "ExcelColumn", field.ExcelColumn);
                    AddXmlElement(element, "FormatDate", field.FormatDate);
                    // PersiaNum and DateType are written with ToString.
                    AddXmlElement(element, "PersianNum", field.PersiaNum.ToString());
                    AddXmlElement(element, "DateType", field.DateType.ToString());
                }

                XmlElement parameters = AddXmlElement(root, "Parameters", null);
                // A non-null list replaces whatever parameters the old file had; an empty list
                // therefore writes an empty Parameters element.
                if (ParametersList != null)
                {
                    foreach (AddParameter parameter in ParametersList)
                    {
                        XmlElement element = AddXmlElement(parameters, "Parameter", null);
                        AddXmlElement(element, "ParameterText", parameter.Parameter);
                        AddXmlElement(element, "Value", parameter.Value);
                        AddXmlElement(element, "PersianName", parameter.PersianName);
                        AddXmlElement(element, "ValueType", parameter.ValueType);
                    }
                }
                else if (File.Exists(FilePathXml))
                {
                    // An unreadable old file has no parameters to keep, and is overwritten.
                    XmlDocument oldDoc = new XmlDocument();
                    // With no resolver, loading the old file fetches no external DTD or entities.
                    oldDoc.XmlResolver = null;
                    // Only XML parse errors are ignored here; an I/O error while reading the old
                    // file reaches the outer catch and stops the save.
                    try { oldDoc.Load(FilePathXml); } catch (XmlException) { }
                    // DocumentElement stays null when the load failed, so nothing is copied.
                    if (oldDoc.DocumentElement != null)
                        foreach (XmlNode node in oldDoc.DocumentElement.SelectNodes("Parameters/Parameter"))
                            parameters.AppendChild(doc.ImportNode(node, true));
                }

                // Saving happens only after the whole document is built, so a failure earlier
                // leaves any existing file untouched.
                doc.Save(FilePathXml);
                // The path is remembered as the current model only after a successful save.
                VeldaTorSettings.FilePath = FilePathXml;
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is the message; the second argument is the dialog's caption.
                LanlafenMessageBox.Show(ex.Message, "ذخیره فایل مدل با خطا روبرو شد");
                return false;
            }
        }

        /// <summary>
        /// Appends an element to parent; null or empty text leaves it an empty element.
        /// </summary>
        private static XmlElement AddXmlElement(XmlNode parent, string name, string text)
        {
            // parent must belong to a document; an XmlDocument itself has a null OwnerDocument.
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (!string.IsNullOrEmpty(text))
                element.InnerText = text;
            return (XmlElement)parent.AppendChild(element);
        }
        #endregion

        /// <summary>
        /// Mono's image cells draw only images (its ValuesAreIcons does not reach the cells), so
        /// there the validity icon is handed over as a bitmap; .NET asks for the icon itself.
        /// </summary>
        private void grdValidity_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is Icon && e.DesiredType == typeof(Image))
            {
                e.Value = ((Icon)e.Value).ToBitmap();
                // FormattingApplied tells the grid the value is final, so it does no further
                // conversion of the bitmap.
                e.FormattingApplied = true;
            }
        }

        #region Selected field
        /// <summary>
        /// Shows the selected field. Editing is switched off and the mask handler detached while
        /// the controls are filled, so that showing a field never writes into it.
        /// </summary>
        private void lstTableFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
            if (field == null)
                return;
            // The earlier value is restored rather than set to true, so a caller that had edits
            // switched off keeps them off.
            bool enableEdit = _EnableEdit;
            _EnableEdit = false;
            // Unhooking the handler keeps the Mask and Text changes below from being treated as
            // user edits of the default value.
            maskDefaultValue.TextChanged -= _MaskTextChanged;
            try
            {
                txtDataType.Text = field.DataType;
                txtFieldLength.Text = field.FieldSize;
                rdExcel.Checked = field.SourceType == ColumnSourceType.Excel;
                rdDefaultValue.Checked = field.SourceType == ColumnSourceType.DefaultValue;
                // rdNextValue stands for both incremental kinds, and the two radios after it tell
                // Incremental from IncDefaultValue.
                rdNextValue.Checked = field.SourceType == ColumnSourceType.Incremental || field.SourceType == ColumnSourceType.IncDefaultValue;
                rdIncValExist.Checked = field.SourceType == ColumnSourceType.Incremental;
                rdIncDefaultVal.Checked = field.SourceType == ColumnSourceType.IncDefaultValue;
                // A column not in the combo gives IndexOf -1, which clears the selection;
                // cmbExcel_SelectedIndexChanged ignores -1.
                cmbExcel.SelectedIndex = cmbExcel.Items.IndexOf(field.ExcelColumn);
                // The enum's number is used as the combo index, so the combo's item order must
                // match EDateType.
                cmbDateTime.SelectedIndex = (int)field.DateType;
                // For a datetime field, Shamsi gets "0000/00/00" and any other date type gets
                // "00/00/0000"; other data types get no mask. The mask is set before Text so the
                // default value is laid into the new mask.
                maskDefaultValue.Mask = field.DataType != "datetime" ? "" : field.DateType == EDateType.Shamsi ? "0000/00/00" : "00/00/0000";
                maskDefaultValue.Text = field.DefaultValue;
                txtIncDefaultVal.Text = field.IncDefaultVal;
                txtFormat.Text = field.FormatDate;
                // Only a PersiaNum of 1 ticks the box; any other value leaves it clear.
                chkPersianNum.Checked = field.PersiaNum == 1;
            }
            finally
            {
                maskDefaultValue.TextChanged += _MaskTextChanged;
                _EnableEdit = enableEdit;
            }
            // Set after edits are restored: the box is usable only when editing is on and the
            // incremental-with-default option is chosen.
            txtIncDefaultVal.Enabled = EnableEdit && rdIncDefaultVal.Checked;
        }

        private void rdExcel_CheckedChanged(object sender, EventArgs e)
        {
            TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
            if (rdExcel.Checked && EnableEdit && field != null)
                field.SourceType = ColumnSourceType.Excel;
        }

        private void rdDefaultValue_CheckedChanged(object sender, EventArgs e)
        {
            TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
            if (rdDefaultValue.Checked && EnableEdit && field != null)
            {
                field.SourceType = ColumnSourceType.DefaultValue;
                // The mask's text, an empty date mask too, becomes the default, so OK can check it.
                field.DefaultValue = maskDefaultValue.Text;
            }
        }

        private void cmbExcel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the column list (SelectedIndex -1) leaves the field's column as it is.
            TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
            // The field takes the combo's text as its column name, not the index.
            if (cmbExcel.SelectedIndex != -1 && EnableEdit && field != null)
                field.ExcelColumn = cmbExcel.Text;
        }
        #endregion
    }
}
