using System;

namespace VeldaTor
{
    /// <summary>
    /// Calendar of a date field: Miladi (Gregorian) or Shamsi (Persian).
    /// </summary>
    public enum EDateType
    {
        Miladi,
        Shamsi
    }
}
