using System;

namespace VeldaTor
{
    /// <summary>
    /// One cell parsed from a text file: its text and its 0-based row and column.
    /// </summary>
    public class ExcelFields
    {
        public string strText { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
    }
}
