/*
 * Loads a model XML into the import-model screen and edits what it holds: the field list, the file
 * format controls and three SQL script grids for pre-import, validity and post-import scripts.
 * Chosen script files are copied into a subfolder beside the model XML, and each grid row holds a
 * description and the copied path. Other handlers reorder those rows, keep the selected
 * TableFieldInfo in step with the edit controls, and pass the result to ExportXml on save. Most
 * edit handlers act only while EnableEdit is true, and the Alt+W handler reads that flag after
 * EnableEditForm returns OK to enable or disable the model controls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Xml;
using FarsiLibrary.Utils;
using System.Drawing;
using System.ComponentModel;
using DotNetPluginCommon;
using VeldaTor;
using VeldaTor.Classes;
using VeldaTor.Properties;

namespace VeldaTor
{
	public partial class ExcelConfigureForm : Form
	{

		/// <summary>
		/// Reads a model XML chosen by the user and rebuilds the form from it. The ImportProperties
		/// element supplies the model name, flags, file format and the three script lists. Each
		/// Table element supplies a table name and its Field entries. The chosen path goes into
		/// txtXmlFilePath and VeldaTorSettings.FilePath before parsing, so both keep it even when
		/// the file turns out to be invalid.
		/// </summary>
		private void btnLoadXml_Click(System.Object sender, System.EventArgs e)
		{
			// Fields are gathered here instead of going straight into the list box, so the list is
			// refilled once after parsing. That happens even after a failure, with whatever fields
			// were read before it.
			List<TableFieldInfo> loadedFields = new List<TableFieldInfo>();
			using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
				openFileDialog.Filter = "Xml Files (*.xml)|*.xml";
				if (openFileDialog.ShowDialog() == DialogResult.OK) {
					txtXmlFilePath.Text = openFileDialog.FileName;
					VeldaTorSettings.FilePath = openFileDialog.FileName;
					XmlDocument doc = new XmlDocument();
					// With no resolver, the loader does not fetch external DTDs or entities that
					// the file refers to.
					doc.XmlResolver = null;
					try {
						doc.Load(openFileDialog.FileName);
						XmlNode root = doc.DocumentElement;
						string desc;
						string fpath;
						string desc2;
						string fpath2;

						// The grids are cleared before parsing, so rows from the previous model
						// never mix with the new ones, even when the new file fails to load.
						grdPreprocess.Rows.Clear();


						grdValidity.Rows.Clear();

						grdPost.Rows.Clear();

						// Child elements are read with the indexer, which returns null for a
						// missing element. A missing required element therefore throws inside the
						// try and ends in the invalid-file message. Only SalaryDataBase,
						// ExcelBugFix, Type, IgnoreableValid and PersianNum are checked for
						// presence first.
						foreach (XmlNode node in root.SelectNodes("ImportProperties")) {
							txtModelName.Text = node["ModelName"].InnerText;
							if (node.SelectNodes("SalaryDataBase").Count != 0) {
								// Zero unchecks chkSalary and any other integer checks it. Text
								// that is not numeric throws and lands in the catch.
								SalaryDataBase = int.Parse(node["SalaryDataBase"].InnerText);
								if (SalaryDataBase == 0) {
									chkSalary.Checked = false;
								} else {
									chkSalary.Checked = true;
								}
							}
							// ExcelBugFix defaults to true for files without the element. When the
							// element is present, only the value 1 turns it on; for example, 0 or
							// 2 both give false.
							ExcelBugFix = true;
							if (node.SelectNodes("ExcelBugFix").Count != 0) {
								ExcelBugFix = (int.Parse(node["ExcelBugFix"].InnerText) == 1);
							}
							chkExcelBugFix.Checked = ExcelBugFix;

							// When Type is present, Delimiter, Encoding, TextType and TextSep must
							// be present too, because they are read without a check.
							if (node.SelectNodes("Type").Count != 0) {
								strType = node["Type"].InnerText;
								strDelimiter = node["Delimiter"].InnerText;
								strEncoding = node["Encoding"].InnerText;
								strTextType = node["TextType"].InnerText;
								strTextSep = node["TextSep"].InnerText;
								// If cmbType_SelectedIndexChanged runs on this assignment, it
								// clears the sample path and resets cmbTextType to the
								// delimiter-based entry. That is why cmbTextType is assigned after
								// cmbType and not before.
								cmbType.SelectedItem = strType;
                                    cmbEncoding.SelectedItem = strEncoding;
                                cmbTextType.SelectedItem = strTextType;
								// The delimiter and separator are restored only for the type value
								// that shows the text-file controls. Each is restored only for its
								// matching text type: cmbDelimiter for the delimiter-based one,
								// txtSep for the fixed-size one.
								if (strType == "متنی") {
									if (cmbTextType.Text == "با جدا کننده") {
										cmbDelimiter.Text = strDelimiter;
									}
									if (cmbTextType.Text == "اندازه ثابت") {
										txtSep.Text = strTextSep;
									}
								}
							} else {
								// Files without a Type element fall back to the type entry that
								// hides the text-file controls, with Comma and ANSI preselected.
								cmbType.SelectedItem = "اکسل";
								cmbDelimiter.SelectedItem = "Comma";
								cmbEncoding.SelectedItem = "ANSI";
							}
							foreach (XmlNode node2 in node.SelectNodes("PreImportScripts")) {
								foreach (XmlNode node2sql in node2.SelectNodes("PreImportValue")) {
									fpath = node2sql["FilePathSelect"].InnerText;
									desc = node2sql["DescriptionSelect"].InnerText;
									// Entries with an empty file path are skipped, while an empty
									// description is accepted.
									if (fpath != "") {
										grdPreprocess.Rows.Add(desc, fpath);
									}
								}
							}
							foreach (XmlNode node3 in node.SelectNodes("ValidityImportScripts")) {
								foreach (XmlNode node3sql in node3.SelectNodes("ValidityImportValue")) {
									fpath2 = node3sql["FilePathSelectValidXml"].InnerText;
									desc2 = node3sql["DescriptionSelectValidXml"].InnerText;
									// As on opening the screen: the row's Tag and icon tell whether
									// the script can be ignored.
									bool ignoreable = false;
									// IgnoreableValid is optional. When it is missing or is not a
									// valid bool, ignoreable stays false, so the row gets the
									// NoIgnorable icon.
									if (node3sql["IgnoreableValid"] != null) {
										Boolean.TryParse(node3sql["IgnoreableValid"].InnerText, out ignoreable);
									}
									if (fpath2 != "") {
										// Rows.Add returns the new row's index, which is needed to
										// reach the row and set its Tag.
										int row = grdValidity.Rows.Add(desc2, fpath2, new Icon(ignoreable ? Resources.Ignoreable2 : Resources.NoIgnorable, 16, 16));
										grdValidity.Rows[row].Tag = ignoreable;
									}
								}
							}

							// The post-script loop reuses fpath2 and desc2 from the validity loop.
							// Both are reassigned before each use, so no value carries over.
							foreach (XmlNode node4 in node.SelectNodes("PostImportScripts")) {
								foreach (XmlNode node4sql in node4.SelectNodes("PostImportValue")) {
									fpath2 = node4sql["FilePathSelectPostXml"].InnerText;
									desc2 = node4sql["DescriptionSelectPostXml"].InnerText;
									if (fpath2 != "") {
										grdPost.Rows.Add(desc2, fpath2);
									}
								}
							}
						}
						foreach (XmlNode nod1 in root.SelectNodes("Table")) {
							// Each Table element overwrites Tablename and cmbTable. With several
							// Table elements the last name wins, while the fields of all of them
							// are added.
							Tablename = nod1.Attributes["Table"].Value;
							cmbTable.Text = Tablename;
							foreach (XmlNode nod in nod1.SelectNodes("Field")) {
								TableFieldInfo tf = new TableFieldInfo();
								tf.Name = nod["Name"].InnerText;
								tf.DataType = nod["DataType"].InnerText;
								tf.FieldSize = nod["DataSize"].InnerText;
								// An empty Source leaves SourceType at its TableFieldInfo default.
								// Otherwise the text must match a ColumnSourceType member name, or
								// EnumConverter throws and the catch shows the invalid-file
								// message.
								if (nod["Source"].InnerText != "") {
									tf.SourceType = ((ColumnSourceType)new EnumConverter(typeof(ColumnSourceType)).ConvertFromString(nod["Source"].InnerText));
								}
								tf.DefaultValue = nod["DefaultValue"].InnerText;
								tf.IncDefaultVal = nod["IncDefaultVal"].InnerText;
								tf.ExcelColumn = nod["ExcelColumn"].InnerText;
								tf.FormatDate = nod["FormatDate"].InnerText;
								// PersianNum is optional and, when present, must parse as an
								// integer.
								if (nod.SelectNodes("PersianNum").Count != 0) {
									tf.PersiaNum = Convert.ToInt32(nod["PersianNum"].InnerText);
								}
								// DateType must be present, but an empty value leaves the field's
								// default date type.
								if (nod["DateType"].InnerText != "") {
									tf.DateType = ((EDateType)new EnumConverter(typeof(EDateType)).ConvertFromString(nod["DateType"].InnerText));
								}
								loadedFields.Add(tf);
							}
						}
					} catch {
						// Any failure, from an unreadable file to a missing element or bad enum
						// text, shows this one message. Execution then continues below with the
						// partial results.
						LanlafenMessageBox.Show(" فایل " + Path.GetFileName(openFileDialog.FileName) + " نامعتبر است ");
					}

					// The field list is rebuilt outside the try, so this runs after both success
					// and failure.
					lstTableFields.Items.Clear();
					FieldsFromlst.Clear();
					foreach (TableFieldInfo tf in loadedFields) {
						lstTableFields.Items.Add(tf);
					}
					// Mapped collects the Excel column names already assigned to fields. Fields
					// without one are left out, and repeated names are kept.
					Mapped.Clear();
					foreach (TableFieldInfo t in lstTableFields.Items) {
						if (t.ExcelColumn != "") {
							Mapped.Add(t.ExcelColumn);
						}
					}


					int colCounter = grdExcel.ColumnCount;
					// Starts from A, so with no mapped columns the result below is the larger of 1
					// and grdExcel.ColumnCount.
					string strMaxCol = "A";
					foreach (string s in Mapped) {
						// Keeps the greatest column name as judged by IsExcelColumnGreaterThan.
						if (!string.IsNullOrEmpty(s) && s.Length > 0 && IsExcelColumnGreaterThan(s, strMaxCol)){
							strMaxCol = s;
						}
					}
					// cmbExcel must cover at least the sample grid's columns and the highest
					// mapped column. A one-letter maximum gives its position in the alphabet: D
					// gives 68 - 65 + 1 = 4. Longer names use only their first letter: AB and AZ
					// both give 1 * 26 + 26 = 52, and BA gives 2 * 26 + 26 = 78.
					colCounter = Math.Max(strMaxCol.Length == 1 ? (strMaxCol[0] - 65 + 1) : (strMaxCol[0] - 65 + 1) * 26 + 26, colCounter);
					cmbExcel.Items.Clear();
					// Adds one entry per index from 0 to colCounter - 1; for example, colCounter 4
					// adds ColumnIndexToColumnHeader(0) through ColumnIndexToColumnHeader(3).
					for (int i = 0; i < colCounter; i++) {

						cmbExcel.Items.Add(VeldaTor.ColumnIndexToColumnHeader(i));
					}
				}
			}
		}


		/// <summary>
		/// Acts only while rdNextValue is checked. In edit mode it disables the increment box and
		/// marks the selected field Incremental, and a null selection skips only the field update.
		/// Outside edit mode it disables the box without touching the field.
		/// </summary>
		private void IncValExist_CheckedChanged(System.Object sender, System.EventArgs e)
		{

			TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
			if (rdNextValue.Checked) {
				if (EnableEdit == true) {
					txtIncDefaultVal.Enabled = false;
					if (field != null) {
						field.SourceType = ColumnSourceType.Incremental;
					}
				} else {
					txtIncDefaultVal.Enabled = false;
				}

			}
		}

		/// <summary>
		/// Saving needs edit mode and a table name. With an empty cmbTable, the form's DialogResult
		/// is reset to None so this click does not close the form with a result, and ExportXml is
		/// skipped. After export, the path box shows whatever VeldaTorSettings.FilePath then holds.
		/// </summary>
		private void btnSave_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				if (cmbTable.Text == "") {
					this.DialogResult = DialogResult.None;
					LanlafenMessageBox.Show("لطفا نام جدول را مشخص کنید");
					return;
				}
				ExportXml();
				txtXmlFilePath.Text = VeldaTorSettings.FilePath;
			}
		}


		/// <summary>
		/// Also keyed on rdNextValue. In edit mode with a selected field, it enables
		/// txtIncDefaultVal and switches the field to IncDefaultValue. Without a selection nothing
		/// changes, and outside edit mode the box is disabled.
		/// </summary>
		private void rdValAfterEnterVal_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
			if (rdNextValue.Checked) {
				if (EnableEdit == true) {
					if (field != null) {
						txtIncDefaultVal.Enabled = true;
						field.SourceType = ColumnSourceType.IncDefaultValue;
					}
				} else {
					txtIncDefaultVal.Enabled = false;
				}

			}
		}

		/// <summary>
		/// Copies the text into the selected field's IncDefaultVal only when rdIncDefaultVal is
		/// checked and editing is on. Empty text is ignored, so clearing the box keeps the
		/// previously stored value.
		/// </summary>
		private void txtIncDefaultVal_TextChanged(System.Object sender, System.EventArgs e)
		{

			if (rdIncDefaultVal.Checked && EnableEdit && !string.IsNullOrEmpty(txtIncDefaultVal.Text) && lstTableFields.SelectedItem != null) {
				(lstTableFields.SelectedItem as TableFieldInfo).IncDefaultVal = txtIncDefaultVal.Text;
			}
		}

		/// <summary>
		/// For a selected datetime field, sets the DateType and the matching input mask in edit
		/// mode; in read-only mode only the mask follows the combo. The masks differ in where the
		/// four-digit group sits: 00/00/0000 goes with EDateType.Miladi and 0000/00/00 with
		/// EDateType.Shamsi. Other field types and other combo texts are left alone.
		/// </summary>
		private void cmbDateTime_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			TableFieldInfo field = lstTableFields.SelectedItem as TableFieldInfo;
			if (field != null) {
				if (EnableEdit == true) {
					if (field.DataType == "datetime") {
						if (cmbDateTime.Text == "میلادی") {
							field.DateType = EDateType.Miladi;
							maskDefaultValue.Mask = "00/00/0000";
						}
						if (cmbDateTime.Text == "شمسی") {
							field.DateType = EDateType.Shamsi;
							maskDefaultValue.Mask = "0000/00/00";
						}
					}
				} else {
					if (field.DataType == "datetime") {
						if (cmbDateTime.Text == "میلادی") {
							maskDefaultValue.Mask = "00/00/0000";
						}
						if (cmbDateTime.Text == "شمسی") {
							maskDefaultValue.Mask = "0000/00/00";
						}
					}
				}
			}
		}

		/// <summary>
		/// When rdDefaultValue is checked and editing is on, stores the mask text as the selected
		/// field's DefaultValue. For fields that are not datetime, the mask is cleared first so the
		/// box takes free text; datetime masks come from cmbDateTime_SelectedIndexChanged. Empty
		/// text is never stored, so clearing the box keeps the old default.
		/// </summary>
		private void maskDefaultValue_TextChanged(System.Object sender, System.EventArgs e)
		{
			TableFieldInfo selectedItem = lstTableFields.SelectedItem as TableFieldInfo;
			if (rdDefaultValue.Checked && selectedItem != null) {
				if (EnableEdit == true) {
					if (maskDefaultValue.Text != "") {
						if (selectedItem.DataType != "datetime") {
							maskDefaultValue.Mask = "";
						}
						(lstTableFields.SelectedItem as TableFieldInfo).DefaultValue = maskDefaultValue.Text;
					}
				} else {
					if (selectedItem.DataType != "datetime") {
						maskDefaultValue.Mask = "";
					}
				}
			}
		}

		/// <summary>
		/// Like the increment box, this stores the date format only while editing and only when the
		/// text is not empty.
		/// </summary>
		private void txtFormat_TextChanged(System.Object sender, System.EventArgs e)
		{

			if (EnableEdit && !string.IsNullOrEmpty(txtFormat.Text) && lstTableFields.SelectedItem != null) {
				(lstTableFields.SelectedItem as TableFieldInfo).FormatDate = txtFormat.Text;
			}
		}


		/// <summary>
		/// Lets the user pick a pre-import script through LoadSqlFile, copies it into a
		/// PreImportScripts folder beside the model XML, and adds a grid row that points at the
		/// copy. The model path must be set first. Without it, nothing is copied or added, and the
		/// form's DialogResult is reset to None.
		/// </summary>
		private void btnLoadSqlPreprocess_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				ScriptInfo script = new ScriptInfo();
				// LoadSqlFile works on the ScriptInfo passed to it, and the same object is read
				// once the dialog returns OK.
				using (LoadSqlFile loadForm = new LoadSqlFile(script, "Pre")) {
					if (loadForm.ShowDialog(this) == DialogResult.OK) {
						if (script.Description != null) {
							strDescription = script.Description;
						} else {
							strDescription = "";
						}
						if (script.FilePath != null) {
							strFilePath = script.FilePath;
						} else {
							strFilePath = "";
						}
						// To replace, ask user
						if (!string.IsNullOrEmpty(txtXmlFilePath.Text)) {
							// A missing subfolder is created; for example, a model at
							// C:\Models\m.xml keeps these scripts in C:\Models\PreImportScripts.
							string directory = Path.Combine(Path.GetDirectoryName(txtXmlFilePath.Text), "PreImportScripts");
							if (!Directory.Exists(directory)) {
								Directory.CreateDirectory(directory);
							}

							string destFile = Path.Combine(directory, Path.GetFileName(strFilePath));
							// An existing file of the same name is overwritten only after the user
							// answers Yes. No cancels the whole add.
							if (File.Exists(destFile)) {
								if (LanlafenMessageBox.Show("فایلی همنام وجود دارد. آیا تمایل دارید آن را رونویسی کنید؟", "تأییدیه", MessageBoxButtons.YesNo) == DialogResult.No) {
									return;
								}
							}

							try {
								// A failed copy, such as a missing source file, shows a message
								// and returns before the row is added.
								File.Copy(strFilePath, destFile, true);
							} catch {
								LanlafenMessageBox.Show("قادر به کپی کردن فایل نمی باشد");
								return;
							}
							// The grid keeps the path of the copy, not the path the user picked.
							strFilePath = destFile;

							grdPreprocess.Rows.Add(strDescription, strFilePath);

						} else {
							this.DialogResult = DialogResult.None;
							LanlafenMessageBox.Show("مسیری برای فایل مدل انتخاب نشده");
						}
					}

				}
			}
		}

		/// <summary>
		/// Removes the row that holds the current cell. The copied script file stays on disk.
		/// </summary>
		private void btnRemove_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				if ((grdPreprocess.CurrentCell != null)) {
					grdPreprocess.Rows.RemoveAt(grdPreprocess.CurrentCell.RowIndex);
				}
			}
		}


		/// <summary>
		/// Same flow as the pre-import loader, but it copies into ValidityImportScripts. The
		/// dialog's Ignoreable answer picks the row icon and is stored in the row's Tag, the same
		/// way loaded validity rows are built.
		/// </summary>
		private void btnLoadSqlvalidity_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				ScriptInfo script = new ScriptInfo();
				using (LoadSqlFile loadForm = new LoadSqlFile(script, "Val")) {
					if (loadForm.ShowDialog(this) == DialogResult.OK) {
						bool ignoreable = loadForm.Ignoreable;
						if (script.Description != null) {
							strDescription = script.Description;
						} else {
							strDescription = "";
						}
						if (script.FilePath != null) {
							strFilePath = script.FilePath;
						} else {
							strFilePath = "";
						}
						// To replace, ask user
						if (!string.IsNullOrEmpty(txtXmlFilePath.Text)) {
							string directory = Path.Combine(Path.GetDirectoryName(txtXmlFilePath.Text), "ValidityImportScripts");
							if (!Directory.Exists(directory)) {
								Directory.CreateDirectory(directory);
							}

							string destFile = Path.Combine(directory, Path.GetFileName(strFilePath));
							if (File.Exists(destFile)) {
								if (LanlafenMessageBox.Show("فایلی همنام وجود دارد. آیا تمایل دارید آن را رونویسی کنید؟", "تأییدیه", MessageBoxButtons.YesNo) == DialogResult.No) {
									return;
								}
							}

							try {
								File.Copy(strFilePath, destFile, true);
							} catch {
								LanlafenMessageBox.Show("قادر به کپی کردن فایل نمی باشد");
								return;
							}
							strFilePath = destFile;
							// Both branches store the flag in the Tag; only the icon differs.
							if (ignoreable) {
								int n = grdValidity.Rows.Add(strDescription, strFilePath, new Icon(Resources.Ignoreable2, 16, 16));
								grdValidity.Rows[n].Tag = ignoreable;
							} else {
								int n = grdValidity.Rows.Add(strDescription, strFilePath, new Icon(Resources.NoIgnorable, 16, 16));
								grdValidity.Rows[n].Tag = ignoreable;
							}

						} else {
							this.DialogResult = DialogResult.None;
							LanlafenMessageBox.Show("مسیری برای فایل مدل انتخاب نشده");
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as the pre-import remove, applied to grdValidity.
		/// </summary>
		private void btnRemoveValidity_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				if ((grdValidity.CurrentCell != null)) {
					grdValidity.Rows.RemoveAt(grdValidity.CurrentCell.RowIndex);
				}
			}
		}

		/// <summary>
		/// Same as the pre-import remove, applied to grdPost.
		/// </summary>
		private void btnRemovepost_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				if ((grdPost.CurrentCell != null)) {
					grdPost.Rows.RemoveAt(grdPost.CurrentCell.RowIndex);
				}
			}
		}

		/// <summary>
		/// Same flow as the pre-import loader, copying into PostImportScripts and adding a plain
		/// description-and-path row to grdPost.
		/// </summary>
		private void btnLoadSqlPost_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				ScriptInfo script = new ScriptInfo();
				using (LoadSqlFile loadForm = new LoadSqlFile(script, "post")) {
					if (loadForm.ShowDialog(this) == DialogResult.OK) {
						if (script.Description != null) {
							strDescription = script.Description;
						} else {
							strDescription = "";
						}
						if (script.FilePath != null) {
							strFilePath = script.FilePath;
						} else {
							strFilePath = "";
						}
						// To replace, ask user
						if (!string.IsNullOrEmpty(txtXmlFilePath.Text)) {
							string directory = Path.Combine(Path.GetDirectoryName(txtXmlFilePath.Text), "PostImportScripts");
							if (!Directory.Exists(directory)) {
								Directory.CreateDirectory(directory);
							}

							string destFile = Path.Combine(directory, Path.GetFileName(strFilePath));
							if (File.Exists(destFile)) {
								if (LanlafenMessageBox.Show("فایلی همنام وجود دارد. آیا تمایل دارید آن را رونویسی کنید؟", "تأییدیه", MessageBoxButtons.YesNo) == DialogResult.No) {
									return;
								}
							}

							try {
								File.Copy(strFilePath, destFile, true);
							} catch {
								LanlafenMessageBox.Show("قادر به کپی کردن فایل نمی باشد");
								return;
							}
							strFilePath = destFile;
							grdPost.Rows.Add(strDescription, strFilePath);

						} else {
							this.DialogResult = DialogResult.None;
							LanlafenMessageBox.Show("مسیری برای فایل مدل انتخاب نشده");
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears only the path and the model name. The grids, field list and format settings of
		/// the previous model stay as they are.
		/// </summary>
		private void btnNew_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				txtXmlFilePath.Text = "";
				txtModelName.Text = "";
			}
		}
		//************************************sql preprocess
		 #region Script order

		private void btnFirst_Click(System.Object sender, System.EventArgs e)
		{
			// Moves the selected pre-import row to the top and keeps the same column selected. The
			// first selected cell decides the row. With no selection, the index access throws and
			// the empty catch leaves the grid unchanged.
			if (EnableEdit == true) {
				DataGridView dataG = grdPreprocess;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					// A row still in the grid cannot be inserted again, so it is removed first and
					// then placed at index 0.
					rows.Insert(0, dr);
					dataG.ClearSelection();
					dataG.Rows[0].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Moves the selected row down one place. After Remove, the rows below shift up, so
		/// inserting at rowNumber + 1 puts it just under its old neighbour: row 2 of 5 ends at
		/// index 3. The last row returns early.
		/// </summary>
		private void btnNext_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPreprocess;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber + 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber + 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Moves the selected row up one place; for example, row 3 ends at index 2. Row 0 returns
		/// early.
		/// </summary>
		private void btnPrevious_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPreprocess;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// i is the row count before removal. After Remove there are i - 1 rows, so inserting at i
		/// - 1 appends the row: row 1 of 4 ends at index 3.
		/// </summary>
		private void btnLast_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPreprocess;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(i - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[i - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		//*****************validity


		private void btnFirstVal_Click(System.Object sender, System.EventArgs e)
		{
			// Same moves as the pre-import buttons, applied to grdValidity. The moved row keeps
			// its icon and Tag because the same row object is reinserted.
			if (EnableEdit == true) {
				DataGridView dataG = grdValidity;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(0, dr);
					dataG.ClearSelection();
					dataG.Rows[0].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Down one place in grdValidity, with the same index arithmetic as btnNext_Click.
		/// </summary>
		private void btnNextVal_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdValidity;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber + 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber + 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Up one place in grdValidity, with the same arithmetic as btnPrevious_Click.
		/// </summary>
		private void btnPreviousVal_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdValidity;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}
		/// <summary>
		/// Sends the grdValidity row to the end, using the count taken before removal as in
		/// btnLast_Click.
		/// </summary>
		private void btnLastVal_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdValidity;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(i - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[i - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}
		//************post
		private void btnFirstpost_Click(System.Object sender, System.EventArgs e)
		{
			// Same moves as the pre-import buttons, applied to grdPost.
			if (EnableEdit == true) {
				DataGridView dataG = grdPost;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(0, dr);
					dataG.ClearSelection();
					dataG.Rows[0].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Down one place in grdPost; the last row returns early.
		/// </summary>
		private void btnNextPost_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPost;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber + 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber + 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}
		/// <summary>
		/// Up one place in grdPost; row 0 returns early.
		/// </summary>
		private void btnPreviousPost_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPost;
				try {
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == 0) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(rowNumber - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[rowNumber - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}

		/// <summary>
		/// Sends the grdPost row to the end, using the count taken before removal.
		/// </summary>
		private void btnLastPost_Click(System.Object sender, System.EventArgs e)
		{
			if (EnableEdit == true) {
				DataGridView dataG = grdPost;
				try {
					int i = dataG.Rows.Count;
					int rowNumber = dataG.SelectedCells[0].OwningRow.Index;
					if (rowNumber == i - 1) {
						return;
					}
					int colNumber = dataG.SelectedCells[0].OwningColumn.Index;
					var rows = dataG.Rows;
					DataGridViewRow dr = rows[rowNumber];
					rows.Remove(dr);
					rows.Insert(i - 1, dr);
					dataG.ClearSelection();
					dataG.Rows[i - 1].Cells[colNumber].Selected = true;
				} catch {
				}
			}
		}
		#endregion


		/// <summary>
		/// Alt+W opens EnableEditForm with this form as owner. When it returns OK, the model
		/// controls are enabled or disabled to match EnableEdit as it stands then, and cancelling
		/// changes nothing. The grid buttons are not toggled here, because each of their handlers
		/// checks EnableEdit itself.
		/// </summary>
		private void ExcelConfigureForm_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Alt && e.KeyCode == Keys.W) {
				using (EnableEditForm enableEditForm = new EnableEditForm(this)) {
					if (enableEditForm.ShowDialog(this) == DialogResult.OK) {
						if (EnableEdit == true) {
							txtModelName.Enabled = true;
							cmbDelimiter.Enabled = true;
							cmbEncoding.Enabled = true;
							cmbType.Enabled = true;
							cmbTextType.Enabled = true;
							txtSep.Enabled = true;
							btnRefresh.Enabled = true;
							chkSalary.Enabled = true;
							chkExcelBugFix.Enabled = true;
						} else {
							txtModelName.Enabled = false;
							cmbDelimiter.Enabled = false;
							cmbEncoding.Enabled = false;
							cmbType.Enabled = false;
							cmbTextType.Enabled = false;
							txtSep.Enabled = false;
							btnRefresh.Enabled = false;
							chkSalary.Enabled = false;
							chkExcelBugFix.Enabled = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Any type change clears the sample path, ExcelPath and ExcelFilepath, so a sample loaded
		/// for the previous type is dropped. For the type value that shows the text-file controls,
		/// it also preselects the delimiter-based text type. For any other value, every text-file
		/// control is hidden.
		/// </summary>
		private void cmbType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (cmbType.Text == "متنی") {
				txtSampleFilePath.Text = "";
				cmbEncoding.Visible = true;
				lblEncoding.Visible = true;
				cmbTextType.SelectedItem = "با جدا کننده";
				ExcelPath = "";
				ExcelFilepath = "";
				cmbTextType.Visible = true;
				// These checks repeat cmbTextType_SelectedIndexChanged. Visibility is then set
				// even when the assignment above raises no change event, as when that item was
				// already selected.
				if (cmbTextType.Text == "با جدا کننده") {
					cmbDelimiter.Visible = true;
					lblSep.Visible = true;
					txtSep.Visible = false;
					btnRefresh.Visible = false;
				}
				if (cmbTextType.Text == "اندازه ثابت") {
					cmbDelimiter.Visible = false;
					lblSep.Visible = false;
					txtSep.Visible = true;
					btnRefresh.Visible = true;
				}

			} else {

				txtSampleFilePath.Text = "";
				cmbDelimiter.Visible = false;
				cmbEncoding.Visible = false;
				lblSep.Visible = false;
				lblEncoding.Visible = false;
				cmbTextType.Visible = false;
				txtSep.Visible = false;
				btnRefresh.Visible = false;
				ExcelPath = "";
				ExcelFilepath = "";
			}

		}

		/// <summary>
		/// Reloads the sample whenever a delimiter is picked. Unlike the encoding and text
		/// handlers, it does not check the text type first.
		/// </summary>
		private void cmbDelimiter_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtSampleFilePath.Text)) {
				Textimport(txtSampleFilePath.Text);
			}
		}

		/// <summary>
		/// Only the delimiter-based text type reloads when the encoding changes; the fixed-size
		/// type waits for btnRefresh.
		/// </summary>
		private void cmbEncoding_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtSampleFilePath.Text) && cmbTextType.Text == "با جدا کننده") {
				Textimport(txtSampleFilePath.Text);
			}
		}
		/// <summary>
		/// Typing a delimiter reloads the sample too, but only for the delimiter-based text type.
		/// </summary>
		private void cmbDelimiter_TextChanged(System.Object sender, System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtSampleFilePath.Text) && cmbTextType.Text == "با جدا کننده") {
				Textimport(txtSampleFilePath.Text);
			}
		}

		/// <summary>
		/// Shows cmbDelimiter and lblSep for the delimiter-based type, and txtSep with btnRefresh
		/// for the fixed-size type. Any other text leaves visibility as it was.
		/// </summary>
		private void cmbTextType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (cmbTextType.Text == "با جدا کننده") {
				cmbDelimiter.Visible = true;
				lblSep.Visible = true;
				txtSep.Visible = false;
				btnRefresh.Visible = false;
			}
			if (cmbTextType.Text == "اندازه ثابت") {
				cmbDelimiter.Visible = false;
				lblSep.Visible = false;
				txtSep.Visible = true;
				btnRefresh.Visible = true;
			}
		}

		/// <summary>
		/// Reloads the sample only for the fixed-size text type; for other text types the click
		/// does nothing. When _PreviewFile is empty, the file at ExcelPath is deleted first if it
		/// exists, before Textimport runs again. With no sample path, a message asks for one.
		/// </summary>
		private void btnRefresh_Click(System.Object sender, System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtSampleFilePath.Text)) {
				if (cmbTextType.Text == "اندازه ثابت") {
					if (string.IsNullOrEmpty(_PreviewFile)) {
						if (!string.IsNullOrEmpty(ExcelPath)) {
							if (File.Exists(ExcelPath)) {
								File.Delete(ExcelPath);
							}
						}
					}
					Textimport(txtSampleFilePath.Text);
				}
			} else {
				LanlafenMessageBox.Show("لطفا مسیر فایل را مشخص کنید");
			}
		}

		/// <summary>
		/// Opens ParameterForm with the edit flag and the model path. On OK, ParametersList is
		/// replaced with the form's Params; cancelling keeps the current list.
		/// </summary>
		private void btnParameter_Click(System.Object sender, System.EventArgs e)
		{
			using (ParameterForm f = new ParameterForm(     EnableEdit, txtXmlFilePath.Text)) {
				if (f.ShowDialog() == DialogResult.OK) {
					ParametersList = new List<AddParameter>();
					ParametersList = f.Params;
				}
			}
		}

		/// <summary>
		/// Identical to btnParameter_Click and writes the same ParametersList, so the last OK from
		/// any of the three buttons wins.
		/// </summary>
		private void btnParameterVal_Click(System.Object sender, System.EventArgs e)
		{
			using (ParameterForm f = new ParameterForm(     EnableEdit, txtXmlFilePath.Text)) {
				if (f.ShowDialog() == DialogResult.OK) {
					ParametersList = new List<AddParameter>();
					ParametersList = f.Params;
				}
			}
		}

		/// <summary>
		/// Identical to btnParameter_Click, sharing the one ParametersList.
		/// </summary>
		private void btnParameterPost_Click(System.Object sender, System.EventArgs e)
		{
			using (ParameterForm f = new ParameterForm(     EnableEdit, txtXmlFilePath.Text)) {
				if (f.ShowDialog() == DialogResult.OK) {
					ParametersList = new List<AddParameter>();
					ParametersList = f.Params;
				}
			}
		}

		/// <summary>
		/// Wraps _SalaryDataBase. The load handler sets it from the SalaryDataBase element, where 0
		/// means chkSalary is unchecked.
		/// </summary>
		public int SalaryDataBase
		{
			get { return _SalaryDataBase; }
			set { _SalaryDataBase = value; }
		}
	}
}
