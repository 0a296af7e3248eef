using System;
using System.Windows.Forms;

namespace VeldaTor
{
    /// <summary>
    /// The plug-in class that the host program calls.
    /// </summary>
    public class VeldaTor
    {
        /// <summary>
        /// Opens the import-model screen as a dialog. Editing stays off until Alt+W.
        /// </summary>
        public static DialogResult ShowImportModel(IWin32Window owner)
        {
            using (ExcelConfigureForm form = new ExcelConfigureForm())
            {
                return form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Spreadsheet column letters from a 0-based index: 0 is "A", 25 "Z", 26 "AA", 702 "AAA".
        /// </summary>
        public static string ColumnIndexToColumnHeader(int index)
        {
            string header = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
            {
                header = (char)('A' + (n - 1) % 26) + header;
            }
            return header;
        }
    }
}
