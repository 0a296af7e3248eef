// Small replacement for FarsiLibrary.Utils (Persian dates), which is not served here: only the
// members VeldaTor calls, on System.Globalization.PersianCalendar.
using System;
using System.Globalization;

namespace FarsiLibrary.Utils
{
    public class PersianDate
    {
        static readonly PersianCalendar Calendar = new PersianCalendar();

        public PersianDate(int year, int month, int day)
        {
            // Throws ArgumentOutOfRangeException for a day that is not in the Persian calendar.
            Calendar.ToDateTime(year, month, day, 0, 0, 0, 0);
            Year = year;
            Month = month;
            Day = day;
        }

        public int Year { get; }
        public int Month { get; }
        public int Day { get; }

        /// <summary>Reads "yyyy/MM/dd", such as 1393/01/01; any other text throws FormatException.</summary>
        public static PersianDate Parse(string value)
        {
            string[] parts = (value ?? "").Trim().Split('/');
            int year, month, day;
            if (parts.Length != 3 || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out year)
                || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out month)
                || !int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out day))
                throw new FormatException("Not a Persian date: " + value);
            try
            {
                return new PersianDate(year, month, day);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new FormatException("Not a Persian date: " + value, ex);
            }
        }

        public DateTime ToDateTime()
        {
            return Calendar.ToDateTime(Year, Month, Day, 0, 0, 0, 0);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}/{2:00}", Year, Month, Day);
        }
    }

    public static class PersianDateConverter
    {
        public static DateTime ToGregorianDate(PersianDate date)
        {
            return date.ToDateTime();
        }

        public static PersianDate ToPersianDate(DateTime date)
        {
            PersianCalendar calendar = new PersianCalendar();
            // The time of day is dropped here, while FarsiLibrary's PersianDate also carries hour,
            // minute and second.
            return new PersianDate(calendar.GetYear(date), calendar.GetMonth(date), calendar.GetDayOfMonth(date));
        }
    }
}
