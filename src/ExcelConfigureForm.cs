/*
 * Loads a sample Excel workbook or text file, lists its sheets and offers column letters so table
 * fields can be mapped to sheet columns. Excel files are opened directly. Text files are first cut
 * into row and column cells, either at a delimiter or by fixed character widths, then written to a
 * generated workbook by TableFieldInfo.SaveTextToExcel and loaded like an Excel file. Sheet names
 * come from Excel through COM interop or from the LanlafenClosedXMLDriver.exe helper, chosen by
 * the no-Office check box that the constructor sets from the ExcelLibrary setting. The parsers
 * share form fields (FieldFixed, TextRow, UseChosenEncoding, Enc), so Textimport picks the
 * encoding before calling them and clears their result lists afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using TELRANIX;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel.Design;

namespace VeldaTor
{
    public partial class ExcelConfigureForm : Form
    {


        #region Field

        /// <summary>
        /// Holds the same delegate instance that the constructor attaches to
        /// maskDefaultValue.TextChanged.
        /// </summary>
        EventHandler _MaskTextChanged;
        bool _EnableEdit;
        /// <summary>
        /// Target workbook for text imports. When it is empty, each text import writes to a new
        /// random file in the temp folder and deletes the one made before.
        /// </summary>
        string _PreviewFile;
        string _TextFile;
        /// <summary>
        /// Excel column letters gathered from the lstTableFields items on each sample load; entries
        /// are only appended here, and the largest one sets the minimum number of letters offered
        /// in cmbExcel.
        /// </summary>
        List<string> Mapped = new List<string>();
        /// <summary>
        /// Last Excel file picked; it prefills the open dialog on the next pick.
        /// </summary>
        string ExcelFilepath = "";
        /// <summary>
        /// Column widths as text, taken from txtSep for the fixed-width reader; GetFileTextFixed
        /// empties it after a successful read.
        /// </summary>
        List<string> strTextFixed = new List<string>();
        /// <summary>
        /// Output list of GetFileTextFixed. It is cleared on each call and returned as the same
        /// instance, so TextFixedFields and TextImportFields end up referring to it, and Textimport
        /// clears it once the workbook is written.
        /// </summary>
        List<ExcelFields> FieldFixed = new List<ExcelFields>();
        string[] strTextRegFixed;
        List<ExcelFields> TextFixedFields = new List<ExcelFields>();
        /// <summary>
        /// lengthSub, Sumlength and countstr are scratch values of GetFileTextFixed: the current
        /// width, the end offset of the current cell and the length of the trimmed line.
        /// </summary>
        int lengthSub;
        int Sumlength;
        int countstr;
        /// <summary>
        /// False only for the automatic-detection encoding choice, in which case the readers let
        /// StreamReader detect the encoding from the byte order mark.
        /// </summary>
        bool UseChosenEncoding = true;
        /// <summary>
        /// Encoding picked in Textimport from cmbEncoding; it keeps its last value when the combo
        /// text matches none of the cases.
        /// </summary>
        Encoding Enc ;
        /// <summary>
        /// Path of the workbook built from a text file: a random temp file, or _PreviewFile when
        /// one was given.
        /// </summary>
        public string ExcelPath;
        /// <summary>
        /// Cells parsed from the text file, handed to TableFieldInfo.SaveTextToExcel and cleared
        /// afterwards.
        /// </summary>
        List<ExcelFields> TextImportFields = new List<ExcelFields>();
        string[] strSplit;
        /// <summary>
        /// Row counter of GetFileTextList; it is reset to 0 after each parse, so every file starts
        /// at row 0.
        /// </summary>
        int TextRow;
        /// <summary>
        /// Excel COM instance, set only while the interop branch of LoadSheetNames runs and
        /// released and nulled at its end.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application excel;
        string _FilePath;
        List<string> _TableFields;
        string OldTableName;
        string strType;
        string strDelimiter;
        string strEncoding;
        string strTextType;
        string strTextSep;
        public List<TableFieldInfo> FieldsFromlst = new List<TableFieldInfo>();
        int EmptySlotFilled;
        TableFieldInfo[] fields;
        string strFilePath = "";
        string strDescription = "";
        XmlElement PreImportValue;
        XmlElement ValidityImportValue;
        XmlElement PostImportValue;
        string PostScript;
        string ValidScript;
        string PreScript;
        int AlreadyListed;
        bool _ExcelBugFix = true;
        string FilePathXml;
        string _Tablename;
        List<AddParameter> ParametersList;
        int _SalaryDataBase;
        IContainer components;
        ToolTip toolTip;
        Button btnCancel;
        Button btnOK;
        GroupBox grpXmlFile;
        Button btnLoadXml;
        Label lblXmlPath;
        Button btnSave;
        TabPage tabPage4;
        TabPage tabPage3;
        TabPage tabPage2;
        TabPage tabPage1;
        TabControl tabImport;
        Panel pnlMain;
        GroupBox grpInputSheet;
        NumericUpDown numSkipRows;
        Label lblSkipRows;
        NumericUpDown numInputSheet;
        Label lblInputSheet;
        GroupBox groupBox2;
        GroupBox grpFields;
        Button btnFindTable;
        ComboBox cmbTable;
        ListBox lstTableFields;
        PictureBox pbxFactor;
        GroupBox groupBox1;
        Label lblFormatDate;
        TextBox txtFormat;
        Label lblDateTime;
        MaskedTextBox maskDefaultValue;
        GroupBox groupBox3;
        TextBox txtIncDefaultVal;
        RadioButton rdIncDefaultVal;
        RadioButton rdIncValExist;
        ComboBox cmbExcel;
        TextBox txtFieldLength;
        TextBox txtDataType;
        Label label2;
        Label label1;
        RadioButton rdExcel;
        RadioButton rdNextValue;
        RadioButton rdDefaultValue;
        GroupBox grpExcelFile;
        Button btnMapFields;
        CheckBox chkShowPreview;
        NumericUpDown numSampleSheet;
        Label lblSampleOrder;
        NumericUpDown numLimitSamplePreview;
        CheckBox chkLimitSamplePreview;
        ComboBox cmbSampleSheet;
        Label lblSampleSheet;
        Button btnLoadSample;
        TextBox txtSampleFilePath;
        Label lblSamplePath;
        PictureBox pbxExcel;
        ComboBox cmbDateTime;
        DataGridView grdPreprocess;
        DataGridView grdExcel;
        Button btnRemovepost;
        Button btnLoadSqlPost;
        DataGridView grdPost;
        Button btnRemoveValidity;
        Button btnLoadSqlvalidity;
        DataGridView grdValidity;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        DataGridViewTextBoxColumn Column2;
        DataGridViewTextBoxColumn Column1;
        TextBox txtModelName;
        Label lblModelName;
        TextBox txtXmlFilePath;
        Button btnNew;
        Button btnLastPost;
        Button btnPreviousPost;
        Button btnNextPost;
        Button btnFirstpost;
        Button btnLastVal;
        Button btnPreviousVal;
        Button btnNextVal;
        Button btnFirstVal;
        Button btnLast;
        Button btnPrevious;
        Button btnNext;
        Button btnFirst;
        Button btnRemove;
        Button btnLoadSqlPreprocess;
        Label label3;
        Label label5;
        Label label4;
        Label lblEncoding;
        ComboBox cmbEncoding;
        Label lblSep;
        ComboBox cmbDelimiter;
        ComboBox cmbType;
        Label lblType;
        ComboBox cmbTextType;
        TextBox txtSep;
        Button btnRefresh;
        Button btnParameter;
        Button btnParameterPost;
        Button btnParameterVal;
        CheckBox chkSalary;
        CheckBox chkPersianNum;
        NumericUpDown numNumberOfRows;
        Label lblNumberOfRows;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        DataGridViewImageColumn Ignoreable;
        CheckBox chkExcelBugFix;
        Button btnExcelKill;
        Label label6;
        Label label7;
        Label label8;
        CheckBox chkLog;
        CheckBox chkNoOffice;
        #endregion
        /// <summary>
        /// Chains with empty paths, so _PreviewFile is empty and text imports write to random temp
        /// workbooks.
        /// </summary>
        public ExcelConfigureForm()
            : this(string.Empty, string.Empty)
        {
        }



        /// <summary>
        /// Constructor that gets the file to preview and, for a text import, the text file it came from
        /// </summary>
        /// <param name="PreviewFile"></param>
        /// <param name="TextFile"></param>
        public ExcelConfigureForm(string PreviewFile, string TextFile = "")
        {
            InitializeComponent();
            _PreviewFile = PreviewFile;
            _TextFile = TextFile;
            // A setting of "ClosedXML" checks the no-Office box, which makes LoadSheetNames use
            // the external driver instead of Excel interop.
            chkNoOffice.Checked = Properties.Settings.Default.ExcelLibrary == "ClosedXML"; // Closed XML For Excel 2016
            _MaskTextChanged = new EventHandler(maskDefaultValue_TextChanged);
            maskDefaultValue.TextChanged += _MaskTextChanged;
        }

        public bool EnableEdit { get => _EnableEdit; set => _EnableEdit = value; }



        #region Click button and act correct

        /// <summary>
        /// Lets the user pick a sample file by the kind chosen in cmbType. The Excel choice loads
        /// the workbook directly and then rebuilds the column letters in cmbExcel. Any other choice
        /// checks the fixed-width settings, and for the text kind shows the wait message and hands
        /// the file to Textimport, which builds a workbook and does the same rebuild.
        /// </summary>
        private void btnLoadSample_Click(object sender, EventArgs e)
        {
            // Click to open excel or text file
            if (cmbType.Text == "اکسل")
            {
                //open excel file
                using (OpenFileDialog theDialog = new OpenFileDialog())
                {
                    // The previous Excel pick is offered again as the starting file name.
                    theDialog.FileName = ExcelFilepath;
                    theDialog.Filter = "Excel Files (*.xls, *.xlsx)|*.xls;*.xlsx";
                    if (theDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The wait cursor plus DoEvents lets the cursor change paint before the
                        // blocking load.
                        this.Cursor = Cursors.WaitCursor;
                        Application.DoEvents();
                        ExcelFilepath = theDialog.FileName;
                        LoadFile(ExcelFilepath);
                        this.Cursor = Cursors.Default;
                        Application.DoEvents();


                        //------------------------

                        int c = grdExcel.ColumnCount;

                        // st starts at "A", so with no mapped columns the count below is at least
                        // 1.
                        string st = "A";
                        foreach (TableFieldInfo info in lstTableFields.Items)
                        {
                            if (info.ExcelColumn != "")
                            {
                                Mapped.Add(info.ExcelColumn);
                            }
                        }
                        foreach (string s1 in Mapped)
                        {
                            if (!string.IsNullOrEmpty(s1) && s1.Length > 0)
                            {
                                // Keeps whichever mapped column IsExcelColumnGreaterThan ranks
                                // above the current one, so st ends as the top-ranked letter.
                                if (IsExcelColumnGreaterThan(s1, st))
                                {
                                    st = s1;
                                }
                            }
                        }
                        // Number of letters to offer is the larger of the grid's column count and
                        // a count derived from st. A single letter gives its position, "D" gives
                        // 3+1 = 4. Two letters use only the first one and cover its whole group of
                        // 26, "AB" gives (0+1)*26+26 = 52 and "BC" gives (1+1)*26+26 = 78.
                        c = Math.Max((st.Length == 1 ? (st[0] - 65) + 1 : (((st[0] - 65) + 1) * 26) + 26), c);
                        // The combo is rebuilt from scratch, so letters from an earlier, wider
                        // file stay only if the grid or the mapped columns still need them.
                        cmbExcel.Items.Clear();
                        for (int i = 0; i < c; i++)
                        {
                            // One header for each index from 0 to c-1.
                            cmbExcel.Items.Add(VeldaTor.ColumnIndexToColumnHeader(i));
                        }
                    }
                }
            }
            else
            {
                // Fixed-width text needs its column widths, so this is checked before the dialog
                // opens and no file is read without them.
                if (cmbTextType.Text == "اندازه ثابت" && txtSep.Text == "")
                {
                    // Resetting DialogResult to None keeps a modal form from closing on this
                    // click.
                    this.DialogResult = DialogResult.None;
                    DotNetPluginCommon.LanlafenMessageBox.Show("لطفا تعداد کاراکتر هر ستون را مشخص کنید");
                    TextImportProgressForm.HideWaitMessage();
                    return;
                }
                //open text file
                using (OpenFileDialog theDialog = new OpenFileDialog())
                {
                    theDialog.Filter = "TXT files|*.txt";
                    if (theDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Textimport hides this message when it ends.
                        TextImportProgressForm.ShowWaitMessage();
                        string s = theDialog.FileName;
                        txtSampleFilePath.Text = s;
                        Application.DoEvents();
                        // Only the text kind is imported; any other non-Excel choice just records
                        // the picked path.
                        if (cmbType.Text == "متنی")
                        {
                            // Only when _PreviewFile is empty is ExcelPath a temp workbook this
                            // screen made, so only then is it deleted before the new import.
                            if (string.IsNullOrEmpty(_PreviewFile)) // از داخل فرم کانفیگوره این کار انجام شده است
                            {
                                if (!string.IsNullOrEmpty(ExcelPath) && File.Exists(ExcelPath))
                                {
                                    File.Delete(ExcelPath);
                                }
                            }
                            Textimport(s);
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Splits txtSep into widths and reads the sample file with them. The file read is
        /// txtSampleFilePath.Text rather than Path, which Textimport passes from that same box.
        /// </summary>
        List<ExcelFields> TextRegImport(string Path, Encoding EncFixed)
        {
            // Cleared first so that widths from an earlier call do not carry over.
            strTextFixed.Clear();
            // Accepts comma-separated width lists such as "5,10,3". The next regex accepts a
            // single width such as "8". Anything else shows a format error and returns the
            // previous TextFixedFields contents.
            Regex regList = new Regex(@"^\d+?[\,\d]+$");
            Regex regSingle = new Regex(@"^[\d]+$");
            if (regList.IsMatch(txtSep.Text))
            {
                // RemoveEmptyEntries drops empty pieces, so "5,10," gives two widths and "5,,3"
                // gives "5" and "3".
                strTextRegFixed = txtSep.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < strTextRegFixed.Length; i++)
                {
                    strTextFixed.Add(strTextRegFixed[i]);
                }
                TextFixedFields = GetFileTextFixed(txtSampleFilePath.Text, strTextFixed, EncFixed);
            }
            else if (regSingle.IsMatch(txtSep.Text))
            {
                // A single width splits into one entry, "8" gives ["8"].
                strTextRegFixed = txtSep.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < strTextRegFixed.Length; i++)
                {
                    strTextFixed.Add(strTextRegFixed[i]);


                }
                TextFixedFields = GetFileTextFixed(txtSampleFilePath.Text, strTextFixed, EncFixed);

            }
            else
            {
                DotNetPluginCommon.LanlafenMessageBox.Show("فرمت وارد شده اشتباه است");
            }
            return TextFixedFields;

        }

        /*
         حالت اندازه ثابت
         *
         */

        private List<ExcelFields> GetFileTextFixed(string filename, List<string> strTextFixed, Encoding EncFixed)
        {
            // Cuts each line into cells of the given widths, from left to right. With widths "3,2"
            // and the line "abcdefg" the cells are "abc" at column 0, "de" at column 1 and the
            // rest "fg" at column 2. With the line "abcd" the width 2 would end at 5 > 4, so the
            // cutting stops and the rest "d" goes to column 1. FieldFixed is cleared here and
            // returned itself.
            FieldFixed.Clear();
            List<string> str = new List<string>();


            try
            {
                // A missing file shows a message and returns the empty list.
                if (!File.Exists(filename))
                {
                    DotNetPluginCommon.LanlafenMessageBox.Show("فایل مورد نظر یافت نشد");
                    return FieldFixed;
                }

                // UseChosenEncoding is true unless the encoding combo selects automatic detection. In that
                // case the reader detects the encoding from the byte order mark and EncFixed is
                // ignored.
                using (StreamReader stream = UseChosenEncoding ? new StreamReader(filename, EncFixed) : new StreamReader(filename, true))
                {
                    while (!stream.EndOfStream)
                    {
                        // The whole file is read into memory before any cutting.
                        str.Add(stream.ReadLine());
                    }


                    int intcol1 = 0;
                    int introw = 0;
                    foreach (string st in str)
                    {
                        int col = 0;
                        // countstr is measured on the trimmed line s, while the cells below are
                        // cut from st as it was read.
                        string s = st.Trim();
                        foreach (string str1 in strTextFixed)
                        {


                            // The regex allows only digits here, so int.Parse can fail only on a
                            // width too large for int, which the catch reports; cells read before
                            // that stay in FieldFixed.
                            lengthSub = int.Parse(str1);
                            countstr = s.Count();
                            // Empty lines add no cells but still advance introw, so row numbers
                            // follow line numbers.
                            if (st != "")
                            {
                                Sumlength = lengthSub + col;

                                // A width that would run past the line end stops the cutting for
                                // this line, and the remainder is added after the loop.
                                if (Sumlength > countstr)
                                {
                                    break;
                                }
                                else
                                {
                                    FieldFixed.Add(new ExcelFields()
                                    {
                                        strText = st.Substring(col, lengthSub),
                                        Row = introw,
                                        Column = intcol1

                                    });

                                    col += lengthSub;
                                }
                            }

                            // Not reached after the break, so the remainder below takes the column
                            // of the width that did not fit.
                            intcol1 = intcol1 + 1;
                        }
                        // The tail after the last full cell becomes one more cell. When the widths
                        // cover the line exactly, Substring(col) is empty and an empty cell is
                        // still added, for example "abcde" with "3,2" adds "" at column 2.
                        if (st != "")
                        {
                            if (Sumlength > countstr)
                            {
                                FieldFixed.Add(new ExcelFields()
                                {
                                    strText = st.Substring(col),
                                    Row = introw,
                                    Column = intcol1

                                });

                            }
                            else
                            {
                                int intLength = st.Count();
                                if ((intLength - col) <= intLength)
                                {
                                    FieldFixed.Add(new ExcelFields()
                                    {
                                        strText = st.Substring(col),
                                        Row = introw,
                                        Column = intcol1

                                    });
                                }
                            }
                        }

                        introw = introw + 1;
                        intcol1 = 0;
                    }
                }

                // Widths and lines are emptied after a successful read; after an exception they
                // stay until the next TextRegImport clears strTextFixed.
                strTextFixed.Clear();
                str.Clear();
                return FieldFixed;

            }
            catch (Exception e)
            {
                // Any read or parse error is shown, and the cells gathered so far are returned.
                DotNetPluginCommon.LanlafenMessageBox.Show(e.Message, "فایل متنی خطا دارد و برنامه ادامه پیدا نمی کند");
                return FieldFixed;
            }

        }

        /// <summary>
        /// Turns a text file into a workbook and loads it as the sample. The order is: check the
        /// settings, pick the encoding, parse into cells, choose the workbook path, write it with
        /// TableFieldInfo.SaveTextToExcel, then load it and rebuild cmbExcel as for an Excel file.
        /// The path argument is only checked for existence; parsing reads txtSampleFilePath.Text.
        /// </summary>
        private void Textimport(string path)
        {
            if (File.Exists(path))
            {
                if (txtSampleFilePath.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    DotNetPluginCommon.LanlafenMessageBox.Show("لطفا مسیر فایل را مشخص کنید");
                    return;
                }

                // Delimited text needs a delimiter, since GetFileTextList splits each line at the
                // one named in cmbDelimiter.
                if (cmbTextType.Text == "با جدا کننده" && cmbDelimiter.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    DotNetPluginCommon.LanlafenMessageBox.Show("لطفا جداکننده را مشخص کنید");
                    return;
                }


                if (cmbTextType.Text == "اندازه ثابت" && txtSep.Text == "")
                {
                    this.DialogResult = DialogResult.None;
                    DotNetPluginCommon.LanlafenMessageBox.Show("لطفا تعداد کاراکتر هر ستون را مشخص کنید");
                    TextImportProgressForm.HideWaitMessage();
                    return;
                }
                // Set before the switch, so an earlier automatic-detection choice does not carry
                // over.
                UseChosenEncoding = true;
                switch (cmbEncoding.Text)
                {
                    case "ANSI":
                        // Windows code page 1256 is used for ANSI files.
                        Enc = Encoding.GetEncoding(1256);
                        break;
                    case "Unicode":
                        Enc = Encoding.Unicode;
                        break;
                    case "UTF-8":
                        Enc = Encoding.UTF8;
                        break;
                    case "تشخیص اتوماتیک":
                        // Makes the readers detect the encoding from the byte order mark. Each
                        // read sets UseChosenEncoding back to true above, so detection holds for this read
                        // only.
                        UseChosenEncoding = false;
                        break;

                }

                // Both parsers read this path, not the path argument.
                string FilePath = txtSampleFilePath.Text;

                // Each text type picks its parser. With any other text type neither parser runs
                // and TextImportFields keeps its previous list, which the last import cleared.
                if (cmbTextType.Text == "با جدا کننده")
                {
                    TextImportProgressForm.ShowWaitMessage();
                    TextImportFields = GetFileTextList(FilePath);
                }
                if (cmbTextType.Text == "اندازه ثابت")
                {
                    TextImportProgressForm.ShowWaitMessage();
                    // Enc is passed in automatic-detection mode as well, where the reader ignores
                    // it.
                    TextImportFields = TextRegImport(FilePath, Enc);
                }

                // The workbook extension follows the library setting: .xlsx for ClosedXML, .xls
                // otherwise.
                string fileType = Properties.Settings.Default.ExcelLibrary == "ClosedXML" ? ".xlsx" : ".xls";

                // With no preview file, this screen owns the temp workbook and makes a new one for
                // each import.
                if (string.IsNullOrEmpty(_PreviewFile))//از داخل فرم کانفیگوره این کار انجام شده است
                {
                    // The screen's previous temp workbook goes first, so it keeps at most one.
                    if (!string.IsNullOrEmpty(ExcelPath) && File.Exists(ExcelPath))
                    {
                        File.Delete(ExcelPath);
                    }
                    // The name is a number from 80 to 119, such as "97.xls" in the temp folder,
                    // and on a clash from 80 to 199, retried until no file of that name exists.
                    Random random = new Random();
                    string excelFile = random.Next(80, 120).ToString();
                    excelFile += fileType;
                    ExcelPath = Path.Combine(Path.GetTempPath(), excelFile);

                    while (File.Exists(ExcelPath))
                    {
                        excelFile = random.Next(80, 200).ToString();
                        excelFile += fileType;
                        ExcelPath = Path.Combine(Path.GetTempPath(), excelFile);
                    }
                }
                else
                {
                    // With a preview file, the workbook goes to that given path, and no earlier
                    // file is deleted here.
                    ExcelPath = _PreviewFile;
                }

                if (TextImportFields != null)
                {
                    // Loading and the column rebuild run only when SaveTextToExcel reports
                    // success; in either case the cells are cleared below.
                    if (TableFieldInfo.SaveTextToExcel(ExcelPath, TextImportFields))
                    {
                        TextImportProgressForm.HideWaitMessage();

                        this.Cursor = Cursors.WaitCursor;
                        Application.DoEvents();
                        LoadFile(ExcelPath);
                        this.Cursor = Cursors.Default;
                        Application.DoEvents();


                        //------------------------

                        int c = grdExcel.ColumnCount;

                        string st = "A";
                        foreach (TableFieldInfo info in lstTableFields.Items)
                        {
                            if (info.ExcelColumn != "")
                            {
                                Mapped.Add(info.ExcelColumn);
                            }
                        }
                        foreach (string s1 in Mapped)
                        {
                            if (!string.IsNullOrEmpty(s1) && s1.Length > 0)
                            {
                                if (IsExcelColumnGreaterThan(s1, st))
                                {
                                    st = s1;
                                }
                            }
                        }
                        // Same letter count as in btnLoadSample_Click: the grid's column count or
                        // the group covering the top mapped column, whichever is larger.
                        c = Math.Max((st.Length == 1 ? (st[0] - 65) + 1 : (((st[0] - 65) + 1) * 26) + 26), c);
                        cmbExcel.Items.Clear();
                        for (int i = 0; i < c; i++)
                        {
                            cmbExcel.Items.Add(VeldaTor.ColumnIndexToColumnHeader(i));
                        }




                    }

                    // Clears the shared list, which for fixed-width input is FieldFixed itself.
                    TextImportFields.Clear();
                }

                // Empties the fixed-width output so the next import starts from nothing.
                if (FieldFixed != null)
                {
                    FieldFixed.Clear();
                }
            }
            else
            {
                DotNetPluginCommon.LanlafenMessageBox.Show("فایلی با این نام وجود ندارد");
            }
            // Hides the wait message shown by the caller or by the parser branch.
            TextImportProgressForm.HideWaitMessage();


        }


        /// <summary>
        /// Splits each line of the sample file at the delimiter named in cmbDelimiter: Semicolon,
        /// Tab, Comma or Space, or otherwise the single character typed in the combo. Each piece
        /// becomes a cell with its row and 0-based column. RemoveEmptyEntries collapses runs of
        /// delimiters, so "a,,b" gives "a" at column 0 and "b" at column 1, and an empty line adds
        /// no cells but still takes a row number.
        /// </summary>
        private List<ExcelFields> GetFileTextList(string filename)
        {
            List<string> str = new List<string>();
            List<ExcelFields> Fields = new List<ExcelFields>();
            try
            {
                // A missing file shows a message and returns an empty list.
                if (!File.Exists(filename))
                {
                    DotNetPluginCommon.LanlafenMessageBox.Show("فایل مورد نظر یافت نشد");
                    return Fields;
                }



                // Same encoding rule as the fixed-width reader. UseChosenEncoding is set back to true after
                // parsing, so automatic detection lasts for one read only.
                using (StreamReader stream = UseChosenEncoding ? new StreamReader(filename, Enc) : new StreamReader(filename, true))
                {

                    while (!stream.EndOfStream)
                    {
                        str.Add(stream.ReadLine());
                    }
                    if (cmbDelimiter.Text == "Semicolon")
                    {
                        foreach (string s in str)
                        {
                            strSplit = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                            // A line that splits into one piece goes to column 0, the column the
                            // general loop would give it as well.
                            if (strSplit.Length != 1)
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {

                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = i,
                                        strText = strSplit[i]
                                    });

                                }
                            }
                            else
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {
                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = 0,
                                        strText = strSplit[i]
                                    });
                                }
                            }



                            // TextRow is a form field used as the row counter. It is reset after each
                            // delimiter branch so the next file starts at row 0.
                            TextRow = TextRow + 1;
                        }
                        TextRow = 0;
                    }
                    else if (cmbDelimiter.Text == "Tab")
                    {
                        foreach (string s in str)
                        {
                            strSplit = s.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                            if (strSplit.Length != 1)
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {

                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = i,
                                        strText = strSplit[i]
                                    });

                                }
                            }
                            else
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {
                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = 0,
                                        strText = strSplit[i]
                                    });
                                }
                            }



                            TextRow = TextRow + 1;
                        }
                        TextRow = 0;
                    }
                    else if (cmbDelimiter.Text == "Comma")
                    {
                        foreach (string s in str)
                        {
                            strSplit = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                            if (strSplit.Length != 1)
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {

                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = i,
                                        strText = strSplit[i]
                                    });

                                }
                            }
                            else
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {
                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = 0,
                                        strText = strSplit[i]
                                    });
                                }
                            }



                            TextRow = TextRow + 1;
                        }
                        TextRow = 0;
                    }


                    else if (cmbDelimiter.Text == "Space")
                    {

                        foreach (string s in str)
                        {
                            strSplit = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                            if (strSplit.Length != 1)
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {

                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = i,
                                        strText = strSplit[i]
                                    });

                                }
                            }
                            else
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {
                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = 0,
                                        strText = strSplit[i]
                                    });
                                }
                            }



                            TextRow = TextRow + 1;
                        }
                        TextRow = 0;
                    }
                    else
                    {
                        foreach (string s in str)
                        {
                            // char.Parse throws for text that is not exactly one character, such
                            // as "||"; the catch reports it and returns the cells gathered so far,
                            // which is none, since it fails on the first line.
                            char c = char.Parse(cmbDelimiter.Text);
                            strSplit = s.Split(new char[] { c }, StringSplitOptions.RemoveEmptyEntries);

                            if (strSplit.Length != 1)
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {

                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = i,
                                        strText = strSplit[i]
                                    });

                                }
                            }
                            else
                            {
                                for (int i = 0; i < strSplit.Length; i++)
                                {
                                    Fields.Add(new ExcelFields()
                                    {
                                        Row = TextRow,
                                        Column = 0,
                                        strText = strSplit[i]
                                    });
                                }
                            }



                            TextRow = TextRow + 1;
                        }
                        TextRow = 0;
                    }

                    stream.Close();
                    TextRow = 0;
                    // Restores chosen-encoding mode after a successful parse; Textimport also sets
                    // it before each read.
                    UseChosenEncoding = true;
                }

                return Fields;
            }
            catch (Exception ex)
            {
                // Any read or split error is shown, and the cells gathered so far are returned.
                DotNetPluginCommon.LanlafenMessageBox.Show(ex.Message, "فایل متنی خطا دارد و برنامه ادامه پیدا نمی کند");
                return Fields;
            }



        }


        /// <summary>
        /// Fills the sheet list for the file and selects the sheet numbered by numInputSheet. For
        /// text input the path box already shows the text file, so it is not overwritten with the
        /// generated workbook path.
        /// </summary>
        private void LoadFile(string FileName)
        {
            if (cmbType.Text != "متنی")
            {
                txtSampleFilePath.Text = FileName;
            }

            try
            {
                LoadSheetNames(FileName);
                // Selects the sheet given by the 1-based input-sheet number. An index past the
                // sheet count, or no sheet names read, throws ArgumentOutOfRangeException, which is
                // reported below.
                cmbSampleSheet.SelectedIndex = (int)numInputSheet.Value - 1;
            }
            catch (FileNotFoundException ex)
            {
                //Exception related to Microsoft Office Interop libraries
                if (ex.FileName.IndexOf("Microsoft.Office.Interop.Excel") != -1)
                {
                    // Any other FileNotFoundException ends here without a message.
                    DotNetPluginCommon.LanlafenMessageBox.Show("Please check Microsoft Office 2007 and its interop assemblies are properly installed on your system.");
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // The message includes the requested sheet number, so the user can see which
                // number was out of range.
                DotNetPluginCommon.LanlafenMessageBox.Show("برگه ورودی " + numInputSheet.Value + " در فایل نمونه وجود ندارد");
            }
        }




        /// <summary>
        /// Fills cmbSampleSheet with the workbook's sheet names in order and caps numSampleSheet at
        /// the sheet count. With chkNoOffice checked it runs LanlafenClosedXMLDriver.exe from the
        /// assembly's folder; otherwise it starts a hidden Excel through COM interop.
        /// </summary>
        private void LoadSheetNames(string FilePath)
        {
            if (chkNoOffice.Checked)
            {
                string Result = null;
                try
                {
                    cmbSampleSheet.Items.Clear();
                    string DriverFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LanlafenClosedXMLDriver.exe");
                    if (!File.Exists(DriverFile))
                    {
                        DotNetPluginCommon.LanlafenMessageBox.Show("فایل LanlafenClosedXMLDriver.exe در مسیر تدبیر قرار ندارد.");
                        return;
                    }

                    // The driver writes one sheet name per line into this temp file. Reading stops
                    // at the first empty line, so names after a blank line are not listed.
                    Result = Path.GetTempFileName();

                    var proc = new Process();
                    proc.StartInfo = new ProcessStartInfo(DriverFile, "sheetnames \"" + FilePath + "\" \"" + Result + "\"");
                    proc.Start();
                    // WaitForExit blocks the UI thread until the driver ends, so the result file
                    // is read only once it is complete. An empty result leaves the combo empty,
                    // and the selection in LoadFile then throws ArgumentOutOfRangeException.
                    proc.WaitForExit();
                    proc.Dispose();

                    using (TextReader tr = new StreamReader(Result))
                    {
                        var item = tr.ReadLine();
                        while (!string.IsNullOrEmpty(item))
                        {
                            cmbSampleSheet.Items.Add(item);
                            item = tr.ReadLine();
                        }
                        numSampleSheet.Maximum = cmbSampleSheet.Items.Count;
                    }
                    File.Delete(Result);
                }
                catch (Exception ex)
                {
                    // The temp file is removed on failure too. Result is still null if
                    // GetTempFileName was not reached, and File.Exists returns false for null.
                    if (File.Exists(Result))
                        File.Delete(Result);
                    DotNetPluginCommon.LanlafenMessageBox.Show(ex.ToString());
                }
            }
            else
            {
                object misValue = Type.Missing;
                CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
                // The culture is en-US while Excel starts and opens the workbook, and it is put
                // back right after the open or in the catch.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                excel = new Microsoft.Office.Interop.Excel.Application();

                if (excel == null)
                {
                    DotNetPluginCommon.LanlafenMessageBox.Show("دسترسی به excel امکان ندارد.");
                }
                else
                {
                    try
                    {
                        excel.Visible = false;
                        excel.UserControl = true;
                        // The third argument opens the workbook read-only; unset options pass
                        // Type.Missing.
                        Excel.Workbook xlWorkbook = excel.Application.Workbooks.Open(FilePath, misValue, true, misValue, misValue, misValue, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue);
                        cmbSampleSheet.Items.Clear();
                        Thread.CurrentThread.CurrentCulture = oldCI;

                        if (xlWorkbook.Worksheets.Count > 0)
                        {
                            for (int i = 0; i < xlWorkbook.Worksheets.Count; i++)
                            {
                                // The Worksheets collection is 1-based, hence i + 1. Each sheet
                                // COM object is released right after its name is read.
                                Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkbook.Worksheets.get_Item(i + 1);
                                cmbSampleSheet.Items.Add(xlWorkSheet.Name);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkSheet);
                            }
                            numSampleSheet.Maximum = xlWorkbook.Worksheets.Count;
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkbook);
                    }
                    catch (Exception ex)
                    {
                        // A workbook that can't be opened or read is reported; Excel is still quit below.
                        Thread.CurrentThread.CurrentCulture = oldCI;
                        DotNetPluginCommon.LanlafenMessageBox.Show(ex.ToString());
                    }
                }
                // Quit, then release and GC.Collect, so the hidden Excel process is not left
                // running, also after a workbook that could not be opened or read.
                excel.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
                excel = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Get The Path File
        /// </summary>
        /// <returns></returns>
        public string FilePath { get => _FilePath; set => _FilePath = value; }
        #endregion

        #region Utility
        /// <summary>
        /// Reads the import settings XML and sets the database connection from each
        /// ImportProperties child of the root that has a SalaryDataBase element: 0 calls
        /// PrepareConnection(false), and any other number calls it with true. With several such
        /// nodes it is called once for each, in document order. A non-numeric value makes
        /// Int32.Parse throw to the caller; a missing path or file does nothing.
        /// </summary>
        static void ReadXmlFile(string path)
        {
            if (!String.IsNullOrEmpty(path) && File.Exists(path))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNodeList ImportProperties = xmlDoc.DocumentElement.SelectNodes("ImportProperties");
                foreach (XmlNode node in ImportProperties)
                {
                    if (node.SelectNodes("SalaryDataBase").Count != 0)
                    {
                        if (Int32.Parse(node["SalaryDataBase"].InnerText) == 0)
                        {
                            TELRANIX.LanlafenDBConnection.PrepareConnection(false);
                        }
                        else
                        {
                            TELRANIX.LanlafenDBConnection.PrepareConnection(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Makes the same choice as ReadXmlFile from a value passed in: 0 calls
        /// PrepareConnection(false), and any other value, negative included, calls it with true.
        /// </summary>
        static void PrepareConnection(string path, int SalaryDataBase)
        {

            if (SalaryDataBase == 0)
            {
                LanlafenDBConnection.PrepareConnection(false);
            }
            else
            {
                LanlafenDBConnection.PrepareConnection(true);
            }
        }
        #endregion
    }
}
