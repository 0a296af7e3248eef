using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ClosedXML.Excel;

namespace LanlafenClosedXMLDriver
{
    // Helper process of the plug-in for reading and writing .xlsx files with ClosedXML, used when
    // Office is not installed. The plug-in starts it and exchanges UTF-8 text files with it, one
    // item per line; in the export input a value's backslashes and line breaks come escaped as
    // \\, \r and \n:
    //   export "<xlsx>" "<in>"          in = column count, column names, then rows (count, values)
    //   exportnoheader "<xlsx>" "<in>"  in = rows only (count, values); row r goes to sheet row r+1
    //   sheetnames "<xlsx>" "<out>"     out = one sheet name per line, in workbook order
    //   load "<xlsx>" "<out>" <sheet, 0-based> 0 <row limit, -1 for all>
    //                                   out = column count, one letter per column, then each row
    //                                   from row 1 as its value count and that many values
    // Exit code 0 on success; 1 with a message on stderr on any failure.
    internal static class Program
    {
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static int Main(string[] args)
        {
            try
            {
                string command = args.Length > 0 ? args[0].ToLowerInvariant() : "";
                switch (command)
                {
                    case "export":
                        Need(args, 3);
                        Export(args[1], args[2], true);
                        break;
                    case "exportnoheader":
                        Need(args, 3);
                        Export(args[1], args[2], false);
                        break;
                    case "sheetnames":
                        Need(args, 3);
                        SheetNames(args[1], args[2]);
                        break;
                    case "load":
                        Need(args, 4);
                        Load(args[1], args[2], ParseInt(args[3], "sheet index"), args.Length > 5 ? ParseInt(args[5], "row limit") : -1);
                        break;
                    default:
                        Console.Error.WriteLine("Unknown command '" + (args.Length > 0 ? args[0] : "") + "'. Usage:");
                        Console.Error.WriteLine("  export \"<xlsx>\" \"<in>\"");
                        Console.Error.WriteLine("  exportnoheader \"<xlsx>\" \"<in>\"");
                        Console.Error.WriteLine("  sheetnames \"<xlsx>\" \"<out>\"");
                        Console.Error.WriteLine("  load \"<xlsx>\" \"<out>\" <sheet, 0-based> 0 <row limit, -1 for all>");
                        return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("LanlafenClosedXMLDriver: " + ex);
                // An output file left half written would be read as data: empty it, so that the
                // caller sees no sheet names or rows at all.
                if (args.Length > 2 && (args[0].ToLowerInvariant() == "sheetnames" || args[0].ToLowerInvariant() == "load"))
                {
                    try { File.WriteAllText(args[2], "", Utf8); } catch { }
                }
                return 1;
            }
        }

        static void Need(string[] args, int count)
        {
            if (args.Length < count)
                throw new ArgumentException("Command '" + args[0] + "' needs " + (count - 1) + " arguments, got " + (args.Length - 1) + ".");
        }

        static int ParseInt(string text, string what)
        {
            int n;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                throw new ArgumentException("Invalid " + what + ": '" + text + "'.");
            return n;
        }

        // Reads a count line. The end of the file, or a blank line, ends the list (null).
        static int? ReadCount(TextReader reader)
        {
            string line = reader.ReadLine();
            if (line == null || line.Trim().Length == 0)
                return null;
            int n;
            if (!int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) || n < 0)
                throw new InvalidDataException("Expected a count line, found '" + line + "'.");
            return n;
        }

        // Reads one escaped value: "\\" gives a backslash, "\r" and "\n" the line breaks.
        static string ReadValue(TextReader reader)
        {
            string line = reader.ReadLine();
            if (line == null)
                throw new InvalidDataException("The input file ends in the middle of a row.");
            StringBuilder value = new StringBuilder(line.Length);
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    c = line[++i];
                    c = c == 'r' ? '\r' : c == 'n' ? '\n' : c;
                }
                value.Append(c);
            }
            return value.ToString();
        }

        // Every value is stored as text, as typed: no number, date or formula detection.
        static void SetText(IXLCell cell, string value)
        {
            cell.SetValue(value);
            cell.DataType = XLDataType.Text;
        }

        static void Export(string xlsxPath, string inPath, bool header)
        {
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add("Sheet1");
                using (var reader = new StreamReader(inPath, Utf8, true))
                {
                    int row = 1;
                    if (header)
                    {
                        int? columns = ReadCount(reader);
                        if (columns == null)
                            throw new InvalidDataException("The input file has no column count.");
                        for (int c = 0; c < columns.Value; c++)
                            SetText(sheet.Cell(1, c + 1), ReadValue(reader));
                        row = 2;
                    }
                    for (int? count = ReadCount(reader); count != null; count = ReadCount(reader), row++)
                    {
                        for (int c = 0; c < count.Value; c++)
                        {
                            string value = ReadValue(reader);
                            // Empty cells are left out of the file altogether.
                            if (value.Length > 0)
                                SetText(sheet.Cell(row, c + 1), value);
                        }
                    }
                }
                workbook.SaveAs(xlsxPath);
            }
        }

        static void SheetNames(string xlsxPath, string outPath)
        {
            using (var workbook = new XLWorkbook(xlsxPath))
            using (var writer = new StreamWriter(outPath, false, Utf8))
            {
                foreach (IXLWorksheet sheet in workbook.Worksheets)
                    writer.WriteLine(OneLine(sheet.Name));
            }
        }

        static void Load(string xlsxPath, string outPath, int sheetIndex, int rowLimit)
        {
            using (var workbook = new XLWorkbook(xlsxPath))
            {
                if (sheetIndex < 0 || sheetIndex >= workbook.Worksheets.Count)
                    throw new ArgumentException("Sheet index " + sheetIndex + " is out of range: the workbook has " + workbook.Worksheets.Count + " sheets.");
                IXLWorksheet sheet = workbook.Worksheet(sheetIndex + 1);
                IXLColumn lastColumn = sheet.LastColumnUsed();
                IXLRow lastRow = sheet.LastRowUsed();
                int columns = lastColumn == null ? 0 : lastColumn.ColumnNumber();
                int rows = lastRow == null || columns == 0 ? 0 : lastRow.RowNumber();
                if (rowLimit >= 0 && rowLimit < rows)
                    rows = rowLimit;

                using (var writer = new StreamWriter(outPath, false, Utf8))
                {
                    writer.WriteLine(columns.ToString(CultureInfo.InvariantCulture));
                    for (int c = 1; c <= columns; c++)
                        writer.WriteLine(XLHelper.GetColumnLetterFromNumber(c));
                    for (int r = 1; r <= rows; r++)
                    {
                        writer.WriteLine(columns.ToString(CultureInfo.InvariantCulture));
                        for (int c = 1; c <= columns; c++)
                            writer.WriteLine(OneLine(CellText(sheet.Cell(r, c))));
                    }
                }
            }
        }

        // The cell's value as the Office path gives it: dates as MM/dd/yyyy, numbers in the
        // invariant culture, everything else as its text.
        static string CellText(IXLCell cell)
        {
            if (cell.IsEmpty())
                return "";
            object value;
            if (cell.HasFormula)
            {
                // A formula ClosedXML cannot evaluate falls back to the value saved in the file.
                try { value = cell.Value; }
                catch { value = cell.CachedValue; }
            }
            else
            {
                value = cell.Value;
            }
            if (value == null)
                return "";
            if (value is DateTime)
                return ((DateTime)value).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            if (value is TimeSpan)
                return ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture);
            IFormattable formattable = value as IFormattable;
            if (formattable != null)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        // One item per line: line breaks inside a value become spaces.
        static string OneLine(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
