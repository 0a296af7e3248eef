/*
 * Wraps the default Properties.Settings instance in static properties. Each getter reads the
 * current value, and each setter assigns the value and saves the settings at once. Every single
 * change is therefore written straight away, and setting several values saves the settings once
 * for each value.
 */
using System;

namespace VeldaTor
{
    /// <summary>
    /// The screen's settings kept between runs, saved in Properties.Settings when set.
    /// </summary>
    public static class VeldaTorSettings
    {
        /// <summary>
        /// Every property goes through Properties.Settings.Default, so all callers in the process
        /// share the same values.
        /// </summary>
        static Properties.Settings Settings { get { return Properties.Settings.Default; } }

        public static string FilePath { get { return Settings.FilePath; } set { Settings.FilePath = value; Settings.Save(); } }
        public static bool ShowPreview { get { return Settings.ShowPreview; } set { Settings.ShowPreview = value; Settings.Save(); } }
        public static bool LimitSampleFileRows { get { return Settings.LimitSampleFileRows; } set { Settings.LimitSampleFileRows = value; Settings.Save(); } }
        public static int SampleFilePreviewLimit { get { return Settings.SampleFilePreviewLimit; } set { Settings.SampleFilePreviewLimit = value; Settings.Save(); } }
        public static int NumberOfRows { get { return Settings.NumberOfRows; } set { Settings.NumberOfRows = value; Settings.Save(); } }
        public static int NumSkipRows { get { return Settings.NumSkipRows; } set { Settings.NumSkipRows = value; Settings.Save(); } }
        public static int SheetIndex { get { return Settings.SheetIndex; } set { Settings.SheetIndex = value; Settings.Save(); } }
        public static bool SaveShowLog { get { return Settings.SaveShowLog; } set { Settings.SaveShowLog = value; Settings.Save(); } }
    }
}
