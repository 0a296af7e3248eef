/*
 * Shows script parameters in a read-only grid, loaded from an XML file when the form loads, and
 * lets the user add, delete or modify rows through EditParameterForm. In Edit mode, Load first
 * looks for a sibling "<name>.Param.xml" file and falls back to the given file. Date-typed values
 * are stored as Gregorian text and shown as Persian dates; pressing OK converts them back and
 * copies every row into Params. The caller should read Params after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using FarsiLibrary.Utils;

namespace VeldaTor
{
    public class ParameterForm : Form
    {
        #region Constructors (2) 

        /// <summary>
        /// Leaves Edit false, so Load reads filepath directly and Add, Delete and Modify depend
        /// only on EnableEdit.
        /// </summary>
        public ParameterForm(bool EnableEdit, String filepath)
        {
            this.InitializeComponent();
            this._EnableEdit = EnableEdit;
            this._Filepath = filepath;
        }

        /// <summary>
        /// Setting edit makes Load prefer the sibling .Param.xml file and lets Modify open even
        /// when EnableEdit is false; the flag is also passed on to EditParameterForm.
        /// </summary>
        public ParameterForm(bool EnableEdit, String filepath, bool edit)
        {
            this.InitializeComponent();
            this._EnableEdit = EnableEdit;
            this._Filepath = filepath;
            this.Edit = edit;
        }

        #endregion Constructors 

        #region Methods (7) 

        // Protected Methods (1) 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grdParameter = new System.Windows.Forms.DataGridView();
            this.btnAddParameter = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnReform = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PersianName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameter)).BeginInit();
            this.SuspendLayout();
            // 
            // grdParameter
            // 
            this.grdParameter.AllowUserToAddRows = false;
            this.grdParameter.AllowUserToDeleteRows = false;
            this.grdParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdParameter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.parameter,
            this.Value,
            this.PersianName,
            this.ValueType});
            this.grdParameter.Location = new System.Drawing.Point(2, 1);
            this.grdParameter.MultiSelect = false;
            this.grdParameter.Name = "grdParameter";
            this.grdParameter.ReadOnly = true;
            this.grdParameter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grdParameter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdParameter.Size = new System.Drawing.Size(475, 383);
            this.grdParameter.TabIndex = 0;
            // 
            // btnAddParameter
            // 
            this.btnAddParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddParameter.Image = global::VeldaTor.Properties.Resources.add_new_4;
            this.btnAddParameter.Location = new System.Drawing.Point(437, 402);
            this.btnAddParameter.Name = "btnAddParameter";
            this.btnAddParameter.Size = new System.Drawing.Size(29, 23);
            this.btnAddParameter.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnAddParameter, "اضافه کردن پارامتر");
            this.btnAddParameter.UseVisualStyleBackColor = true;
            this.btnAddParameter.Click += new System.EventHandler(this.btnAddParameter_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Image = global::VeldaTor.Properties.Resources._1394279231_minus_blue1;
            this.btnDelete.Location = new System.Drawing.Point(402, 402);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(29, 23);
            this.btnDelete.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnDelete, "حذف پارامتر");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnReform
            // 
            this.btnReform.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReform.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReform.Location = new System.Drawing.Point(352, 402);
            this.btnReform.Name = "btnReform";
            this.btnReform.Size = new System.Drawing.Size(44, 23);
            this.btnReform.TabIndex = 3;
            this.btnReform.Text = "اصلاح";
            this.toolTip1.SetToolTip(this.btnReform, "اصلاح پارامتر");
            this.btnReform.UseVisualStyleBackColor = true;
            this.btnReform.Click += new System.EventHandler(this.btnReform_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(396, 438);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "تأیید";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // parameter
            // 
            this.parameter.HeaderText = "پارامتر";
            this.parameter.Name = "parameter";
            this.parameter.ReadOnly = true;
            this.parameter.Width = 110;
            // 
            // Value
            // 
            this.Value.HeaderText = "مقدار";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            this.Value.Width = 110;
            // 
            // PersianName
            // 
            this.PersianName.HeaderText = "نام فارسی";
            this.PersianName.Name = "PersianName";
            this.PersianName.ReadOnly = true;
            this.PersianName.Width = 110;
            // 
            // ValueType
            // 
            this.ValueType.HeaderText = "نوع مقدار";
            this.ValueType.Name = "ValueType";
            this.ValueType.ReadOnly = true;
            // 
            // ParameterForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 470);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnReform);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAddParameter);
            this.Controls.Add(this.grdParameter);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "پارامترها";
            this.Load += new System.EventHandler(this.ParameterForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdParameter)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        // Private Methods (5) 

        private void btnAddParameter_Click(object sender, EventArgs e)
        {
            // Adding does nothing unless editing was enabled at construction, and a dialog result
            // with an empty Parameter or Value adds no row.
            if (this._EnableEdit == true)
            {
                using (EditParameterForm _EditParamFrm = new EditParameterForm())
                    if (_EditParamFrm.ShowDialog() == DialogResult.OK &&
                        _EditParamFrm.Parameter != "" &&
                        _EditParamFrm.Value != "")
                    {
                        // Rows.Add returns the new row's index, whose cells 0 to 3 follow the
                        // column order parameter, Value, PersianName, ValueType.
                        Int32 _AddRow = this.grdParameter.Rows.Add();
                        this.grdParameter.Rows[_AddRow].Cells[0].Value = _EditParamFrm.Parameter;
                        this.grdParameter.Rows[_AddRow].Cells[1].Value = _EditParamFrm.Value;
                        this.grdParameter.Rows[_AddRow].Cells[2].Value = _EditParamFrm.PersianName;
                        this.grdParameter.Rows[_AddRow].Cells[3].Value = _EditParamFrm.ValueType;

                    }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // CurrentCell is null when the grid is empty, so this check keeps RemoveAt from
            // receiving an invalid index.
            if ((this._EnableEdit == true) && this.grdParameter.CurrentCell != null)
            {
                this.grdParameter.Rows.RemoveAt(this.grdParameter.CurrentCell.RowIndex);
            }
        }

        /// <summary>
        /// Params is rebuilt from all grid rows on each click, in grid order. Because btnOK carries
        /// DialogResult.OK, the form closes after this handler. Cells 0 to 2 are read with ToString
        /// without a null check, so each row needs values there, while cell 3 may be empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Params = new List<AddParameter>();

            foreach (DataGridViewRow _Row in this.grdParameter.Rows)
            {
                AddParameter _NewParam = new AddParameter();
                _NewParam.Parameter = _Row.Cells[0].Value.ToString();
                _NewParam.Value = _Row.Cells[1].Value.ToString();
                _NewParam.PersianName = _Row.Cells[2].Value.ToString();

                // With no ValueType cell, the AddParameter's ValueType is not assigned and no date
                // conversion is done.
                if (_Row.Cells[3].Value != null)
                {
                    _NewParam.ValueType = _Row.Cells[3].Value.ToString();
                    if (_NewParam.ValueType == "تاریخ")
                    {
                        try
                        {
                            // The Persian date is converted to a Gregorian DateTime and its string
                            // reparsed and rewritten as month/day/year. For example, 1392/12/20
                            // becomes 03/11/2014 when the culture's date separator is a slash. If
                            // parsing fails, the catch keeps the value as entered.
                            if (_NewParam.Value != "")
                            {
                                String _Date = PersianDateConverter.ToGregorianDate(PersianDate.Parse(_NewParam.Value)).ToString();
                                _Date = DateTime.Parse(_Date).ToString("MM/dd/yyyy");
                                _NewParam.Value = _Date;
                            }
                        }
                        catch { }
                    }
                }

                this.Params.Add(_NewParam);
            }
        }

        /// <summary>
        /// With Edit set, editing is switched on only for this dialog and set back to what it was
        /// after it closes, also when no row was selected.
        /// </summary>
        private void btnReform_Click(object sender, EventArgs e)
        {
            Boolean _EnableEditBefore = this._EnableEdit;
            if (this.Edit == true)
                this._EnableEdit = true;

            if (this._EnableEdit == true)
            {
                AddParameter _EditParam = new AddParameter();
                Int32 _RowIndex = -1;
                // MultiSelect is off and FullRowSelect is on, so this loop visits at most one row.
                // The index is taken from CurrentCell, while the values are copied from the
                // selected row.
                foreach (DataGridViewRow _SelRow in this.grdParameter.SelectedRows)
                {
                    _RowIndex = this.grdParameter.CurrentCell.RowIndex;
                    _EditParam.Parameter = _SelRow.Cells[0].Value.ToString();
                    _EditParam.Value = _SelRow.Cells[1].Value.ToString();
                    _EditParam.PersianName = _SelRow.Cells[2].Value.ToString();
                    if (_SelRow.Cells[3].Value != null)
                        _EditParam.ValueType = _SelRow.Cells[3].Value.ToString();
                }

                // _RowIndex stays -1 when no row is selected, so no dialog opens and the grid is
                // left unchanged.
                if (_RowIndex != -1)
                {
                    // The dialog starts from the row's current values. An accepted result with
                    // non-empty Parameter and Value overwrites all four cells of that same row.
                    using (EditParameterForm _EditParamFrm = new EditParameterForm(_EditParam, this.Edit))
                        if (_EditParamFrm.ShowDialog() == DialogResult.OK &&
                            _EditParamFrm.Parameter != "" &&
                            _EditParamFrm.Value != "" &&
                            _RowIndex != -1)
                        {
                            this.grdParameter.Rows[_RowIndex].Cells[0].Value = _EditParamFrm.Parameter;
                            this.grdParameter.Rows[_RowIndex].Cells[1].Value = _EditParamFrm.Value;
                            this.grdParameter.Rows[_RowIndex].Cells[2].Value = _EditParamFrm.PersianName;
                            this.grdParameter.Rows[_RowIndex].Cells[3].Value = _EditParamFrm.ValueType;
                        }
                }

                if (this.Edit == true)
                    this._EnableEdit = _EnableEditBefore;
            }
        }

        /// <summary>
        /// An empty _Filepath leaves the grid empty and skips the sort-mode step below.
        /// </summary>
        private void ParameterForm_Load(object sender, EventArgs e)
        {
            if (this._Filepath != "")
            {
                String Parameter = "";
                String Value = "";
                String PersianName = "";
                String ValueType = "";

                XmlDocument XDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities named in the
                // file.
                XDoc.XmlResolver = null;
                if (this.Edit == true)
                {
                    // For example, a _Filepath ending in report.sql gives report.Param.xml in the
                    // same folder.
                    String _Folder = Path.GetDirectoryName(this._Filepath);
                    String _FileName = Path.GetFileNameWithoutExtension(this._Filepath);
                    _FileName += ".Param.xml";
                    _Folder = Path.Combine(_Folder, _FileName);

                    // If the sibling file is missing, the parameters are read from _Filepath
                    // itself.
                    if (File.Exists(_Folder) == true)
                    {
                        XDoc.Load(_Folder);
                        // The expected layout is a root element with Parameters children, each
                        // holding Parameter elements with ParameterText, Value, PersianName and an
                        // optional ValueType child. The first three must be present, because the
                        // indexer returns null for a missing child and InnerText is read from it
                        // straight away.
                        foreach (XmlNode _ParamNode in XDoc.DocumentElement.SelectNodes("Parameters"))
                            foreach (XmlNode _Param in _ParamNode.SelectNodes("Parameter"))
                            {
                                Parameter = _Param["ParameterText"].InnerText;
                                Value = _Param["Value"].InnerText;
                                PersianName = _Param["PersianName"].InnerText;

                                // Reset for each parameter so that a ValueType from an earlier
                                // element does not carry over to one without it.
                                ValueType = "";
                                if (_Param.SelectNodes("ValueType").Count != 0)
                                {
                                    ValueType = _Param["ValueType"].InnerText;
                                    // Stored date values are parsed as Gregorian text and shown as
                                    // Persian dates, the reverse of the conversion in btnOK_Click.
                                    // Text that does not parse is shown as stored.
                                    if (ValueType == "تاریخ" && Value != "")
                                    {
                                        try
                                        {
                                            Value = PersianDateConverter.ToPersianDate(DateTime.Parse(Value)).ToString();
                                        }
                                        catch { }
                                    }
                                }

                                // Elements with empty ParameterText are skipped and do not appear
                                // in the grid.
                                if (Parameter != "")
                                {
                                    this.grdParameter.Rows.Add(new Object[] { Parameter, Value, PersianName, ValueType });
                                }
                            }
                    }
                    else
                    {
                        // Reads the same layout as the sibling branch above, with the same date
                        // handling and skipping rules.
                        XDoc.Load(this._Filepath);

                        foreach (XmlNode _ParamNode in XDoc.DocumentElement.SelectNodes("Parameters"))
                            foreach (XmlNode _Param in _ParamNode.SelectNodes("Parameter"))
                            {
                                Parameter = _Param["ParameterText"].InnerText;
                                Value = _Param["Value"].InnerText;
                                PersianName = _Param["PersianName"].InnerText;
                                ValueType = "";
                                if (_Param.SelectNodes("ValueType").Count != 0)
                                {
                                    ValueType = _Param["ValueType"].InnerText;
                                    if (ValueType == "تاریخ" && Value != "")
                                    {
                                        try
                                        {
                                            Value = PersianDateConverter.ToPersianDate(DateTime.Parse(Value)).ToString();
                                        }
                                        catch { }
                                    }
                                }

                                if (Parameter != "")
                                {
                                    this.grdParameter.Rows.Add(new Object[] { Parameter, Value, PersianName, ValueType });
                                }
                            }
                    }
                }
                else
                {
                    // Without Edit there is no sibling lookup, and the file at _Filepath must
                    // exist for Load to succeed.
                    XDoc.Load(this._Filepath);

                    foreach (XmlNode _ParamNode in XDoc.DocumentElement.SelectNodes("Parameters"))
                        foreach (XmlNode _Param in _ParamNode.SelectNodes("Parameter"))
                        {
                            Parameter = _Param["ParameterText"].InnerText;
                            Value = _Param["Value"].InnerText;
                            PersianName = _Param["PersianName"].InnerText;
                            ValueType = "";
                            if (_Param.SelectNodes("ValueType").Count != 0 && _Param.SelectNodes("ValueType").Count != 0)
                            {
                                ValueType = _Param["ValueType"].InnerText;
                                if (ValueType == "تاریخ" && Value != "")
                                {
                                    try
                                    {
                                        Value = PersianDateConverter.ToPersianDate(DateTime.Parse(Value)).ToString();
                                    }
                                    catch { }
                                }
                            }

                            if (Parameter != "")
                            {
                                this.grdParameter.Rows.Add(new Object[] { Parameter, Value, PersianName, ValueType });
                            }
                        }

                }

                // Turning sorting off keeps rows in file and insertion order, and btnOK_Click
                // copies that order into Params.
                if (this.grdParameter.Columns != null)
                    foreach (DataGridViewColumn _Column in this.grdParameter.Columns)
                    {
                        _Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
            }
        }
        #endregion Methods 

        #region Fields (6) 

        /// <summary>
        /// Set only by the three-argument constructor. It switches Load to the sibling file and
        /// makes Modify available regardless of _EnableEdit.
        /// </summary>
        private bool Edit;
        /// <summary>
        /// Gates Add, Delete and Modify. btnReform_Click may override it temporarily and then
        /// restore it.
        /// </summary>
        private bool _EnableEdit;
        private string _Filepath;
        /// <summary>
        /// Null until OK is pressed, then replaced with a new list built from the grid on each
        /// press.
        /// </summary>
        public List<AddParameter> Params;
        private IContainer components;
        private ToolTip toolTip1;
        #endregion 

        private DataGridView grdParameter;
        private Button btnAddParameter;
        private Button btnDelete;
        private Button btnReform;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// Columns are added in this order, which defines the cell indexes 0 to 3 used by every
        /// handler.
        /// </summary>
        private DataGridViewTextBoxColumn parameter;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn PersianName;
        private DataGridViewTextBoxColumn ValueType;
    }
}
