// Stand-in for the host accounting program's plug-in SDK (DotNetPluginCommon). The host can't be
// had on this machine; this holds only the members that VeldaTor calls.
using System;
using System.Text;
using System.Windows.Forms;

namespace DotNetPluginCommon
{
    public delegate bool ProgressDelegate(int percent, bool finished, bool aborted, bool succeeded);

    public static class LanlafenAPI
    {
        /// <summary>The host's current fiscal period and logged-on user; tests may set them.</summary>
        public static int CurrentFPId = 1;
        public static int LoggedOnUserId = 1;

        /// <summary>
        /// Appends the workspace connection string, taken from VELDATOR_WORKSPACE; by default the
        /// SQL Server stand-in on this machine.
        /// </summary>
        public static void GetWorkspaceConnectionStr(StringBuilder sb)
        {
            string str = Environment.GetEnvironmentVariable("VELDATOR_WORKSPACE");
            sb.Append(string.IsNullOrEmpty(str)
                ? "Provider=SQLOLEDB;Data Source=127.0.0.1,14330;Initial Catalog=AVeldaWorkspace;User ID=sa;Password=veldator"
                : str);
        }

        public static int GetCurrentFPId() { return CurrentFPId; }

        public static int GetLoggedOnUserId() { return LoggedOnUserId; }
    }

    public static class LanlafenMessageBox
    {
        /// <summary>Set only by tests: answers instead of showing a box, so that no run blocks.</summary>
        public static Func<string, string, MessageBoxButtons, DialogResult> Answer;

        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            if (Answer != null)
                return Answer(text, caption, buttons);
            return MessageBox.Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1,
                MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
        }
    }

    public static class LanlafenDecoder
    {
        /// <summary>The stand-in database keeps text as Unicode, so there is nothing to decode.</summary>
        public static string DecodeOnlyLanlafenStrings(string text, bool a, bool b, bool c, bool d)
        {
            return text;
        }
    }
}
