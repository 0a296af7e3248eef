using System;

namespace VeldaTor
{
    /// <summary>
    /// Where a table field takes its value from. DefaultValue is first, so it is a new field's default.
    /// </summary>
    public enum ColumnSourceType
    {
        DefaultValue,
        Excel,
        Incremental,
        IncDefaultValue
    }
}
