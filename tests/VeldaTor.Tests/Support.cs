/*
 * Helpers for xUnit UI tests: message boxes are answered from a shared reply and recorded, private
 * members are reached by reflection, and a dialog is handled from Application.Idle once it
 * appears. Query reads rows from the app's configured SQL connection, and Model/Scripts/Field
 * build an import model XML file plus its script files in a directory from TempDir. Messages and
 * Reply are static and shared by every test, which is why test parallelization is turned off for
 * the assembly and why tests call Reset between runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DotNetPluginCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldaTor.Tests
{
    /// <summary>
    /// Shared test plumbing: message boxes answered and recorded, private members reached by
    /// reflection, modal dialogs driven when they open, the stand-in database and model files.
    /// </summary>
    static class Support
    {
        /// <summary>
        /// Each entry is the caption, a space, then the text, in the order the boxes were shown.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Returned for every message box, whatever buttons it offers, until a test changes it or
        /// calls Reset.
        /// </summary>
        public static DialogResult Reply = DialogResult.OK;

        /// <summary>
        /// Runs once, before the first use of any Support member, so the message box hook is in
        /// place before any test opens a form.
        /// </summary>
        static Support()
        {
            LanlafenMessageBox.Answer = (text, caption, buttons) => { Messages.Add(caption + " " + text); return Reply; };
            // Makes sure this recent-file-list key exists under the current user; Close releases
            // the handle that CreateSubKey returns.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\TELRANIX\\Lanlafen Accounting System\\Recent File List").Close();
        }

        public static void Reset()
        {
            Messages.Clear();
            Reply = DialogResult.OK;
        }

        /// <summary>
        /// Passing a Type calls a static method on it, and passing an instance calls an instance
        /// method. Overloads are told apart only by parameter count, and the first match wins.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the invoked method's own exception rather than the reflection wrapper,
                // so tests can assert on its type.
                throw ex.InnerException;
            }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        public static T Get<T>(object target, string name)
        {
            // Looks up fields only, not properties, on the object's runtime type, and casts the
            // value to T.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Runs act on the first open form of type T once it shows, then closes it if act did not.</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            // Declared first so the lambda can refer to itself and unsubscribe.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Unsubscribes before act runs, so the handler fires at most once even if act
                // raises more idle events. Call OnDialog before the code that opens the modal
                // dialog, because the handler then runs inside that dialog's message loop.
                Application.Idle -= idle;
                act(form);
                // A DialogResult set by act closes the dialog on its own; Mono keeps it visible until then.
                if (form.Visible && form.Modal && form.DialogResult == DialogResult.None)
                    form.DialogResult = DialogResult.Cancel;
            };
            Application.Idle += idle;
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control control in root.Controls)
            {
                // Depth-first: a control of type T that fails match still has its children
                // searched. Returns the first hit in Controls order, or null if nothing matches.
                T found = control as T != null && match((T)control) ? (T)control : Find(control, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static string TempDir()
        {
            // Format "N" gives 32 hex digits without hyphens, so each call gets a new directory.
            // Nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "veldator-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static DataTable Query(string sql, bool payroll = false)
        {
            string connectionString = TELRANIX.LanlafenDBConnection.ConnectionString;
            if (payroll)
                connectionString = connectionString.Replace("Initial Catalog=A", "Initial Catalog=");
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>Writes a model file; scripts are (file name, SQL) pairs, written beside it.</summary>
        public static string Model(string dir, string table, string fields, string[][] pre = null, string[][] valid = null,
            string[][] post = null, string[][] parameters = null, string name = "Model.xml")
        {
            // Values are joined into the XML as given. Only script text is escaped, so table,
            // fields and parameter values must already be valid XML text.
            StringBuilder xml = new StringBuilder("<ImportModel><ImportProperties><ModelName>آزمون</ModelName><SalaryDataBase>0</SalaryDataBase><ExcelBugFix>1</ExcelBugFix>");
            xml.Append("<Type>اکسل</Type><Delimiter>Comma</Delimiter><Encoding>ANSI</Encoding><TextType>با جدا کننده</TextType><TextSep></TextSep>");
            Scripts(xml, dir, pre, "PreImportScripts", "PreImportValue", "FilePathSelect", "DescriptionSelect", "FilePathSelectScript", null);
            Scripts(xml, dir, valid, "ValidityImportScripts", "ValidityImportValue", "FilePathSelectValidXml", "DescriptionSelectValidXml", "ValidScriptXml", "IgnoreableValid");
            Scripts(xml, dir, post, "PostImportScripts", "PostImportValue", "FilePathSelectPostXml", "DescriptionSelectPostXml", "PostScriptXml", null);
            xml.Append("</ImportProperties><Table Table=\"" + table + "\">" + fields + "</Table><Parameters>");
            // Each parameter array needs at least four entries: text, value, name and value type.
            foreach (string[] p in parameters ?? new string[0][])
                xml.Append("<Parameter><ParameterText>" + p[0] + "</ParameterText><Value>" + p[1] + "</Value><PersianName>" + p[2] + "</PersianName><ValueType>" + p[3] + "</ValueType></Parameter>");
            xml.Append("</Parameters></ImportModel>");
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, xml.ToString());
            return path;
        }

        static void Scripts(StringBuilder xml, string dir, string[][] scripts, string list, string item, string path, string description, string text, string ignoreable)
        {
            xml.Append("<" + list + ">");
            foreach (string[] s in scripts ?? new string[0][])
            {
                // Each script needs at least a file name and its SQL, and each validity script
                // also needs a third entry. The SQL is written to the file and also embedded in
                // the XML next to the file's full path.
                string file = Path.Combine(dir, s[0]);
                File.WriteAllText(file, s[1]);
                xml.Append("<" + item + "><" + path + ">" + file + "</" + path + "><" + description + ">" + s[0] + "</" + description + "><" + text + ">"
                    + System.Security.SecurityElement.Escape(s[1]) + "</" + text + ">");
                if (ignoreable != null)
                    xml.Append("<" + ignoreable + ">" + s[2] + "</" + ignoreable + ">");
                xml.Append("</" + item + ">");
            }
            xml.Append("</" + list + ">");
        }

        /// <summary>
        /// By default the field takes its value from value rather than from a column. Passing a
        /// different source together with column maps it to that column instead.
        /// </summary>
        public static string Field(string name, string type, string size, string source = "DefaultValue", string column = "", string value = "")
        {
            return "<Field><Name>" + name + "</Name><DataType>" + type + "</DataType><DataSize>" + size + "</DataSize><Source>" + source
                + "</Source><DefaultValue>" + value + "</DefaultValue><IncDefaultVal></IncDefaultVal><ExcelColumn>" + column
                + "</ExcelColumn><FormatDate>yyyy-MM-dd</FormatDate><PersianNum>0</PersianNum><DateType>Miladi</DateType></Field>";
        }
    }
}
