/*
 * Drives the import-model configuration screen inside the test process. Each test first seeds
 * settings, tables or a model file. It then opens an ExcelConfigureForm through Open or
 * ShowDialog, sets controls found by name through G, and calls the form's private handlers as
 * clicks would. Dialogs that a handler opens are answered by handlers queued beforehand with
 * OnDialog, OnFileDialog or Reply. Results are read back from control state, the TableFieldInfo
 * objects in the field list, the saved model XML, the Recent File List registry key and
 * VeldaTorSettings. Dispose closes every form the test created and removes the temp workbooks it
 * left behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ClosedXML.Excel;
using Microsoft.Win32;
using TELRANIX;
using VeldaTor.Classes;
using Xunit;
using static VeldaTor.Tests.Support;

namespace VeldaTor.Tests
{
    /// <summary>The import-model screen's jobs on a real ExcelConfigureForm, shown, its handlers called as clicks would.</summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Item texts of the type, text-type and value-type combo boxes, exactly as the screen
        /// lists them; selecting by these strings picks the text input type, fixed-width splitting
        /// and the date value type.
        /// </summary>
        const string Text = "متنی", Fixed = "اندازه ثابت", Date = "تاریخ";
        /// <summary>
        /// Every screen and dialog a test creates is kept here so that Dispose can dispose of it.
        /// </summary>
        readonly List<Form> forms = new List<Form>();
        /// <summary>
        /// Snapshot of the numbered temp workbooks taken when the test starts, so that only the
        /// ones the test itself creates are deleted or counted.
        /// </summary>
        readonly string[] temps = TempBooks();
        /// <summary>
        /// The screen opened last by Open or ShowDialog; G and the handler calls act on it.
        /// </summary>
        ExcelConfigureForm form;

        /// <summary>
        /// Runs before each test: shared state is reset and the connection points at the main
        /// catalog.
        /// </summary>
        public ScreenTests()
        {
            Reset();
            LanlafenDBConnection.PrepareConnection(false);
        }

        public void Dispose()
        {
            // The wait message is hidden first, before the forms are disposed.
            TextImportProgressForm.HideWaitMessage();
            forms.ForEach(f => f.Dispose());
            // Textimport leaves its workbook in the temp folder under a number from 80 to 199.
            foreach (string file in TempBooks().Except(temps))
                File.Delete(file);
        }

        static string[] TempBooks()
        {
            // Matches .xls and .xlsx files whose base name parses as an int, so "123.xlsx" counts
            // and "sample.xlsx" does not.
            return Directory.GetFiles(Path.GetTempPath(), "*.xls*").Where(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int n)).ToArray();
        }

        ExcelConfigureForm Open(string model, bool edit = false)
        {
            // The path is set before the constructor because the screen restores the model from
            // it, as the opening test checks.
            VeldaTorSettings.FilePath = model;
            forms.Add(form = new ExcelConfigureForm());
            form.Show();
            // Edit mode is switched on only after Show, through the same Alt+W path a user takes.
            if (edit)
                AltW(true);
            return form;
        }

        /// <summary>Shows the screen modally and runs each step in its own turn of its message loop, as a user's clicks come; returns how it closed.</summary>
        DialogResult ShowDialog(string model, params Action[] steps)
        {
            // As in Open, the model path must be set before the constructor.
            VeldaTorSettings.FilePath = model;
            forms.Add(form = new ExcelConfigureForm());
            Queue<Action> queue = new Queue<Action>(steps);
            Exception failed = null;
            using (Timer timer = new Timer { Interval = 10 })
            {
                // Each tick stops the timer first, so a step that opens a nested modal dialog is
                // not entered again by further ticks while that dialog runs.
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    try { queue.Dequeue()(); }
                    catch (Exception ex) { failed = ex; }
                    // The next step is scheduled only while no step has failed and steps remain.
                    // Otherwise a screen that is still open gets Abort, which ends ShowDialog, so
                    // a failed or missing close never hangs the test.
                    if (failed == null && queue.Count > 0)
                        timer.Start();
                    else if (form.DialogResult == DialogResult.None)
                        form.DialogResult = DialogResult.Abort;
                };
                // Steps start only once the screen is shown, so the first step runs against a
                // visible, modal screen.
                form.Shown += (s, e) => timer.Start();
                DialogResult result = form.ShowDialog();
                // The exception from a step is rethrown here, outside the message loop, keeping
                // its original stack trace.
                if (failed != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
                // If the screen closed before every step had run, for example because OK was
                // accepted too early, leftover steps fail the test.
                Assert.Empty(queue);
                return result;
            }
        }

        /// <summary>
        /// Forwards to Support.Get on the current screen.
        /// </summary>
        T G<T>(string name) { return Get<T>(form, name); }

        /// <summary>
        /// Finds a control by its Name inside a dialog.
        /// </summary>
        static T In<T>(Control dialog, string name) where T : Control { return Find<T>(dialog, c => c.Name == name); }

        /// <summary>Alt+W with the EnableEditForm answered; returns what its check box showed.</summary>
        bool AltW(bool on)
        {
            // Starts as the opposite of on, so if the dialog never appears the return value still
            // tells the caller what was expected. The handler reads the check box, sets it and
            // confirms with OK.
            bool was = !on;
            OnDialog<EnableEditForm>(d => { CheckBox c = In<CheckBox>(d, "chkEnableEdit"); was = c.Checked; c.Checked = on; In<Button>(d, "btnOK").PerformClick(); });
            // The private key handler is invoked directly with Alt+W.
            Call(form, "ExcelConfigureForm_KeyDown", form, new KeyEventArgs(Keys.Alt | Keys.W));
            return was;
        }

        /// <summary>Under Mono a file dialog is a managed form: the path is typed into its name box and Open/Save clicked.</summary>
        static void OnFileDialog(string path)
        {
            // Declared before it is assigned so the lambda can unsubscribe itself.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle fires repeatedly while the file dialog's modal loop runs; until that
                // dialog's window is visible, the handler waits for a later tick.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (box == null)
                    return;
                // Unsubscribes before acting, so the path is typed only once.
                Application.Idle -= idle;
                // The private owner field leads from the window back to the FileDialog, whose
                // private name box and Open/Save button are then used.
                object dialog = box.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((ComboBox)field("fileNameComboBox")).Text = path;
                ((Button)field("openSaveButton")).PerformClick();
            };
            // Registered before the click that opens the dialog, because the dialog then blocks
            // the caller until it closes.
            Application.Idle += idle;
        }

        void OpenText()
        {
            // Sheet index 1 plus an empty model gives a fresh screen; the type combo is then
            // switched to text input.
            VeldaTorSettings.SheetIndex = 1;
            Open("");
            G<ComboBox>("cmbType").SelectedItem = Text;
        }

        void LoadSample(string path)
        {
            // The file dialog's answer has to be queued before the click that opens the dialog.
            OnFileDialog(path);
            Click(form, "btnLoadSample_Click");
        }

        string[] Preview()
        {
            // One string per preview row with cells joined by "|"; a row whose second cell is
            // empty reads "a2|".
            return ((DataTable)G<DataGridView>("grdExcel").DataSource).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        string[] Fields()
        {
            // The trim removes the trailing space when there is no Excel column, so a field reads
            // "Title nvarchar DefaultValue".
            return G<ListBox>("lstTableFields").Items.Cast<TableFieldInfo>().Select(f => (f.Name + " " + f.DataType + " " + f.SourceType + " " + f.ExcelColumn).Trim()).ToArray();
        }

        static string Describe(TableFieldInfo f)
        {
            // Ten properties joined by spaces; empty ones leave runs of spaces, as in "Title
            // nvarchar 100 Excel   AB yyyy-MM-dd 0 Miladi".
            return string.Join(" ", f.Name, f.DataType, f.FieldSize, f.SourceType, f.DefaultValue, f.IncDefaultVal, f.ExcelColumn, f.FormatDate, f.PersiaNum, f.DateType);
        }

        static string[] Column(DataGridView grid, int column)
        {
            // Cell values of one grid column as strings, with null read as empty.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        static string[] Rows(DataGridView grid)
        {
            // Each grid row's cell values joined by spaces, for example "@pOld 1 " followed by its
            // name and type.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        static string Xml(string path, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // Inner texts of every matched node joined by ";", in document order, so a union of
            // ParameterText and Value reads "@pFrom;03/21/2014".
            return string.Join(";", doc.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText));
        }

        static void Patch(string path, string from, string to)
        {
            // A plain text replace; if `from` is not found the file stays as it was, and only the
            // assertions that follow catch that.
            File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
        }

        /// <summary>Script entries for Support.Model; a name starting with "i" is an ignorable validity script.</summary>
        static string[][] Scripts(params string[] names)
        {
            // Each entry is a name, a script that selects its own name, and the ignorable flag;
            // "i.sql" becomes True and "v.sql" becomes False.
            return names.Select(n => new[] { n, "SELECT '" + n + "'", n.StartsWith("i") ? "True" : "False" }).ToArray();
        }

        static RegistryKey Recent()
        {
            // Opened writable so tests can clear and seed the values.
            return Registry.CurrentUser.OpenSubKey("Software\\TELRANIX\\Lanlafen Accounting System\\Recent File List", true);
        }

        // ---- open the screen

        [Fact]
        public void OpeningRestoresTheLastModelAndThePreviewSettingsAndListsTheUDTables()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenOpen; CREATE TABLE UD_ScreenOpen (Title nvarchar(50))");
            string dir = TempDir();
            // The three Scripts arguments fill the pre-import, validity and post-import lists.
            string model = Model(dir, "UD_ScreenOpen", Field("Title", "nvarchar", "100", "Excel", "C"), Scripts("p.sql"), Scripts("i.sql"), Scripts("q.sql"));
            VeldaTorSettings.ShowPreview = true;
            VeldaTorSettings.LimitSampleFileRows = true;
            VeldaTorSettings.SampleFilePreviewLimit = 7;
            VeldaTorSettings.NumberOfRows = 3;
            VeldaTorSettings.NumSkipRows = 2;
            VeldaTorSettings.SheetIndex = 2;
            VeldaTorSettings.SaveShowLog = true;
            // Every setting assigned above has to be reflected by the screen's controls once it
            // opens.
            Open(model);
            Assert.Equal(model, G<TextBox>("txtXmlFilePath").Text);
            Assert.Equal("آزمون", G<TextBox>("txtModelName").Text);
            Assert.Contains("UD_ScreenOpen", G<ComboBox>("cmbTable").Items.Cast<string>());
            // Only UD_ tables are offered as targets.
            Assert.DoesNotContain(G<ComboBox>("cmbTable").Items.Cast<string>(), t => !t.StartsWith("UD_"));
            Assert.Equal("UD_ScreenOpen", G<ComboBox>("cmbTable").Text);
            Assert.Equal(new[] { "Title nvarchar Excel C" }, Fields());
            // The Excel column list runs up to the mapped column: a field on C gives A, B, C.
            Assert.Equal(new[] { "A", "B", "C" }, G<ComboBox>("cmbExcel").Items.Cast<string>());
            // Column 1 of a script grid holds the full path beside the model's folder, and column
            // 0 holds the name.
            Assert.Equal(new[] { Path.Combine(dir, "p.sql") }, Column(G<DataGridView>("grdPreprocess"), 1));
            Assert.Equal(new[] { Path.Combine(dir, "i.sql") }, Column(G<DataGridView>("grdValidity"), 1));
            // A row's Tag carries the ignorable flag of a validity script.
            Assert.Equal(true, G<DataGridView>("grdValidity").Rows[0].Tag);
            Assert.Equal(new[] { Path.Combine(dir, "q.sql") }, Column(G<DataGridView>("grdPost"), 1));
            Assert.True(G<CheckBox>("chkShowPreview").Checked && G<CheckBox>("chkLimitSamplePreview").Checked && G<CheckBox>("chkLog").Checked);
            // Values in order: sample preview limit 7, rows 3, skip 2, input sheet 2.
            Assert.Equal(new decimal[] { 7, 3, 2, 2 }, new[] { "numLimitSamplePreview", "numNumberOfRows", "numSkipRows", "numInputSheet" }.Select(n => G<NumericUpDown>(n).Value));
            Assert.Empty(Messages);
        }

        // ---- open a model file

        [Fact]
        public void LoadXmlReplacesTheScreenWithTheChosenModel()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenModel; CREATE TABLE UD_ScreenModel (Title nvarchar(50))");
            string dir = TempDir();
            string first = Model(dir, "UD_ScreenOpen", "", Scripts("old.sql"), name: "First.xml");
            // Made switches its date type to Shamsi so that reading the date type is checked too.
            string second = Model(dir, "UD_ScreenModel", Field("Title", "nvarchar", "100", "Excel", "AB") + Field("Made", "datetime", "8").Replace("Miladi", "Shamsi"),
                Scripts("p.sql"), Scripts("i.sql", "v.sql"), Scripts("q.sql"), name: "Second.xml");
            // Flips the header values Model wrote (the salary flag, the flag after it, the input
            // type and the delimiter) so that reading each of them is visible.
            Patch(second, "<SalaryDataBase>0</SalaryDataBase><ExcelBugFix>1</ExcelBugFix><Type>اکسل</Type><Delimiter>Comma</Delimiter>",
                "<SalaryDataBase>1</SalaryDataBase><ExcelBugFix>0</ExcelBugFix><Type>متنی</Type><Delimiter>Semicolon</Delimiter>");
            // The first model loads an old script that the second load has to replace.
            Open(first);
            OnFileDialog(second);
            Click(form, "btnLoadXml_Click");
            Assert.Equal(second, G<TextBox>("txtXmlFilePath").Text);
            Assert.Equal(second, VeldaTorSettings.FilePath);
            Assert.True(G<CheckBox>("chkSalary").Checked);
            Assert.False(G<CheckBox>("chkExcelBugFix").Checked);
            Assert.Equal(new[] { Text, "Semicolon", "UD_ScreenModel" }, new[] { "cmbType", "cmbDelimiter", "cmbTable" }.Select(n => G<ComboBox>(n).Text));
            // Fields not mapped to Excel get a default value source, a format of yyyy-MM-dd and
            // Persian digits off.
            Assert.Equal(new[] { "Title nvarchar 100 Excel   AB yyyy-MM-dd 0 Miladi", "Made datetime 8 DefaultValue    yyyy-MM-dd 0 Shamsi" },
                G<ListBox>("lstTableFields").Items.Cast<TableFieldInfo>().Select(Describe));
            // With a field on AB, the Excel column list runs on to AZ.
            Assert.Equal("AZ", G<ComboBox>("cmbExcel").Items.Cast<string>().Last());
            Assert.Equal(new[] { "p.sql" }, Column(G<DataGridView>("grdPreprocess"), 0));
            Assert.Equal(new[] { "i.sql", "v.sql" }, Column(G<DataGridView>("grdValidity"), 0));
            // i.sql is ignorable and v.sql is not.
            Assert.Equal(new object[] { true, false }, G<DataGridView>("grdValidity").Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
            Assert.Equal(new[] { "q.sql" }, Column(G<DataGridView>("grdPost"), 0));
            Assert.Empty(Messages);
        }

        [Fact]
        public void LoadXmlReportsAnUnreadableModel()
        {
            string bad = Path.Combine(TempDir(), "Bad.xml");
            // An unclosed element makes the model unreadable.
            File.WriteAllText(bad, "<ImportModel><ImportProperties>");
            Open("");
            OnFileDialog(bad);
            Click(form, "btnLoadXml_Click");
            // Exactly one message, and it names the file.
            Assert.Contains("Bad.xml", Messages.Single());
            Assert.Empty(Fields());
        }

        // ---- the target table

        [Fact]
        public void ChoosingATableListsItsFieldsAndFindTableNarrowsByTypedText()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenTable; CREATE TABLE UD_ScreenTable (Title nvarchar(50), Code int, Made datetime);"
                + "DROP TABLE IF EXISTS UD_ScreenTableFound; CREATE TABLE UD_ScreenTableFound (Other int)");
            Open("");
            G<ComboBox>("cmbTable").SelectedItem = "UD_ScreenTable";
            // A freshly chosen table lists its columns in table order, each starting with a
            // default value source.
            Assert.Equal(new[] { "Title nvarchar DefaultValue", "Code int DefaultValue", "Made datetime DefaultValue" }, Fields());
            // Finding a table happens in edit mode, so edit mode is switched on first.
            AltW(true);
            string[] offered = null;
            OnDialog<FindTable>(d =>
            {
                // Matching ignores case: "screentablef" leaves only UD_ScreenTableFound, since
                // UD_ScreenTable does not contain the trailing f.
                In<TextBox>(d, "txtSearch").Text = "screentablef";
                offered = In<ListBox>(d, "lstTables").Items.Cast<string>().ToArray();
                In<Button>(d, "btnOK").PerformClick();
            });
            Click(form, "btnFindTable_Click");
            Assert.Equal(new[] { "UD_ScreenTableFound" }, offered);
            Assert.Equal("UD_ScreenTableFound", form.Tablename);
            Assert.Equal("UD_ScreenTableFound", G<ComboBox>("cmbTable").Text);
            Assert.Equal(new[] { "Other int DefaultValue" }, Fields());
        }

        // ---- a field's settings

        [Fact]
        public void SelectingAFieldShowsItsSettingsWithoutWritingAndEditingWritesThemBack()
        {
            // Title is on column B, Code takes the next existing value, and Made has a Shamsi
            // default date with Persian digits.
            string model = Model(TempDir(), "UD_ScreenField", Field("Title", "nvarchar", "100", "Excel", "B") + Field("Code", "int", "4", "Incremental")
                + Field("Made", "datetime", "8", "DefaultValue", "", "1393/01/01").Replace("Miladi", "Shamsi").Replace("<PersianNum>0", "<PersianNum>1"));
            Open(model, edit: true);
            ListBox list = G<ListBox>("lstTableFields");
            TableFieldInfo[] fields = list.Items.Cast<TableFieldInfo>().ToArray();
            // Snapshot used to prove that merely selecting a field writes nothing back.
            string[] before = fields.Select(Describe).ToArray();
            list.SelectedIndex = 0;
            Assert.True(G<RadioButton>("rdExcel").Checked);
            Assert.Equal(new[] { "B", "nvarchar", "100" }, new[] { G<ComboBox>("cmbExcel").Text, G<TextBox>("txtDataType").Text, G<TextBox>("txtFieldLength").Text });
            list.SelectedIndex = 1;
            // An Incremental field checks the next-value and existing-value options and disables
            // the typed start value.
            Assert.True(G<RadioButton>("rdNextValue").Checked && G<RadioButton>("rdIncValExist").Checked && !G<TextBox>("txtIncDefaultVal").Enabled);
            list.SelectedIndex = 2;
            Assert.True(G<RadioButton>("rdDefaultValue").Checked && G<CheckBox>("chkPersianNum").Checked);
            // A Shamsi date uses the 0000/00/00 mask and shows its default as typed.
            Assert.Equal(new[] { "شمسی", "0000/00/00", "1393/01/01" }, new[] { G<ComboBox>("cmbDateTime").Text, G<MaskedTextBox>("maskDefaultValue").Mask, G<MaskedTextBox>("maskDefaultValue").Text });
            Assert.Equal(before, fields.Select(Describe));

            list.SelectedIndex = 1;
            G<RadioButton>("rdIncDefaultVal").Checked = true;
            // Choosing a typed start value enables its box; the field then reads IncDefaultValue
            // with 7.
            Assert.True(G<TextBox>("txtIncDefaultVal").Enabled);
            G<TextBox>("txtIncDefaultVal").Text = "7";
            Assert.Equal("IncDefaultValue 7", fields[1].SourceType + " " + fields[1].IncDefaultVal);
            G<RadioButton>("rdIncValExist").Checked = true;
            // Each radio change rewrites the selected field's SourceType right away.
            Assert.Equal(ColumnSourceType.Incremental, fields[1].SourceType);
            G<RadioButton>("rdDefaultValue").Checked = true;
            G<MaskedTextBox>("maskDefaultValue").Text = "12";
            Assert.Equal("DefaultValue 12", fields[1].SourceType + " " + fields[1].DefaultValue);
            G<RadioButton>("rdExcel").Checked = true;
            G<ComboBox>("cmbExcel").SelectedItem = "A";
            Assert.Equal("Excel A", fields[1].SourceType + " " + fields[1].ExcelColumn);

            list.SelectedIndex = 2;
            G<ComboBox>("cmbDateTime").SelectedItem = "میلادی";
            // Switching to Miladi changes the mask to 00/00/0000, so typing 03212014 reads
            // 03/21/2014.
            Assert.Equal("00/00/0000", G<MaskedTextBox>("maskDefaultValue").Mask);
            G<MaskedTextBox>("maskDefaultValue").Text = "03212014";
            G<TextBox>("txtFormat").Text = "dd/MM/yyyy";
            G<CheckBox>("chkPersianNum").Checked = false;
            // After these edits the field reads Miladi, with the new format, Persian digits off
            // and the default 03/21/2014.
            Assert.Equal("Made datetime 8 DefaultValue 03/21/2014   dd/MM/yyyy 0 Miladi", Describe(fields[2]));

            // With no field selected, typing in the boxes writes nowhere and throws nothing.
            list.SelectedIndex = -1;
            before = fields.Select(Describe).ToArray();
            G<MaskedTextBox>("maskDefaultValue").Text = "01012015";
            G<TextBox>("txtFormat").Text = "yyyy";
            G<CheckBox>("chkPersianNum").Checked = true;
            G<RadioButton>("rdIncDefaultVal").Checked = true;
            G<TextBox>("txtIncDefaultVal").Text = "9";
            Assert.Equal(before, fields.Select(Describe));
        }

        // ---- sample workbook

        [Fact]
        public void ASampleWorkbookListsItsSheetsAndPreviewsTheChosenOneWithinTheRowLimit()
        {
            string book = Path.Combine(TempDir(), "sample.xlsx");
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet alpha = workbook.AddWorksheet("Alpha");
                // Alpha holds a1 to a5 down column A and x in B1; Beta holds b1 in A1 and b2 in
                // C2.
                for (int i = 1; i <= 5; i++)
                    alpha.Cell(i, 1).Value = "a" + i;
                alpha.Cell(1, 2).Value = "x";
                IXLWorksheet beta = workbook.AddWorksheet("Beta");
                beta.Cell(1, 1).Value = "b1";
                beta.Cell(2, 3).Value = "b2";
                workbook.SaveAs(book);
            }
            VeldaTorSettings.SheetIndex = 1;
            VeldaTorSettings.LimitSampleFileRows = true;
            VeldaTorSettings.SampleFilePreviewLimit = 3;
            Open("");
            LoadSample(book);
            Assert.Equal(book, G<TextBox>("txtSampleFilePath").Text);
            Assert.Equal(new[] { "Alpha", "Beta" }, G<ComboBox>("cmbSampleSheet").Items.Cast<string>());
            // With the limit of 3, only three of Alpha's five rows are previewed, and the used
            // width gives columns A and B.
            Assert.Equal(new[] { "a1|x", "a2|", "a3|" }, Preview());
            Assert.Equal(new[] { "A", "B" }, G<ComboBox>("cmbExcel").Items.Cast<string>());
            Assert.True(G<ComboBox>("cmbSampleSheet").Enabled);
            // Choosing Beta re-reads the preview and moves the input sheet to 2; missing cells are
            // empty, giving "b1||" and "||b2".
            G<ComboBox>("cmbSampleSheet").SelectedIndex = 1;
            Assert.Equal(new[] { "b1||", "||b2" }, Preview());
            Assert.Equal(2, G<NumericUpDown>("numInputSheet").Value);
            G<CheckBox>("chkLimitSamplePreview").Checked = false;
            G<NumericUpDown>("numSampleSheet").Value = 1;
            // With the limit off, all five rows of Alpha show.
            Assert.Equal(5, Preview().Length);
            Assert.Empty(Messages);
            // An input sheet past the workbook's last one is reported, not thrown.
            G<NumericUpDown>("numInputSheet").Value = 3;
            LoadSample(book);
            Assert.Contains("برگه ورودی 3", Messages.Single());
        }

        // ---- sample text files

        [Theory]
        [InlineData("Comma", "1", "2;3\t4 5|6")]
        [InlineData("Semicolon", "1,2", "3\t4 5|6")]
        [InlineData("Tab", "1,2;3", "4 5|6")]
        [InlineData("Space", "1,2;3\t4", "5|6")]
        [InlineData("|", "1,2;3\t4 5", "6")]
        public void ADelimitedTextSampleIsSplitOnItsDelimiterAndPreviewed(string delimiter, string first, string second)
        {
            string text = Path.Combine(TempDir(), "rows.txt");
            // The first line carries one of each delimiter; the second line has none.
            File.WriteAllText(text, "1,2;3\t4 5|6\r\nalone\r\n", Encoding.GetEncoding(1256));
            OpenText();
            G<ComboBox>("cmbDelimiter").Text = delimiter;
            LoadSample(text);
            Assert.Equal(text, G<TextBox>("txtSampleFilePath").Text);
            // The first line splits once, at its only occurrence of the chosen delimiter; the line
            // with no delimiter still gets an empty second cell.
            Assert.Equal(new[] { first + "|" + second, "alone|" }, Preview());
            Assert.Empty(Messages);
            // A re-read replaces the screen's temp workbook rather than adding one.
            G<ComboBox>("cmbDelimiter").Text = "#";
            // The new temp set holds exactly the screen's ExcelPath: the re-read reused its
            // workbook.
            Assert.Equal(new[] { form.ExcelPath }, TempBooks().Except(temps));
            Assert.Equal(new[] { "1,2;3\t4 5|6", "alone" }, Preview());
        }

        [Fact]
        public void AFixedWidthSampleIsCutAtTheWidthsAndRefreshAppliesNewOnes()
        {
            string text = Path.Combine(TempDir(), "fixed.txt");
            // The first line is 22 characters long and the second 7.
            File.WriteAllText(text, "abcde0123456789xyzREST\r\nabcdefg\r\n", Encoding.GetEncoding(1256));
            OpenText();
            G<ComboBox>("cmbTextType").SelectedItem = Fixed;
            G<TextBox>("txtSep").Text = "5,10,3";
            LoadSample(text);
            // Widths 5, 10 and 3 cut the first line, and the remainder becomes a final column:
            // "REST". The short line fills what it can, giving "abcde|fg||".
            Assert.Equal(new[] { "abcde|0123456789|xyz|REST", "abcde|fg||" }, Preview());
            G<TextBox>("txtSep").Text = "3";
            Click(form, "btnRefresh_Click");
            // Refresh applies the new width 3, and the rest of each line becomes a second column.
            Assert.Equal(new[] { "abc|de0123456789xyzREST", "abc|defg" }, Preview());
            Assert.Empty(Messages);
            G<TextBox>("txtSep").Text = "5, 10";
            Click(form, "btnRefresh_Click");
            // A space in the widths is rejected with a format message.
            Assert.Contains("فرمت وارد شده اشتباه است", Messages[0]);
        }

        [Fact]
        public void ATextSampleIsReadInTheChosenEncoding()
        {
            string dir = TempDir(), ansi = Path.Combine(dir, "ansi.txt"), utf8 = Path.Combine(dir, "utf8.txt");
            // The same Persian text is written in code page 1256 and in UTF-8 without a BOM.
            File.WriteAllText(ansi, "سلام,دوست", Encoding.GetEncoding(1256));
            File.WriteAllText(utf8, "سلام,دوست", new UTF8Encoding(false));
            OpenText();
            G<ComboBox>("cmbEncoding").SelectedItem = "ANSI";
            LoadSample(ansi);
            Assert.Equal(new[] { "سلام|دوست" }, Preview());
            LoadSample(utf8);
            // Reading UTF-8 bytes as ANSI does not give the original text.
            Assert.NotEqual(new[] { "سلام|دوست" }, Preview());
            G<ComboBox>("cmbEncoding").SelectedItem = "UTF-8";
            // Changing the encoding re-reads the file with no further click.
            Assert.Equal(new[] { "سلام|دوست" }, Preview());
            // Automatic detection holds for its own read: a fixed-width re-read in ANSI is read as ANSI.
            G<ComboBox>("cmbTextType").SelectedItem = Fixed;
            G<TextBox>("txtSep").Text = "4";
            G<ComboBox>("cmbEncoding").SelectedItem = "تشخیص اتوماتیک";
            LoadSample(ansi);
            G<ComboBox>("cmbEncoding").SelectedItem = "ANSI";
            Click(form, "btnRefresh_Click");
            // A width of 4 cuts the four-letter first word; the comma stays at the start of the
            // rest.
            Assert.Equal(new[] { "سلام|,دوست" }, Preview());
            Assert.Empty(Messages);
        }

        // ---- mapping

        [Fact]
        public void MappingLinksAFieldToAColumnAndOKHandsTheFieldsAndTableBack()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenMap; CREATE TABLE UD_ScreenMap (Title nvarchar(50), Code int)");
            // Title is unmapped and Code is on C, so the mapping dialog offers columns A to C.
            Open(Model(TempDir(), "UD_ScreenMap", Field("Title", "nvarchar", "100") + Field("Code", "int", "4", "Excel", "C")), edit: true);
            string[] columns = null, connections = null;
            OnDialog<ExcelMapFieldsForm>(m =>
            {
                columns = In<ListBox>(m, "lstExcelColumns").Items.Cast<string>().ToArray();
                In<ListBox>(m, "lstTableFields").SelectedIndex = 0;
                // Links Title to B; each connection reads "column = field".
                In<ListBox>(m, "lstExcelColumns").SelectedItem = "B";
                In<Button>(m, "btnLink").PerformClick();
                connections = In<ListBox>(m, "lstConnections").Items.Cast<string>().ToArray();
                In<Button>(m, "btnOK").PerformClick();
            });
            Click(form, "btnMapFields_Click");
            Assert.Equal(new[] { "A", "B", "C" }, columns);
            Assert.Equal(new[] { "B = Title", "C = Code" }, connections);
            Assert.Equal("UD_ScreenMap", form.Tablename);
            Assert.Equal("UD_ScreenMap", G<ComboBox>("cmbTable").Text);
            // OK carries both the new link and the existing one back into the screen's fields,
            // together with the table name.
            Assert.Equal(new[] { "Title nvarchar Excel B", "Code int Excel C" }, Fields());
        }

        [Fact]
        public void UnlinkingClearsTheColumnAndAConnectionSelectsItsColumnAndField()
        {
            // Code is on AB, while Title and Name share A.
            Open(Model(TempDir(), "UD_ScreenMap", Field("Code", "int", "4", "Excel", "AB") + Field("Title", "nvarchar", "100", "Excel", "A")
                + Field("Name", "nvarchar", "100", "Excel", "A")), edit: true);
            List<string> seen = new List<string>();
            OnDialog<ExcelMapFieldsForm>(m =>
            {
                ListBox fields = In<ListBox>(m, "lstTableFields"), columns = In<ListBox>(m, "lstExcelColumns"), connections = In<ListBox>(m, "lstConnections");
                // Of two fields on one column, the selected one keeps its selection and its own connection.
                fields.SelectedIndex = 2;
                seen.Add(fields.Text + "/" + connections.Text);
                fields.SelectedIndex = 1;
                seen.Add(columns.Text + "/" + connections.Text);
                In<Button>(m, "btnUnlink").PerformClick();
                // Unlinking removes Title's connection and leaves Link enabled.
                seen.Add(string.Join(",", connections.Items.Cast<string>()) + "/" + In<Button>(m, "btnLink").Enabled);
                connections.SelectedIndex = 0;
                // Selecting the AB connection selects column AB and field Code.
                seen.Add(columns.Text + "/" + fields.Text);
            });
            Click(form, "btnMapFields_Click");
            Assert.Equal(new[] { "Name/A = Name", "A/A = Title", "AB = Code,A = Name/True", "AB/Code" }, seen);
            // The unlinked Title falls back to a default value source.
            Assert.Equal("Title nvarchar DefaultValue", Fields()[1]);
        }

        // ---- scripts

        void AddScript(string handler, string file, bool ignoreable = false)
        {
            // The load dialog is answered with the path, a description equal to the file name, and
            // the ignorable flag.
            OnDialog<LoadSqlFile>(d =>
            {
                In<TextBox>(d, "txtFilePath").Text = file;
                In<TextBox>(d, "txtDescription").Text = Path.GetFileNameWithoutExtension(file);
                In<CheckBox>(d, "chkIgnoreable").Checked = ignoreable;
                In<Button>(d, "btnOK").PerformClick();
            });
            Click(form, handler);
        }

        [Fact]
        public void AddedScriptsAreCopiedBesideTheModelAndAnOverwriteCanBeDeclined()
        {
            string dir = TempDir(), source = TempDir();
            // Sources live in a different folder from the model, so copying is observable.
            foreach (string name in new[] { "pre", "val", "post" })
                File.WriteAllText(Path.Combine(source, name + ".sql"), "SELECT '" + name + "'");
            Open(Model(dir, "UD_ScreenScripts", ""), edit: true);
            AddScript("btnLoadSqlPreprocess_Click", Path.Combine(source, "pre.sql"));
            AddScript("btnLoadSqlvalidity_Click", Path.Combine(source, "val.sql"), true);
            AddScript("btnLoadSqlPost_Click", Path.Combine(source, "post.sql"));
            string[] copies = { Path.Combine(dir, "PreImportScripts", "pre.sql"), Path.Combine(dir, "ValidityImportScripts", "val.sql"), Path.Combine(dir, "PostImportScripts", "post.sql") };
            // The second space-separated cell of each row is the copied path, under
            // PreImportScripts, ValidityImportScripts or PostImportScripts beside the model.
            Assert.Equal(copies, new[] { "grdPreprocess", "grdValidity", "grdPost" }.SelectMany(g => Rows(G<DataGridView>(g))).Select(r => r.Split(' ')[1]));
            Assert.Equal(new[] { "SELECT 'pre'", "SELECT 'val'", "SELECT 'post'" }, copies.Select(File.ReadAllText));
            Assert.Equal(true, G<DataGridView>("grdValidity").Rows[0].Tag);
            // Declining the question about overwriting a same-named copy keeps the list at one row
            // and leaves one message.
            Reply = DialogResult.No;
            AddScript("btnLoadSqlPreprocess_Click", Path.Combine(source, "pre.sql"));
            Assert.Single(G<DataGridView>("grdPreprocess").Rows);
            Assert.Contains("همنام", Messages.Single());
        }

        [Fact]
        public void ScriptsMoveFirstPreviousNextLastAndAreRemovedInEachList()
        {
            Open(Model(TempDir(), "UD_ScreenScripts", "", Scripts("a", "b", "c"), Scripts("a", "b", "c"), Scripts("a", "b", "c")), edit: true);
            foreach (string[] list in new[] {
                new[] { "grdPreprocess", "btnFirst", "btnNext", "btnLast", "btnPrevious", "btnRemove" },
                new[] { "grdValidity", "btnFirstVal", "btnNextVal", "btnLastVal", "btnPreviousVal", "btnRemoveValidity" },
                new[] { "grdPost", "btnFirstpost", "btnNextPost", "btnLastPost", "btnPreviousPost", "btnRemovepost" } })
            {
                DataGridView grid = G<DataGridView>(list[0]);
                // Starts each list with c, the third row, selected.
                grid.CurrentCell = grid.Rows[2].Cells[0];
                List<string> orders = new List<string>();
                // Traced from abc: First moves c up to cab, Next moves it one down to acb, Last to
                // abc, Previous back to acb, and Remove on row 0 drops a, leaving cb.
                foreach (string button in list.Skip(1))
                {
                    if (button.StartsWith("btnRemove"))
                        grid.CurrentCell = grid.Rows[0].Cells[0];
                    Click(form, button + "_Click");
                    orders.Add(string.Concat(Column(grid, 0)));
                }
                Assert.Equal(new[] { "cab", "acb", "abc", "acb", "cb" }, orders);
            }
        }

        // ---- parameters

        [Fact]
        public void AParameterTypedAsAPersianDateIsStoredGregorianAndADeletedOneIsDropped()
        {
            string model = Model(TempDir(), "UD_ScreenParameters", "", parameters: new[] { new[] { "@pOld", "1", "قدیم", "عدد" } });
            Open(model, edit: true);
            string[] shown = null;
            OnDialog<ParameterForm>(p =>
            {
                OnDialog<EditParameterForm>(e =>
                {
                    In<TextBox>(e, "txtParameter").Text = "@pFrom";
                    // A Persian date typed as a date parameter.
                    In<TextBox>(e, "txtValue").Text = "1393/01/01";
                    In<TextBox>(e, "txtPersianName").Text = "از";
                    In<ComboBox>(e, "cmbValueType").SelectedItem = Date;
                    In<Button>(e, "btnOK").PerformClick();
                });
                In<Button>(p, "btnAddParameter").PerformClick();
                DataGridView grid = In<DataGridView>(p, "grdParameter");
                shown = Rows(grid);
                // Selects @pOld, the first row, for deletion.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                In<Button>(p, "btnDelete").PerformClick();
                In<Button>(p, "btnOK").PerformClick();
            });
            Click(form, "btnParameter_Click");
            // The grid shows the date as typed, before any save.
            Assert.Equal(new[] { "@pOld 1 قدیم عدد", "@pFrom 1393/01/01 از تاریخ" }, shown);
            Click(form, "btnSave_Click");
            // The saved model keeps only @pFrom, with 1393/01/01 stored as the Gregorian
            // 03/21/2014.
            Assert.Equal("@pFrom;03/21/2014", Xml(model, "//Parameter/ParameterText|//Parameter/Value"));
        }

        [Fact]
        public void EditParameterFormWantsANameAndValueAndAsksAboutANonPersianDate()
        {
            Open(Model(TempDir(), "UD_ScreenParameters", ""), edit: true);
            List<string> steps = new List<string>();
            OnDialog<ParameterForm>(p =>
            {
                OnDialog<EditParameterForm>(e =>
                {
                    In<TextBox>(e, "txtParameter").Text = "@pFrom";
                    // OK with only a name gives one message and keeps the dialog open.
                    In<Button>(e, "btnOK").PerformClick();
                    steps.Add(Messages.Count + " " + e.Visible);
                    In<TextBox>(e, "txtValue").Text = "03/21/2014";
                    In<ComboBox>(e, "cmbValueType").SelectedItem = Date;
                    // A non-Persian date for a date parameter raises a question; answering No
                    // gives a second message and the dialog stays open.
                    Reply = DialogResult.No;
                    In<Button>(e, "btnOK").PerformClick();
                    steps.Add(Messages.Count + " " + e.Visible);
                });
                In<Button>(p, "btnAddParameter").PerformClick();
                // No row is added when the dialog never confirms.
                steps.Add(In<DataGridView>(p, "grdParameter").Rows.Count.ToString());
            });
            Click(form, "btnParameter_Click");
            Assert.Equal(new[] { "1 True", "2 True", "0" }, steps);
        }

        [Fact]
        public void InARunParameterFormReadsTheSavedValuesShowsDatesPersianAndLetsOnlyTheValueChange()
        {
            string dir = TempDir();
            // The model's own @pFrom is 01/01/2015, which the saved file overrides.
            string model = Model(dir, "UD_ScreenRun", "", parameters: new[] { new[] { "@pFrom", "01/01/2015", "از", Date } });
            File.WriteAllText(Path.Combine(dir, "Model.Param.xml"), "<ImportModel><Parameters><Parameter><ParameterText>@pFrom</ParameterText>"
                + "<Value>03/21/2014</Value><PersianName>از</PersianName><ValueType>تاریخ</ValueType></Parameter>"
                + "<Parameter><ParameterText>@pN</ParameterText><Value>5</Value><PersianName>ن</PersianName></Parameter></Parameters></ImportModel>");
            // Opened on the model in the run mode the test name describes.
            ParameterForm run = new ParameterForm(false, model, true);
            forms.Add(run);
            run.Show();
            DataGridView grid = In<DataGridView>(run, "grdParameter");
            // A parameter without a type takes none from the one before it.
            Assert.Equal(new[] { "@pFrom 1393/01/01 از تاریخ", "@pN 5 ن " }, Rows(grid));
            grid.CurrentCell = grid.Rows[0].Cells[0];
            bool locked = false;
            OnDialog<EditParameterForm>(e =>
            {
                // In a run, the name, Persian name and type are locked, and only the value can be
                // edited.
                locked = In<TextBox>(e, "txtParameter").ReadOnly && In<TextBox>(e, "txtPersianName").ReadOnly && !In<ComboBox>(e, "cmbValueType").Enabled;
                In<TextBox>(e, "txtValue").Text = "1394/01/01";
                In<Button>(e, "btnOK").PerformClick();
            });
            Click(run, "btnReform_Click");
            Click(run, "btnOK_Click");
            Assert.True(locked);
            // The edited 1394/01/01 comes back as 03/21/2015, and @pN keeps an empty type.
            Assert.Equal(new[] { "@pFrom 03/21/2015 تاریخ", "@pN 5 " }, run.Params.Select(p => p.Parameter + " " + p.Value + " " + p.ValueType));
        }

        // ---- save and OK

        [Fact]
        public void ASavedModelReadsBackTheSameInANewScreen()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenOK; CREATE TABLE UD_ScreenOK (Title nvarchar(50), Code int, Made datetime)");
            string dir = TempDir();
            // Title is on B, Code starts at 7, and Made is a Shamsi default date with Persian
            // digits and a slash format.
            string model = Model(dir, "UD_ScreenOK", Field("Title", "nvarchar", "100", "Excel", "B")
                + Field("Code", "int", "4", "IncDefaultValue").Replace("<IncDefaultVal>", "<IncDefaultVal>7")
                + Field("Made", "datetime", "8", "DefaultValue", "", "1393/01/01").Replace("Miladi", "Shamsi").Replace("<PersianNum>0", "<PersianNum>1").Replace("yyyy-MM-dd", "yyyy/MM/dd"),
                Scripts("p.sql"), Scripts("i.sql", "v.sql"), Scripts("q.sql"), new[] { new[] { "@pV", "5", "مقدار", "عدد" } });
            Open(model, edit: true);
            // Snapshots of the fields and script grids before saving are compared with a second
            // screen opened afterwards.
            string[] fields = G<ListBox>("lstTableFields").Items.Cast<TableFieldInfo>().Select(Describe).ToArray();
            string[][] scripts = new[] { "grdPreprocess", "grdValidity", "grdPost" }.Select(g => Rows(G<DataGridView>(g))).ToArray();
            // Header changes to the name, flag, type, delimiter and encoding need edit mode, which
            // Open enabled.
            G<TextBox>("txtModelName").Text = "ذخیره";
            G<CheckBox>("chkExcelBugFix").Checked = false;
            G<ComboBox>("cmbType").SelectedItem = Text;
            G<ComboBox>("cmbDelimiter").Text = "|";
            G<ComboBox>("cmbEncoding").SelectedItem = "UTF-8";
            Click(form, "btnSave_Click");
            // Saving keeps the model's path as the current one.
            Assert.Equal(model, VeldaTorSettings.FilePath);

            // A second screen reads the same file back from scratch.
            Open(model);
            Assert.Equal("ذخیره", G<TextBox>("txtModelName").Text);
            Assert.False(G<CheckBox>("chkExcelBugFix").Checked);
            Assert.Equal(new[] { Text, "UTF-8", "UD_ScreenOK" }, new[] { "cmbType", "cmbEncoding", "cmbTable" }.Select(n => G<ComboBox>(n).Text));
            Assert.Equal(fields, G<ListBox>("lstTableFields").Items.Cast<TableFieldInfo>().Select(Describe));
            Assert.Equal(scripts, new[] { "grdPreprocess", "grdValidity", "grdPost" }.Select(g => Rows(G<DataGridView>(g))));
            Assert.Equal(new object[] { true, false }, G<DataGridView>("grdValidity").Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
            // The model stores the pre-import script's text, not just its path.
            Assert.Equal("SELECT 'p.sql'", Xml(model, "//FilePathSelectScript"));
            string[] parameters = null;
            OnDialog<ParameterForm>(p => parameters = Rows(In<DataGridView>(p, "grdParameter")));
            Click(form, "btnParameter_Click");
            Assert.Equal(new[] { "@pV 5 مقدار عدد" }, parameters);
            Assert.Empty(Messages);
            // "one other character" as the delimiter, not only the four listed ones, comes back.
            Assert.Equal("|", G<ComboBox>("cmbDelimiter").Text);
        }

        [Fact]
        public void OKWritesTheModelRecordsItsPathAndStoresThePreviewSettings()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenOK; CREATE TABLE UD_ScreenOK (Title nvarchar(50))");
            string model = Model(TempDir(), "UD_ScreenOK", Field("Title", "nvarchar", "100", "Excel", "A"));
            // Clears the list so the count afterwards is only what OK writes.
            using (RegistryKey key = Recent())
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
            Open(model, edit: true);
            G<TextBox>("txtModelName").Text = "تأیید";
            G<NumericUpDown>("numLimitSamplePreview").Value = 42;
            G<NumericUpDown>("numSkipRows").Value = 4;
            // The screen was opened with Show, not as a modal dialog; OK only sets DialogResult,
            // so the checks after the click still reach the screen.
            G<Button>("btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Empty(Messages);
            Assert.Equal("تأیید", Xml(model, "//ModelName"));
            using (RegistryKey key = Recent())
            {
                // OK leaves ten list entries, and the model's path is exactly one of them.
                Assert.Equal(10, key.GetValueNames().Length);
                Assert.Single(key.GetValueNames(), n => (string)key.GetValue(n) == model);
            }
            // The preview settings typed on the screen are stored in VeldaTorSettings.
            Assert.Equal(42, VeldaTorSettings.SampleFilePreviewLimit);
            Assert.Equal(4, VeldaTorSettings.NumSkipRows);
        }

        [Fact]
        public void OKShiftsAFullRecentFileListDownAndLeavesAListedPathAlone()
        {
            string model = Model(TempDir(), "UD_ScreenOK", "");
            // Fills all ten slots with old1 to old10.
            using (RegistryKey key = Recent())
                for (int i = 1; i <= 10; i++)
                    key.SetValue("RecentFile" + i, "old" + i);
            Open(model);
            // Clicked twice: the first OK inserts the path, and the second finds it already
            // listed.
            G<Button>("btnOK").PerformClick();
            Click(form, "btnOK_Click");
            using (RegistryKey key = Recent())
                Assert.Equal(new[] { model }.Concat(Enumerable.Range(1, 9).Select(i => "old" + i)), Enumerable.Range(1, 10).Select(i => key.GetValue("RecentFile" + i)));
            Assert.Equal(model, form.FilePath);
        }

        [Fact]
        public void OKKeepsTheScreenOpenWithAMessageUntilEachCheckPasses()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenOK; CREATE TABLE UD_ScreenOK (Title nvarchar(50))");
            // Every field is invalid except Paid; the model's table name is empty and Made's
            // default is the empty date mask.
            string model = Model(TempDir(), "", Field("Code", "int", "4", "Excel") + Field("Num", "int", "4", "IncDefaultValue")
                + Field("Made", "datetime", "8", "DefaultValue", "", "    /  /") + Field("Paid", "datetime", "8", "Excel", "A"));
            ListBox list = null;
            // Each failed check is one click on the shown screen; the next step runs only while it is still open.
            Func<string, Action> refused = message => () =>
            {
                // Clears the messages so that Single sees only this click's message.
                Messages.Clear();
                G<Button>("btnOK").PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Contains(message, Messages.Single());
            };
            // Checks are refused in order, each only after the earlier ones pass: Code's Excel
            // column, Num's value, Made's date, Paid's date, the table name, the model path, the
            // model name, the delimiter, the fixed widths and their format.
            DialogResult result = ShowDialog(model,
                () => { AltW(true); list = G<ListBox>("lstTableFields"); },
                refused("ستون اکسلی برای Code"),
                () => { list.SelectedIndex = 0; G<ComboBox>("cmbExcel").SelectedItem = "A"; },
                refused("مقداری برای فیلد Num"),
                () => { list.SelectedIndex = 1; G<TextBox>("txtIncDefaultVal").Text = "5"; },
                refused("Made"),
                () => { list.SelectedIndex = 2; G<MaskedTextBox>("maskDefaultValue").Text = "03212014"; },
                // A date field switched to a default value with nothing typed holds the empty mask.
                () => { list.SelectedIndex = 3; G<RadioButton>("rdDefaultValue").PerformClick(); },
                refused("Paid"),
                () => G<MaskedTextBox>("maskDefaultValue").Text = "03212014",
                refused("نام جدول"),
                () => { G<ComboBox>("cmbTable").SelectedItem = "UD_ScreenOK"; Click(form, "btnNew_Click"); },
                refused("مسیر فایل مدل"),
                () => G<TextBox>("txtXmlFilePath").Text = model,
                refused("نام فایل مدل"),
                () => { G<TextBox>("txtModelName").Text = "بررسی"; G<ComboBox>("cmbType").SelectedItem = Text; G<ComboBox>("cmbDelimiter").Text = ""; },
                refused("جداکننده"),
                () => G<ComboBox>("cmbTextType").SelectedItem = Fixed,
                refused("تعداد کاراکتر هر ستون"),
                () => G<TextBox>("txtSep").Text = "5, 10",
                refused("فرمت اندازه کاراکترها اشتباه است"),
                () => { G<TextBox>("txtSep").Text = "5,10"; Messages.Clear(); G<Button>("btnOK").PerformClick(); });
            // The last step's OK passes every check and closes the modal screen with OK.
            Assert.Equal(DialogResult.OK, result);
            Assert.Empty(Messages);
            // The saved model holds the table, the text type, fixed-width splitting and the widths
            // 5,10.
            Assert.Equal("UD_ScreenOK|متنی|اندازه ثابت|5,10", Xml(model, "//Table/@Table") + "|" + Xml(model, "//Type") + "|" + Xml(model, "//TextType") + "|" + Xml(model, "//TextSep"));
        }

        // ---- edit mode

        [Fact]
        public void WithoutEditModeNothingChangesAndAltWSwitchesItOnAndOff()
        {
            string model = Model(TempDir(), "UD_ScreenEdit", Field("Title", "nvarchar", "100", "Excel", "B"), Scripts("a"));
            // The file's exact text is kept to prove that nothing is saved without edit mode.
            string saved = File.ReadAllText(model);
            Open(model);
            DataGridView grid = G<DataGridView>("grdPreprocess");
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Click(form, "btnRemove_Click");
            G<ListBox>("lstTableFields").SelectedIndex = 0;
            G<RadioButton>("rdDefaultValue").Checked = true;
            G<ComboBox>("cmbExcel").SelectedItem = "A";
            G<TextBox>("txtModelName").Text = "دیگر";
            Click(form, "btnSave_Click");
            // Without edit mode, removing a script, editing a field and saving all leave the
            // screen and the file unchanged.
            Assert.Single(grid.Rows);
            Assert.Equal(new[] { "Title nvarchar Excel B" }, Fields());
            Assert.Equal(saved, File.ReadAllText(model));
            string[] header = { "txtModelName", "cmbDelimiter", "cmbEncoding", "cmbType", "cmbTextType", "txtSep", "btnRefresh", "chkSalary", "chkExcelBugFix" };
            // Every header control is disabled outside edit mode.
            Assert.DoesNotContain(header, n => G<Control>(n).Enabled);

            // The edit dialog's box was unchecked before this switch.
            Assert.False(AltW(true));
            Assert.True(form.EnableEdit);
            Assert.All(header, n => Assert.True(G<Control>(n).Enabled, n));
            // The table choice stays disabled even in edit mode when a model has been loaded.
            Assert.False(G<ComboBox>("cmbTable").Enabled);
            Click(form, "btnRemove_Click");
            Assert.Empty(grid.Rows);
            // Switching off finds the box checked, and the header controls are disabled again.
            Assert.True(AltW(false));
            Assert.DoesNotContain(header, n => G<Control>(n).Enabled);
        }

        // ---- payroll database

        [Fact]
        public void ThePayrollCheckBoxListsThePayrollDatabasesTablesAndBack()
        {
            Query("DROP TABLE IF EXISTS UD_ScreenPay; CREATE TABLE UD_ScreenPay (V int)", payroll: true);
            Open("", edit: true);
            CheckBox salary = G<CheckBox>("chkSalary");
            Assert.DoesNotContain("UD_ScreenPay", G<ComboBox>("cmbTable").Items.Cast<string>());
            // Checking the box sets SalaryDataBase to 1, moves the connection to the payroll
            // catalog and reloads the table list from there.
            salary.Checked = true;
            Assert.Equal(1, form.SalaryDataBase);
            Assert.Equal("VeldaWorkspace", LanlafenDBConnection.Connection.Database);
            Assert.Contains("UD_ScreenPay", G<ComboBox>("cmbTable").Items.Cast<string>());
            // Unchecking returns to the AVeldaWorkspace catalog and its tables.
            salary.Checked = false;
            Assert.Equal("AVeldaWorkspace", LanlafenDBConnection.Connection.Database);
            Assert.DoesNotContain("UD_ScreenPay", G<ComboBox>("cmbTable").Items.Cast<string>());
        }

        // ---- Excel library

        [Fact]
        public void NoOfficeChoosesTheExcelLibraryAndExcelKillAsksBeforeClosing()
        {
            try
            {
                Properties.Settings.Default.ExcelLibrary = "Interop";
                Open("");
                CheckBox noOffice = G<CheckBox>("chkNoOffice");
                // The box mirrors the library setting: Interop shows unchecked.
                Assert.False(noOffice.Checked);
                noOffice.Checked = true;
                Assert.Equal("ClosedXML", Properties.Settings.Default.ExcelLibrary);
                noOffice.Checked = false;
                Assert.Equal("Interop", Properties.Settings.Default.ExcelLibrary);
            }
            finally
            {
                // Settings are shared across tests, so the library is put back even when an
                // assertion fails.
                Properties.Settings.Default.ExcelLibrary = "ClosedXML";
            }
            // The kill itself is not run: it ends every process named EXCEL on the machine.
            Reply = DialogResult.No;
            // Declining the confirmation leaves exactly one message.
            Click(form, "btnExcelKill_Click");
            Assert.Contains("اکسل", Messages.Single());
        }

        // ---- column letters

        [Fact]
        public void ColumnLettersRunAToZThenAAAndCompareByPosition()
        {
            // Index to letters is zero-based: 25 is Z, 26 is AA, 701 is ZZ (26 + 26 × 26 − 1) and
            // 702 is AAA.
            Assert.Equal(new[] { "A", "Z", "AA", "ZZ", "AAA" }, new[] { 0, 25, 26, 701, 702 }.Select(global::VeldaTor.VeldaTor.ColumnIndexToColumnHeader));
            using (ExcelConfigureForm screen = new ExcelConfigureForm())
            {
                // Calls the private comparison on a screen that was never shown, disposed by the
                // using.
                Func<string, string, bool> after = (a, b) => (bool)Call(screen, "IsExcelColumnGreaterThan", a, b);
                // The comparison goes by position, not alphabet: AA comes after Z even though it
                // sorts before it as text, and a column is not after itself.
                Assert.Equal(new[] { true, false, true, false, false },
                    new[] { after("AA", "Z"), after("Z", "AA"), after("AC", "AB"), after("AB", "AC"), after("AB", "AB") });
            }
        }
    }
}
