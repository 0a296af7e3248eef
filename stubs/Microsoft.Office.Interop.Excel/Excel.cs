// Stand-in for Excel's automation assembly (Microsoft.Office.Interop.Excel). Excel can't be had on
// this machine: creating the application fails as it does where Excel is not installed, and the
// other types only let VeldaTor's Office path compile.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Through CoClass, the expression new Application() creates ApplicationClass, so every attempt
    /// to start Excel ends in that constructor's exception.
    /// </summary>
    [ComImport, Guid("5B0C3E51-3D2A-4C6B-9E57-7A1D2F0C8E11"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible { get; set; }
        bool UserControl { get; set; }
        bool DisplayAlerts { get; set; }
        Application Application { get; }
        Workbooks Workbooks { get; }
        Range Columns { get; }
        Range Cells { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        /// <summary>
        /// In this stub the constructor always throws. The real interop class throws this
        /// COMException only where Excel is not registered, and otherwise starts Excel.
        /// </summary>
        public ApplicationClass()
        {
            // REGDB_E_CLASSNOTREG: the Excel class is not registered on this machine.
            throw new COMException("Excel is not installed on this machine (class not registered).", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public bool DisplayAlerts { get; set; }
        public Application Application { get { return this; } }
        public Workbooks Workbooks { get; }
        public Range Columns { get; }
        public Range Cells { get; }
        public void Quit() { }
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
        Workbook Add(object Template);
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        bool Saved { get; set; }
        void SaveCopyAs(object Filename);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Sheets
    {
        int Count { get; }
        [System.Runtime.CompilerServices.IndexerName("Default")]
        object this[object Index] { get; }
        object get_Item(object Index);
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range UsedRange { get; }
        Range Cells { get; }
        void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        int Count { get; }
        object Value2 { get; set; }
        object NumberFormat { get; set; }
        object ColumnWidth { get; set; }
        Range get_Range(object Cell1, object Cell2);
    }

    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }
}
