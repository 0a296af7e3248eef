/*
 * Writes a DataTable to an Excel workbook at a given path, either through an external ClosedXML
 * helper process or by driving Excel over COM interop, as chosen by the ExcelLibrary setting. Both
 * paths write a header row of column names and then one row per table row. Both report progress
 * through an optional delegate and stop early when that delegate returns false or the shared
 * ForceAbort flag is set. Errors are shown in a message box rather than thrown, and the result is
 * true on success and false on failure.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using DotNetPluginCommon;
using VeldaTor.Properties;
using System.Threading;
using System.Globalization;

namespace VeldaTor
{
    public class DataTableToExcel
    {
        /// <summary>
        /// Static and shared by every export: when set, the running row loop stops before its next
        /// row and sets the flag back to false, so one request ends one export.
        /// </summary>
        public static bool ForceAbort = false;
        /// <summary>
        /// Overload without progress reporting: null is passed, so the delegate is never called.
        /// </summary>
        public static bool Export(DataTable tbl, string FileName, bool mirrored)
        {
            return Export(tbl, FileName, mirrored, null);
        }

        public static bool Export(DataTable tbl, string FileName, bool mirrored, ProgressDelegate prgrsDelegate)
        {
            bool bIsAborted = false;
            // Any setting value other than "ClosedXML" falls through to the Excel interop path.
            if (Settings.Default.ExcelLibrary == "ClosedXML")
            {
                string tempFile = null;
                try
                {
                    // The helper must sit in the folder of the executing assembly; if it is
                    // missing, a message is shown and false is returned without any progress call.
                    string driverPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LanlafenClosedXMLDriver.exe");
                    if (!File.Exists(driverPath))
                    {
                        LanlafenMessageBox.Show("فایل LanlafenClosedXMLDriver.exe در مسیر تدبیر قرار ندارد.");
                        return false;
                    }
                    // GetTempFileName creates an empty file and returns its path; the file is
                    // removed after the helper exits, or in the catch block.
                    tempFile = Path.GetTempFileName();
                    using (TextWriter writer = new StreamWriter(tempFile))
                    {
                        // Temp file layout: a column-count line, then one name per line. Each row
                        // then gets the count again, followed by one value per line. Names and
                        // values go through ToDriverLine.
                        int numberOfColumns = tbl.Columns.Count;
                        writer.WriteLine(numberOfColumns.ToString());
                        for (int col = 0; col < tbl.Columns.Count; col++)
                        {
                            writer.WriteLine(ToDriverLine(tbl.Columns[col].ColumnName));
                        }

                        int prgrs = 0;
                        int numRows = tbl.Rows.Count;
                        // With an empty table this loop never runs, so the division by numRows is
                        // never reached and only the header lines are written.
                        for (int i = 0; i < numRows; i++)
                        {
                            if (prgrs < 100)
                            {
                                // Progress is the integer percent of rows handled, and the
                                // delegate is called only when that percent changes: with 3 rows,
                                // i = 0, 1, 2 give 33, 66 and 100; with 200 rows, i = 0 gives 0
                                // and is skipped. Once 100 is reached, the check stops.
                                if ((i + 1) * 100 / numRows != prgrs)
                                {
                                    prgrs = (i + 1) * 100 / numRows;
                                    // A false return aborts before this row is written, yet the
                                    // rows already written still go to the helper, true is
                                    // returned, and the abort is passed in the final progress
                                    // call.
                                    if (prgrsDelegate != null && !prgrsDelegate(prgrs, false, false, true))
                                    {
                                        bIsAborted = true;
                                        break;
                                    }
                                }
                            }

                            if (ForceAbort)
                            {
                                ForceAbort = false;
                                bIsAborted = true;
                                break;
                            }

                            DataRow row = tbl.Rows[i];
                            writer.WriteLine(numberOfColumns.ToString());
                            for (int j = 0; j < row.ItemArray.Length; j++)
                            {
                                // A DBNull cell is not null here, so it goes through ToString,
                                // which gives an empty string.
                                writer.WriteLine(row.ItemArray[j] == null ? "" : ToDriverLine(row.ItemArray[j].ToString()));
                            }
                        }
                    }

                    using (Process closedXmlDriver = new Process())
                    {
                        // Both paths are wrapped in quotes so paths with spaces stay single
                        // arguments; this thread blocks until the helper exits.
                        closedXmlDriver.StartInfo = new ProcessStartInfo(driverPath, "export \"" + FileName + "\" \"" + tempFile + "\"");
                        closedXmlDriver.Start();
                        closedXmlDriver.WaitForExit();

                        // The temp file is deleted before the exit code is checked, so it is gone
                        // whether or not the workbook was written.
                        File.Delete(tempFile);
                        // The helper exits with 1 when it could not write the workbook.
                        if (closedXmlDriver.ExitCode != 0)
                            throw new Exception("فایل اکسل " + FileName + " ساخته نشد.");
                    }
                    if (prgrsDelegate != null)
                        prgrsDelegate(100, true, bIsAborted, true);
                    return true;
                }
                catch (Exception ex)
                {
                    LanlafenMessageBox.Show(ex.ToString());
                    try
                    {
                        if (prgrsDelegate != null)
                            prgrsDelegate(100, true, bIsAborted, false);
                        if (tempFile != null)
                            File.Delete(tempFile);
                    }
                    catch (Exception subEx)
                    {
                        LanlafenMessageBox.Show(subEx.ToString());
                    }
                    return false;
                }
            }
            else
            {
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Excel.ApplicationClass excelapp = null;
                Microsoft.Office.Interop.Excel.Workbook currentWorkbook = null;
                try
                {
                    // Excel is driven under en-US for the whole export; the culture saved just
                    // above is restored on both the success and the failure path.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    excelapp = new Excel.ApplicationClass();


                    //Using monothreaded feature of Excel
                    currentWorkbook = excelapp.Application.Workbooks.Add(Type.Missing);
                    excelapp.Columns.ColumnWidth = 30;

                    int numberOfColumns = tbl.Columns.Count;
                    for (int col = 0; col < tbl.Columns.Count; col++)
                    {
                        // Excel cells are 1-based. When mirrored, column col goes to
                        // numberOfColumns - col, so with 3 columns col 0 lands in column 3 and col
                        // 2 in column 1; otherwise it goes to col + 1.
                        if (mirrored)
                            excelapp.Cells[1, numberOfColumns - col] = tbl.Columns[col].ColumnName;
                        else
                            excelapp.Cells[1, col + 1] = tbl.Columns[col].ColumnName;
                    }

                    int prgrs = 0;
                    int numRows = tbl.Rows.Count;
                    for (int i = 0; i < numRows; i++)
                    {
                        if (prgrs < 100)
                        {
                            if ((i + 1) * 100 / numRows != prgrs)
                            {
                                prgrs = (i + 1) * 100 / numRows;
                                if (prgrsDelegate != null && !prgrsDelegate(prgrs, false, false, true))
                                {
                                    bIsAborted = true;
                                    break;
                                }
                            }
                        }

                        if (ForceAbort)
                        {
                            ForceAbort = false;
                            bIsAborted = true;
                            break;
                        }

                        DataRow row = tbl.Rows[i];
                        for (int j = 0; j < row.ItemArray.Length; j++)
                        {
                            // Data starts at sheet row 2 because row 1 holds the headers; columns
                            // are mirrored the same way as the header.
                            if (mirrored)
                                excelapp.Cells[i + 2, numberOfColumns - j] = row.ItemArray[j] == null ? "" : row.ItemArray[j].ToString();
                            else
                                excelapp.Cells[i + 2, j + 1] = row.ItemArray[j] == null ? "" : row.ItemArray[j].ToString();
                        }
                    }


                    // SaveCopyAs writes the workbook to FileName; marking it Saved afterwards lets
                    // Quit close Excel without a prompt to save changes.
                    currentWorkbook.SaveCopyAs(FileName);
                    currentWorkbook.Saved = true;
                    excelapp.Quit();
                    Thread.CurrentThread.CurrentCulture = culture;
                    // Both COM references are released and a collection is forced, so the runtime
                    // drops its hold on the Excel objects.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentWorkbook);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelapp);
                    excelapp = null;
                    GC.Collect();
                    if (prgrsDelegate != null)
                        prgrsDelegate(100, true, bIsAborted, true);
                    return true;
                }
                catch (Exception ex)
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    LanlafenMessageBox.Show(ex.ToString());
                    try
                    {
                        if (prgrsDelegate != null)
                            prgrsDelegate(100, true, bIsAborted, false);
                        // An Excel started before the error is quit and released as on success.
                        if (excelapp != null)
                        {
                            // currentWorkbook is still null if the error came before Workbooks.Add
                            // returned, so it is checked before each use.
                            if (currentWorkbook != null)
                                currentWorkbook.Saved = true;
                            excelapp.Quit();
                            if (currentWorkbook != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(currentWorkbook);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(excelapp);
                            GC.Collect();
                        }
                    }
                    catch (Exception subEx)
                    {
                        LanlafenMessageBox.Show(subEx.ToString());
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// A name or value as one line of the driver's export input: a backslash becomes "\\", a
        /// carriage return "\r" and a line feed "\n", which the driver turns back.
        /// </summary>
        internal static string ToDriverLine(string value)
        {
            // Backslashes are doubled first, so the backslashes added for \r and \n are not
            // doubled again: the input a, backslash, b, line feed gives a, backslash, backslash,
            // b, backslash, n. Null gives an empty line.
            return value == null ? "" : value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
