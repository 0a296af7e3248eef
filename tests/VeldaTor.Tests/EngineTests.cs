/*
 * Exercises the import and export engine directly. Each test creates its tables with Query, writes
 * an import model with Model and Field where one is needed, and calls one static method of
 * TableFieldInfo, DataTableToExcel or LanlafenDBConnection. It then checks the database rows,
 * workbook cells, log lines and Messages that the call leaves behind. State is shared through
 * static members (LanlafenAPI host values, DataTableToExcel.ForceAbort, Properties.Settings and
 * the open connection), so the constructor resets it before each test. Tests that change a setting
 * or the catalog put it back themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DotNetPluginCommon;
using TELRANIX;
using Xunit;
using static VeldaTor.Tests.Support;

namespace VeldaTor.Tests
{
    /// <summary>The engine calls that the host's import and export make, against the SQL Server stand-in.</summary>
    public class EngineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset and the connection to the main
        /// catalog come before every test; the payroll test switches catalogs on its own and
        /// switches back.
        /// </summary>
        public EngineTests()
        {
            Reset();
            LanlafenDBConnection.PrepareConnection(false);
        }

        /// <summary>
        /// Flattens a query result to one string per row, with the values joined by colons; a row
        /// with Who model, FP 7 and UserId 3 reads "model:7:3".
        /// </summary>
        static string[] Rows(string sql)
        {
            return Query(sql).Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)).ToArray();
        }

        [Fact]
        public void TableExistCreatesAMissingTableFromTheModelOnce()
        {
            // The model declares Title as nvarchar 50 and Code as int 4, for a table that does not
            // exist yet.
            string model = Model(TempDir(), "UD_Made", Field("Title", "nvarchar", "50") + Field("Code", "int", "4"));
            // Both calls return true: the first creates UD_Made and the second finds it already
            // there, so the field list below holds each column once.
            Assert.True(TableFieldInfo.TableExist(model));
            Assert.True(TableFieldInfo.TableExist(model));
            // Sizes are read from the table as it was built: the declared nvarchar 50 comes back
            // as 100, while the int keeps 4.
            Assert.Equal(new[] { "Title nvarchar 100", "Code int 4" },
                TableFieldInfo.GetFieldsNameType("UD_Made").Select(f => f.Name + " " + f.DataType + " " + f.FieldSize));
            Assert.Empty(Messages);
        }

        [Fact]
        public void TableExistReportsABadModel()
        {
            string dir = TempDir();
            // An unclosed root element cannot be parsed as XML.
            File.WriteAllText(Path.Combine(dir, "Bad.xml"), "<ImportModel>");
            // A parse failure yields false and exactly one message, not an exception.
            Assert.False(TableFieldInfo.TableExist(Path.Combine(dir, "Bad.xml")));
            Assert.Single(Messages);
        }

        [Fact]
        public void PreProcessSubstitutesTheModelsThenTheSavedParametersAndTheHostsValues()
        {
            // FP and UserId are meant to receive the host's values, and Who receives the model's
            // text parameter.
            Query("CREATE TABLE UD_Pre (Who nvarchar(20), FP int, UserId int)");
            string dir = TempDir();
            // '@pWho' sits inside quotes, so the substitution is textual and the value lands
            // inside the string literal. Each parameter entry is a name, value, Persian name and
            // type.
            string model = Model(dir, "UD_Pre", "", pre: new[] { new[] { "pre.sql", "INSERT INTO UD_Pre VALUES ('@pWho', @pLanlafenFPId, @pLanlafenUserId)" } },
                parameters: new[] { new[] { "@pWho", "model", "کی", "متن" } });
            // @pLanlafenFPId and @pLanlafenUserId are filled from these host properties; no model
            // parameter declares them.
            LanlafenAPI.CurrentFPId = 7;
            LanlafenAPI.LoggedOnUserId = 3;
            // On the first run no saved parameter file exists yet, so @pWho takes the model's
            // value and the row is model:7:3.
            Assert.True(TableFieldInfo.PreProcess(model, false, new List<string>()));
            // A Model.Param.xml beside the model holds saved values, and these take precedence
            // over the model's own values.
            File.WriteAllText(Path.Combine(dir, "Model.Param.xml"),
                "<ImportModel><Parameters><Parameter><ParameterText>@pWho</ParameterText><Value>saved</Value><PersianName>کی</PersianName></Parameter></Parameters></ImportModel>");
            Assert.True(TableFieldInfo.PreProcess(model, false, new List<string>()));
            // Two runs give two rows, in order: the model value, then the saved one, with the host
            // values 7 and 3 in both.
            Assert.Equal(new[] { "model:7:3", "saved:7:3" }, Rows("SELECT * FROM UD_Pre"));
        }

        [Fact]
        public void PreProcessStopsOnAFailingScript()
        {
            // The script inserts into a table that does not exist, so it fails on the server.
            string model = Model(TempDir(), "UD_None", "", pre: new[] { new[] { "bad.sql", "INSERT INTO UD_Missing VALUES (1)" } });
            List<string> logs = new List<string>();
            // With logging on, the server error naming UD_Missing goes into logs, and a message
            // names the failing script.
            Assert.False(TableFieldInfo.PreProcess(model, true, logs));
            Assert.Contains(logs, l => l.Contains("UD_Missing"));
            Assert.Contains(Messages, m => m.Contains("bad"));
        }

        [Fact]
        public void ValidityProcessReturnsNothingWhenTheScriptFindsNothing()
        {
            Query("CREATE TABLE UD_Valid (Code int)");
            // The third entry is the ignorable flag; the query finds no rows because the table is
            // empty.
            string model = Model(TempDir(), "UD_Valid", "", valid: new[] { new[] { "v.sql", "SELECT Code FROM UD_Valid WHERE Code > 0", "False" } });
            DataTable result = TableFieldInfo.ValidityProcess(model, false, new List<string>());
            Assert.Equal(0, result.Rows.Count);
        }

        [Theory]
        [InlineData("True", true, 0)]
        [InlineData("True", false, 1)]
        [InlineData("False", true, 1)]
        public void ValidityProcessShowsFoundRowsAndLetsOnlyAnIgnorableScriptPass(string ignoreable, bool goOn, int rowsLeft)
        {
            // IF NOT EXISTS together with DELETE lets all three theory cases share one table that
            // holds exactly one offending row, Code -1.
            Query("CREATE TABLE IF NOT EXISTS UD_Invalid (Code int); DELETE FROM UD_Invalid; INSERT INTO UD_Invalid VALUES (-1)");
            string model = Model(TempDir(), "UD_Invalid", "", valid: new[] { new[] { "v.sql", "SELECT Code FROM UD_Invalid WHERE Code < 0", ignoreable } });
            bool shown = false, offered = false;
            // The handler records that the log was shown and whether its continue button is
            // visible. It clicks that button only when the case wants to go on and the button is
            // offered; otherwise it closes the log.
            OnDialog<ValidityProcessLog>(log =>
            {
                shown = true;
                System.Windows.Forms.Button goOnButton = Find<System.Windows.Forms.Button>(log, b => b.Name == "btnContinue");
                offered = goOnButton != null && goOnButton.Visible;
                if (goOn && offered)
                    goOnButton.PerformClick();
                else
                    log.Close();
            });
            DataTable result = TableFieldInfo.ValidityProcess(model, false, new List<string>());
            Assert.True(shown);
            // The button is offered only for an ignorable script. With True and continuing, 0 rows
            // come back. With True and closing, 1 row comes back. With False, going on is not
            // possible and 1 row comes back.
            Assert.Equal(ignoreable == "True", offered);
            Assert.Equal(rowsLeft, result.Rows.Count);
        }

        [Fact]
        public void InsertFieldWritesValuesAndTheServersDateAndIncrementalGivesTheIntMaxima()
        {
            Query("CREATE TABLE UD_Ins (Title nvarchar(20), Code int, Made datetime)");
            List<TableFieldInfo> fields = TableFieldInfo.GetFieldsNameType("UD_Ins").ToList();
            // Before any insert, Code is already listed but with an empty maximum, because the
            // table is empty.
            Assert.Equal("", TableFieldInfo.Incremental(fields, "UD_Ins")["Code"]);
            List<string> logs = new List<string>();
            // The first insert is logged and the second is not. GETDATE() goes into the SQL
            // unchanged, while the other values become parameters.
            Assert.True(TableFieldInfo.InsertField("UD_Ins", new Dictionary<string, string> { { "Title", "سلام" }, { "Code", "5" }, { "Made", "GETDATE()" } }, fields, true, logs));
            Assert.True(TableFieldInfo.InsertField("UD_Ins", new Dictionary<string, string> { { "Title", "b" }, { "Code", "9" }, { "Made", "GETDATE()" } }, fields, false, logs));
            // This log line belongs to the first insert: Title and Code become @p0 and @p1 in
            // field order, and GETDATE() stays inline.
            Assert.Contains(logs, l => l.Contains("INSERT INTO UD_Ins ([Title],[Code],[Made]) VALUES (@p0,@p1,GETDATE())"));
            DataTable rows = Query("SELECT Title, Made FROM UD_Ins ORDER BY Code");
            Assert.Equal("سلام", rows.Rows[0][0]);
            // The date comes from the server's clock, so only the day part is compared.
            Assert.Equal(DateTime.Today, ((DateTime)rows.Rows[0][1]).Date);
            Dictionary<string, string> maxima = TableFieldInfo.Incremental(fields, "UD_Ins");
            // Of the three columns, only the int Code gets a maximum; after inserting 5 and 9 that
            // maximum is 9.
            Assert.Equal(new[] { "Code" }, maxima.Keys);
            Assert.Equal("9", maxima["Code"]);
            // A field list that names a column the table lacks makes the insert return false.
            Assert.False(TableFieldInfo.InsertField("UD_Ins", new Dictionary<string, string> { { "Title", "x" } }, new List<TableFieldInfo> { new TableFieldInfo { Name = "Nowhere" } }, false, logs));
        }

        [Fact]
        public void PostProcessCommitsAndRollsBackAFailingScript()
        {
            Query("CREATE TABLE UD_Post (V int)");
            string dir = TempDir();
            // The good script takes @pV from the model parameter's value, 1.
            string good = Model(dir, "UD_Post", "", post: new[] { new[] { "a.sql", "INSERT INTO UD_Post VALUES (@pV)" } }, parameters: new[] { new[] { "@pV", "1", "", "عدد" } }, name: "Good.xml");
            // The first insert in this script succeeds before the second fails, so row 2 shows
            // whether the whole script was rolled back.
            string bad = Model(dir, "UD_Post", "", post: new[] { new[] { "b.sql", "INSERT INTO UD_Post VALUES (2); INSERT INTO UD_Missing VALUES (3)" } }, name: "Bad.xml");
            // This script ends its own transaction, and the engine counts that as a failure too.
            string undone = Model(dir, "UD_Post", "", post: new[] { new[] { "c.sql", "INSERT INTO UD_Post VALUES (4); ROLLBACK TRANSACTION" } }, name: "Undone.xml");
            Assert.True(TableFieldInfo.PostProcess(good, false, new List<string>()));
            Assert.False(TableFieldInfo.PostProcess(bad, false, new List<string>()));
            Assert.False(TableFieldInfo.PostProcess(undone, false, new List<string>()));
            // Only 1 remains: row 2 from the failing script and row 4 from the self-rolled-back
            // script are both gone.
            Assert.Equal(new[] { "1" }, Rows("SELECT V FROM UD_Post"));
            Assert.Contains(Messages, m => m.Contains("b"));
        }

        [Fact]
        public void SaveTextToExcelPutsEachCellAtItsRowAndColumn()
        {
            // In a fresh home folder, saving one setting keeps the others' defaults: the driver is still the Excel library.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Only the user.config files of this test assembly are deleted, so the settings start
            // again from their defaults.
            foreach (string file in Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).Where(f => f.Contains("VeldaTor.Tests")))
                File.Delete(file);
            Properties.Settings.Default.Reload();
            // This call saves one setting; the Reload after it reads the persisted file back in
            // place of the in-memory values.
            TableFieldInfo.GetFieldsNameType("UD_Text");
            Properties.Settings.Default.Reload();
            string path = Path.Combine(TempDir(), "text.xlsx");
            // Row and Column are zero-based, so Row 1, Column 2 lands in cell (2, 3). The
            // assertion's failure text joins the recorded Messages.
            Assert.True(TableFieldInfo.SaveTextToExcel(path, new List<ExcelFields> {
                new ExcelFields { Row = 0, Column = 0, strText = "a" }, new ExcelFields { Row = 1, Column = 2, strText = "ج" },
                new ExcelFields { Row = 0, Column = 1, strText = "c:\\new\nline" } }), string.Join(";", Messages));
            // This path treats the file just written as a folder, so the save fails and returns
            // false.
            Assert.False(TableFieldInfo.SaveTextToExcel(Path.Combine(path, "text.xlsx"), new List<ExcelFields> { new ExcelFields { strText = "a" } }));
            using (XLWorkbook book = new XLWorkbook(path))
            {
                Assert.Equal("a", book.Worksheet(1).Cell(1, 1).GetString());
                // The backslash and the embedded newline survive the round trip unchanged.
                Assert.Equal("c:\\new\nline", book.Worksheet(1).Cell(1, 2).GetString());
                Assert.Equal("ج", book.Worksheet(1).Cell(2, 3).GetString());
                Assert.Equal("", book.Worksheet(1).Cell(2, 1).GetString());
            }
        }

        /// <summary>
        /// Builds a table with a Persian-named text column and an int Code; row i holds the text
        /// prefix followed by i, and the number i.
        /// </summary>
        static DataTable People(int rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("نام");
            table.Columns.Add("Code", typeof(int));
            for (int i = 0; i < rows; i++)
                table.Rows.Add("ردیف" + i, i);
            return table;
        }

        /// <summary>
        /// Reads the first two cells of each used row of sheet 1, joined by a colon, with the
        /// header row included.
        /// </summary>
        static string[] Sheet(string path)
        {
            using (XLWorkbook book = new XLWorkbook(path))
                return book.Worksheet(1).RowsUsed().Select(r => r.Cell(1).GetString() + ":" + r.Cell(2).GetString()).ToArray();
        }

        [Fact]
        public void ExportWritesNamesThenRowsAndReportsProgress()
        {
            string path = Path.Combine(TempDir(), "export.xlsx");
            List<string> calls = new List<string>();
            // With four rows, progress is reported at 25, 50, 75 and 100, each time unfinished and
            // not aborted, and then once more at 100 with finished true.
            Assert.True(DataTableToExcel.Export(People(4), path, false, (p, finished, aborted, ok) => { calls.Add(p + " " + finished + " " + aborted + " " + ok); return true; }));
            Assert.Equal(new[] { "25 False False True", "50 False False True", "75 False False True", "100 False False True", "100 True False True" }, calls);
            Assert.Equal(new[] { "نام:Code", "ردیف0:0", "ردیف1:1", "ردیف2:2", "ردیف3:3" }, Sheet(path));
            DataTable lines = People(2);
            // Newlines in a column name and in a cell value are written as they are.
            lines.Columns[0].ColumnName = "نام\nو نشان";
            lines.Rows[0][0] = "c:\\new\nline";
            Assert.True(DataTableToExcel.Export(lines, path, false));
            Assert.Equal(new[] { "نام\nو نشان:Code", "c:\\new\nline:0", "ردیف1:1" }, Sheet(path));
            // A path nested under an existing file makes Export return false.
            Assert.False(DataTableToExcel.Export(People(1), Path.Combine(path, "export.xlsx"), false));
        }

        [Fact]
        public void ExportStopsWhenTheDelegateOrForceAbortSaysSo()
        {
            string dir = TempDir();
            List<bool> aborted = new List<bool>();
            // The delegate returns true at 25 and false at 50, which stops the export; Export
            // still returns true.
            Assert.True(DataTableToExcel.Export(People(4), Path.Combine(dir, "a.xlsx"), false, (p, finished, a, ok) => { aborted.Add(a); return p < 50; }));
            // After the stop, the file holds only the header and the first data row.
            Assert.Equal(new[] { "نام:Code", "ردیف0:0" }, Sheet(Path.Combine(dir, "a.xlsx")));
            Assert.True(aborted.Last());
            // ForceAbort is static: set before the call, it stops the export before any data row
            // is written, and Export clears it again.
            DataTableToExcel.ForceAbort = true;
            Assert.True(DataTableToExcel.Export(People(4), Path.Combine(dir, "b.xlsx"), false));
            Assert.False(DataTableToExcel.ForceAbort);
            Assert.Equal(new[] { "نام:Code" }, Sheet(Path.Combine(dir, "b.xlsx")));
        }

        [Fact]
        public void TheOfficePathReportsFailureWithoutExcel()
        {
            // The Interop setting sends both calls down the Office automation path, which the test
            // expects to fail.
            Properties.Settings.Default.ExcelLibrary = "Interop";
            try
            {
                string last = null;
                // The delegate still receives a final report: 100, finished, and not ok.
                Assert.False(DataTableToExcel.Export(People(1), Path.Combine(TempDir(), "o.xlsx"), true, (p, f, a, ok) => { last = p + " " + f + " " + ok; return true; }));
                Assert.Equal("100 True False", last);
                Assert.False(TableFieldInfo.SaveTextToExcel(Path.Combine(TempDir(), "o.xlsx"), new List<ExcelFields>()));
                // One message comes from each of the two failed calls.
                Assert.Equal(2, Messages.Count);
            }
            finally
            {
                // Settings are shared across tests, so the library is restored even when an
                // assertion fails.
                Properties.Settings.Default.ExcelLibrary = "ClosedXML";
            }
        }

        [Fact]
        public void RetrieveSPRecordsReturnsAProceduresRowsOrItsError()
        {
            // The procedure echoes its two parameters back as the columns First and Second.
            Query("CREATE PROCEDURE UD_Find @A nvarchar(10), @B nvarchar(10) AS SELECT @A AS First, @B AS Second");
            Exception error;
            TimeSpan took;
            // Parameter names and values are paired by their position in the two arrays.
            DataTable rows = LanlafenDBConnection.RetrieveSPRecords("UD_Find", new[] { "@A", "@B" }, new[] { "x", "ی" }, out error, out took);
            Assert.Null(error);
            Assert.Equal("x:ی", string.Join(":", rows.Rows[0].ItemArray));
            Assert.Equal(new[] { "First", "Second" }, rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // One name with two values makes the call return null and report the error through the
            // out parameter instead of throwing.
            Assert.Null(LanlafenDBConnection.RetrieveSPRecords("UD_Find", new[] { "@A" }, new[] { "x", "y" }, out error, out took));
            Assert.NotNull(error);
            // A procedure that does not exist yields a SqlException in error.
            Assert.Null(LanlafenDBConnection.RetrieveSPRecords("UD_Absent", new string[0], new string[0], out error, out took));
            Assert.IsType<System.Data.SqlClient.SqlException>(error);
            Assert.True(LanlafenDBConnection.Disconnect());
            // After Disconnect, the next call still runs without an error.
            LanlafenDBConnection.RetrieveSPRecords("UD_Find", new[] { "@A", "@B" }, new[] { "x", "y" }, out error, out took);
            Assert.Null(error);
        }

        [Fact]
        public void ThePayrollConnectionUsesTheCatalogWithoutItsLeadingA()
        {
            // With payroll set to true, the table is created on the payroll catalog, not the main
            // one.
            Query("CREATE TABLE IF NOT EXISTS UD_Payroll (V int)", payroll: true);
            LanlafenDBConnection.PrepareConnection(true);
            // The payroll catalog is VeldaWorkspace, the main catalog's name without its leading
            // A.
            Assert.Equal("VeldaWorkspace", LanlafenDBConnection.Connection.Database);
            Assert.Contains("UD_Payroll", TableFieldInfo.Tables);
            // Back on the main catalog, the payroll table is no longer listed.
            LanlafenDBConnection.PrepareConnection(false);
            Assert.DoesNotContain("UD_Payroll", TableFieldInfo.Tables);
            Assert.True(LanlafenDBConnection.Disconnect());
        }

        [Fact]
        public void TablesListsOnlyUserTablesNamedUD()
        {
            // Both tables exist, but only the one with the UD_ prefix is listed.
            Query("CREATE TABLE IF NOT EXISTS UD_Listed (V int); CREATE TABLE IF NOT EXISTS Other (V int)");
            Assert.Contains("UD_Listed", TableFieldInfo.Tables);
            Assert.DoesNotContain("Other", TableFieldInfo.Tables);
        }
    }
}
