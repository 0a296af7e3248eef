/*
 * Keeps the column metadata of a SQL Server table and provides static helpers that work on one
 * shared connection, which is read again from an external holder on every access. The helpers list
 * tables, read a table's columns, create missing tables described in an XML file, and insert one
 * row built from a field-to-value map. They also run the pre-import, validity and post-import SQL
 * scripts stored in an XML import definition, substituting placeholders from a sibling
 * ".Param.xml" file or from the definition itself. Results are reported as a bool or a DataTable,
 * and errors are caught and shown in a message box. A last helper writes text cells to a workbook,
 * either through an external driver process or through Excel interop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DotNetPluginCommon;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Threading;
using DataTable = System.Data.DataTable;

namespace VeldaTor
{
    /// <summary>
    /// Each instance describes one column and how it is filled: its SQL name, type and size, its
    /// source kind, its Excel column, its default value and its date format. All the database,
    /// script and workbook work is done by static members that share static state, so calls made at
    /// the same time on different threads would overwrite each other's flags and script text.
    /// </summary>
    public class TableFieldInfo
    {
        /// <summary>
        /// Set to 1 by ValidityProcess when a validity query returned rows that the user did not
        /// choose to ignore. That ends the scan of the current script list. It is reset to 0 before
        /// each query runs.
        /// </summary>
        private static int RowsFound = 0;
        /// <summary>
        /// Holds the table name that TableExist read last. Because it is static, the value stays
        /// after the call returns.
        /// </summary>
        private static string TableNameSql = "";
        private string _ExcelColumn = "";
        private string _DefaultValue = "";
        /// <summary>
        /// Static, so every instance sees the path passed to the most recent TableFieldInfo(string)
        /// call.
        /// </summary>
        private static string _Path;
        public TableFieldInfo()
        { }

        /// <summary>
        /// Only stores the path in the shared static field. Name, DataType and the other properties
        /// stay at their defaults.
        /// </summary>
        public TableFieldInfo(string Path)
        {
            _Path = Path;
        }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string FieldSize { get; set; }
        public int PersiaNum { get; set; }
        /// <summary>
        /// Returns Name, so a list control shows the column name. Incremental also relies on this:
        /// when it passes the whole object to string.Format, the column name is what ends up in the
        /// query.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        ColumnSourceType _SourceType;
        public ColumnSourceType SourceType
        {
            get { return _SourceType; }
            set { _SourceType = value; }
        }
        public string ExcelColumn
        {
            get { return _ExcelColumn; }
            set { _ExcelColumn = value; }
        }
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }
        string _IncDefaultVal;
        public string IncDefaultVal
        {
            get { return _IncDefaultVal; }
            set { _IncDefaultVal = value; }
        }
        private string _TableName = "";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        private string _ModelName = "";
        public string ModelName
        {
            get { return _ModelName; }
            set { _ModelName = value; }
        }
        /// <summary>
        /// The getter fetches the connection from the external holder on every read and overwrites
        /// the cached field. A value assigned through the setter therefore lasts only until the
        /// next read.
        /// </summary>
        private static SqlConnection _SqlConnection;
        public static SqlConnection _Connection
        {
            get { return _SqlConnection = TELRANIX.LanlafenDBConnection.Connection; }
            set { _SqlConnection = value; }
        }
        /// <summary>
        /// The default pattern gives a four-digit year, a two-digit month and a two-digit day,
        /// joined by hyphens.
        /// </summary>
        string _FormatDate = "yyyy-MM-dd";
        public string FormatDate
        {
            get { return _FormatDate; }
            set {
                _FormatDate = value;
            }
        }
        EDateType _DateType;
        public EDateType DateType
        {
            get { return _DateType; }
            set { _DateType = value; }
        }

        /// <summary>
        /// Returns the columns of the named table in their declared order, or an empty array when
        /// there is no connection, the name is empty, or the connection has no database. The name
        /// is stored as the last-used table in the user settings before the query runs, so it is
        /// saved even when the table has no columns.
        /// </summary>
        public static TableFieldInfo[] GetFieldsNameType(string TableName)
        {
            List<TableFieldInfo> lstFields = new List<TableFieldInfo>();
            if (IsConnected && !string.IsNullOrEmpty(TableName))
            {
                Properties.Settings.Default.DbLastTable = TableName;
                Properties.Settings.Default.Save();

                if (IsConnected && !string.IsNullOrEmpty(_Connection.Database))
                {
                    // The table name is matched against sysobjects by name alone, with any object
                    // type. syscolumns.length is a length in bytes, so an nvarchar(50) column
                    // reports 100. The LEFT JOIN keeps a column that has no matching type row; its
                    // DataType then comes out as an empty string, because DBNull.ToString()
                    // returns "".
                    using (SqlDataAdapter apt = new SqlDataAdapter("SELECT c.name as FieldName, c.length as FieldLength, t.name as DataType FROM syscolumns c INNER JOIN sysobjects o on o.id= c.id LEFT JOIN systypes t on t.xusertype=c.xtype where o.name = @TableName ORDER BY c.colorder", _Connection))
                    {
                        apt.SelectCommand.Parameters.AddWithValue("@TableName", TableName);
                        DataTable dtbl = new DataTable();
                        apt.Fill(dtbl);
                        foreach (DataRow rw in dtbl.Rows)
                        {
                            // Only Name, FieldSize and DataType are set here; every other property
                            // keeps its default.
                            lstFields.Add(new TableFieldInfo() { Name = rw["FieldName"].ToString(), FieldSize = rw["FieldLength"].ToString(), DataType = rw["DataType"].ToString() });
                        }
                    }
                }
            }
            return lstFields.ToArray();
        }

        /// <summary>
        /// Lists user tables (type 'U') sorted by name. In the LIKE pattern the underscore matches
        /// any single character, so the filter means "UD", then one character, then anything.
        /// Returns an empty array when there is no connection or no database.
        /// </summary>
        public static string[] Tables
        {
            get
            {
                List<string> lstTables = new List<string>();

                if (IsConnected && !string.IsNullOrEmpty(_Connection.Database))
                {
                    using (SqlDataAdapter apt = new SqlDataAdapter("SELECT o.name AS TableName "
                        + "FROM sysobjects o WHERE o.type = 'U' and o.name like'UD_%' ORDER BY o.name ", _Connection))
                    {
                        DataTable dtbl = new DataTable();
                        apt.Fill(dtbl);
                        foreach (DataRow rw in dtbl.Rows)
                        {
                            lstTables.Add(rw["TableName"].ToString());
                        }
                    }
                }

                return lstTables.ToArray();
            }
        }



        /// <summary>
        /// Only checks that the holder returned a connection object. It does not check whether that
        /// connection is open.
        /// </summary>
        public static bool IsConnected
        {
            get
            {
                return _Connection != null;
            }
        }

        /// <summary>
        /// Sends BEGIN TRANSACTION as plain T-SQL on the shared connection, so the transaction
        /// belongs to the server session. It covers every later command on that connection until a
        /// COMMIT or ROLLBACK is sent. No SqlTransaction object is created, so later commands need
        /// no Transaction property. A failure is shown to the user and returned as false.
        /// </summary>
        public static bool BeginTransact()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("BEGIN TRANSACTION", _Connection))
                {
                    cmd.CommandTimeout = 300;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LanlafenMessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Commits whatever the session's open transaction holds. It returns false after showing
        /// the error, for example when no transaction is open.
        /// </summary>
        public static bool CommitTransaction()
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand("COMMIT TRANSACTION", _Connection))
                {
                    cmd.CommandTimeout = 300;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LanlafenMessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Errors are shown but not returned. PostProcess calls this from its catch block to undo a
        /// script that failed between BEGIN and COMMIT.
        /// </summary>
        public static void RollbackTransaction()
        {
            try
            {

                using (SqlCommand cmd = new SqlCommand("ROLLBACK TRANSACTION", _Connection))
                {
                    cmd.CommandTimeout = 300;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LanlafenMessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Result of the latest InsertField call. It is set to true at the start and to false only
        /// when the insert throws.
        /// </summary>
        private static bool FieldFlag = false;
        
        public static bool InsertField(string TableName, Dictionary<string, string> ExcelFieldAndValue
            , List<TableFieldInfo> lstFields, bool log, List<string> logs)
        {
            FieldFlag = true;
            string strVal;
            List<SqlParameter> lstParams = new List<SqlParameter>();
            string strQuery = string.Format("INSERT INTO {0} (", TableName);
            // Every column except the last is followed by a comma. The last one is appended
            // separately and closes the list.
            for (int j = 0; j < (lstFields.Count - 1); j++)
            {
                strQuery = strQuery + string.Format("[{0}],", lstFields[j].Name);
            }
            if (lstFields.Count > 0)
            {
                strQuery = strQuery + string.Format("[{0}]) VALUES (", lstFields[lstFields.Count - 1].Name);
            }
            for (int j = 0; j < (lstFields.Count - 1); j++)
            {
                if (ExcelFieldAndValue.TryGetValue(lstFields[j].Name, out strVal))
                {
                    // An exact, case-sensitive comparison: "getdate()" would be sent as a string
                    // parameter, not as the function.
                    if (strVal == "GETDATE()")
                    {
                        strQuery = strQuery + string.Format("{0},", strVal);

                    }
                    else
                    {
                        strQuery = strQuery + string.Format("@p{0},", j);
                        // A null value is sent as an empty string. Each value goes to the server
                        // as a string, and the server converts it to the column's type when the
                        // row is inserted.
                        lstParams.Add(new SqlParameter("@p" + j, strVal ?? ""));
                    }
                }
            }

            // The last field is handled apart from the loop so that its value gets no trailing
            // comma. Its parameter index is Count - 1, which keeps parameter numbers aligned with
            // field positions.
            if (ExcelFieldAndValue.TryGetValue(lstFields[lstFields.Count - 1].Name, out strVal))
            {
                if (strVal == "GETDATE()")
                {
                    strQuery = strQuery + strVal;

                }
                else
                {
                    strQuery = strQuery + string.Format("@p{0}", lstFields.Count - 1);
                    lstParams.Add(new SqlParameter("@p" + (lstFields.Count - 1), strVal ?? ""));
                }
            }
            if (lstFields.Count > 0)
            {
                strQuery = strQuery + ")";
            }
            try
            {
                // When logging, both the database name and the final SQL text are recorded.
                // Parameter values are not recorded.
                if (log)
                {
                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + "Database Name = " + _Connection.Database);
                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + strQuery);
                }

                // No transaction is begun here, so the row joins whatever transaction the session
                // already has open.
                using (SqlCommand cmd = new SqlCommand(strQuery, TableFieldInfo._Connection))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddRange(lstParams.ToArray());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The caller learns of the failure only from the
                // false return value.
                LanlafenMessageBox.Show(ex.Message);
                FieldFlag = false;
            }
            return FieldFlag;
        }
        /// <summary>
        /// Holds the latest pre-import script after substitution. It is static, so the text stays
        /// after the call.
        /// </summary>
        private static string strPreScript = null;
        private static bool pre = false;
        /// <summary>
        /// Runs every PreImportValue script found under ImportProperties/PreImportScripts in the
        /// definition at path. Each script runs without a transaction, so scripts that ran before a
        /// failure stay applied. Returns true when every script ran, or when there were none. On
        /// any exception it logs the message (when log is true), shows it with the failing script's
        /// file name, and returns false.
        /// </summary>
        public static bool PreProcess(string path, bool log, List<string> logs)
        {
            string strFileName = "";
            try
            {
                string strXmlParamName = "";
                string strXmlParamValue = "";
                pre = true;

                XmlDocument xml = new XmlDocument();
                xml.Load(path);
                XmlNode root = xml.DocumentElement;
                string strXMLExecute = "";
                foreach (XmlNode nod in root.SelectNodes("ImportProperties"))
                {
                    foreach (XmlNode preNode in nod.SelectNodes("PreImportScripts"))
                    {
                        foreach (XmlNode node in preNode.SelectNodes("PreImportValue"))
                        {
                            // A node without a FilePathSelectScript or FilePathSelect element
                            // makes this throw, and the outer catch turns that into a false
                            // result.
                            strPreScript = node["FilePathSelectScript"].InnerText;
                            strFileName = Path.GetFileNameWithoutExtension(node["FilePathSelect"].InnerText);
                            // An empty script is skipped without running anything.
                            if (strPreScript != "")
                            {
                                // The sidecar file is the definition's name with ".Param.xml" in
                                // place of its extension, in the same folder. For example,
                                // imp\Orders.xml pairs with imp\Orders.Param.xml.
                                string strParamFilePath = Path.GetDirectoryName(path);
                                string strParamFileName = Path.GetFileNameWithoutExtension(path);
                                strParamFileName += ".Param.xml";
                                strParamFilePath = Path.Combine(strParamFilePath, strParamFileName);
                                XmlNodeList xmlParamList = root.SelectNodes("//Parameters/Parameter");
                                // The sidecar supplies the parameter values only when it exists
                                // and the definition itself has at least one Parameters/Parameter
                                // node somewhere. Otherwise the values come from Parameters
                                // elements directly under the definition's root.
                                if (File.Exists(strParamFilePath) && xmlParamList.Count != 0)
                                {
                                    XmlDocument XmlDoc = new XmlDocument();
                                    XmlDoc.Load(strParamFilePath);
                                    XmlElement XmlRoot = XmlDoc.DocumentElement;
                                    // The two built-in placeholders are replaced by the current FP
                                    // id and the logged-on user id from the host API before the
                                    // file parameters are applied.
                                    strPreScript = strPreScript.Replace("@pLanlafenFPId", LanlafenAPI.GetCurrentFPId().ToString()).Replace("@pLanlafenUserId", LanlafenAPI.GetLoggedOnUserId().ToString());
                                    foreach (XmlNode nod2 in XmlRoot.SelectNodes("Parameters"))
                                    {
                                        foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                        {
                                            strXmlParamName = parameterNod["ParameterText"].InnerText;
                                            strXmlParamValue = parameterNod["Value"].InnerText;
                                            // String.Replace throws on an empty old value, so
                                            // parameters with no ParameterText are skipped.
                                            // Replacement is plain text, applied in document
                                            // order, so a value that contains a later parameter's
                                            // text is replaced again.
                                            if (strXmlParamName != "")
                                            {
                                                strPreScript = strPreScript.Replace(strXmlParamName, strXmlParamValue);
                                            }
                                        }
                                    }
                                    strXMLExecute = strPreScript;
                                    if (log)
                                    {
                                        logs.Add(DateTime.Now.ToShortTimeString() + " : " + "Database Name = " + _Connection.Database);
                                        logs.Add(DateTime.Now.ToShortTimeString() + " : " + strXMLExecute);
                                    }
                                     // The text runs as a single batch with a 300-second timeout,
                                     // and any result sets it returns are discarded.
                                     using (SqlCommand cmd = new SqlCommand(strXMLExecute, TableFieldInfo._Connection))
                                    {
                                        cmd.CommandTimeout = 300;
                                        cmd.ExecuteNonQuery();
                                    }
                                    continue;
                                }
                                else
                                {
                                    strPreScript = strPreScript.Replace("@pLanlafenFPId", LanlafenAPI.GetCurrentFPId().ToString()).Replace("@pLanlafenUserId", LanlafenAPI.GetLoggedOnUserId().ToString());
                                    foreach (XmlNode nod2 in root.SelectNodes("Parameters"))
                                    {
                                        foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                        {
                                            strXmlParamName = parameterNod["ParameterText"].InnerText;
                                            strXmlParamValue = parameterNod["Value"].InnerText;
                                            if (strXmlParamName != "")
                                            {
                                                strPreScript = strPreScript.Replace(strXmlParamName, strXmlParamValue);
                                            }
                                        }
                                    }
                                    strXMLExecute = strPreScript;
                                    if (log)
                                    {
                                        logs.Add(DateTime.Now.ToShortTimeString() + " : " + "Database Name = " + _Connection.Database);
                                        logs.Add(DateTime.Now.ToShortTimeString() + " : " + strXMLExecute);
                                    }
                                    using (SqlCommand cmd = new SqlCommand(strXMLExecute, TableFieldInfo._Connection))
                                    {
                                        cmd.CommandTimeout = 300;
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (log)
                {
                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + exc.Message);
                }
                // The caption combines a fixed message with the file name taken from the failing
                // node's FilePathSelect.
                LanlafenMessageBox.Show(exc.Message, " مرحله پیش از انتقال به جداول موقت خطا دارد و برنامه ادامه پیدا نمی کند. فایل " + strFileName);
                pre = false;
            }
            return pre;
        }
        /// <summary>
        /// The latest validity script and its description, kept after the call because they are
        /// static.
        /// </summary>
        static string strValidScript = null;
        static string strDescripSelectValid = null;
        /// <summary>
        /// Runs each validity query of the definition and stops at the first one that returns rows
        /// the user does not choose to ignore. It returns an empty table when every query found
        /// nothing or was ignored, the table holding the returned rows after a failing query, and
        /// null when an exception occurred. The logs list receives entries here whether or not log
        /// is true, so it must not be null.
        /// </summary>
        public static DataTable ValidityProcess(string path, bool log, List<string> logs)
        {
            string strFileName = "";
            DataTable dtbl = new DataTable();
            dtbl.Clear();
            try
            {
                string strXmlParamName = "";
                string strXmlParamValue = "";
                string strXMLExecute = "";

                XmlDocument xml = new XmlDocument();
                xml.Load(path);
                XmlNode root = xml.DocumentElement;
                // Declared outside the loop, so a script node that has no IgnoreableValid element
                // keeps the value set by the previous node.
                bool ignoreable = false;
                foreach (XmlNode nod in root.SelectNodes("ImportProperties"))
                {
                    foreach (XmlNode valNode in nod.SelectNodes("ValidityImportScripts"))
                    {
                        foreach (XmlNode node in valNode.SelectNodes("ValidityImportValue"))
                        {
                            strValidScript = node["ValidScriptXml"].InnerText;
                            strDescripSelectValid = node["DescriptionSelectValidXml"].InnerText;
                            strFileName = Path.GetFileNameWithoutExtension(node["FilePathSelectValidXml"].InnerText);
                            // The element is read only after checking that it exists. If its text
                            // is not a valid bool, TryParse sets ignoreable to false.
                            if (node.SelectNodes("IgnoreableValid").Count != 0)
                            {
                                Boolean.TryParse(node["IgnoreableValid"].InnerText, out ignoreable);
                                logs.Add(strFileName + " ignorable value is " + ignoreable.ToString() + " - xml:");
                                // The whole definition file is appended to the log once for each
                                // validity script.
                                logs.AddRange(File.ReadAllLines(path));
                            }
                            else
                            {
                                logs.Add(strFileName + " ignorable field does not exists - xml:");
                                logs.AddRange(File.ReadAllLines(path));
                            }
                            if (strValidScript != "")
                            {
                                string strParamFilePath = Path.GetDirectoryName(path);
                                string strParamFileName = Path.GetFileNameWithoutExtension(path);
                                strParamFileName += ".Param.xml";
                                strParamFilePath = Path.Combine(strParamFilePath, strParamFileName);
                                // Unlike PreProcess, this replaces the built-in placeholders
                                // before the sidecar check. The result is the same either way,
                                // because both branches substitute in the same order afterwards.
                                strValidScript = strValidScript.Replace("@pLanlafenFPId", LanlafenAPI.GetCurrentFPId().ToString()).Replace("@pLanlafenUserId", LanlafenAPI.GetLoggedOnUserId().ToString());
                                XmlNodeList xmlParamList = root.SelectNodes("//Parameters/Parameter");
                                if (File.Exists(strParamFilePath) && xmlParamList.Count != 0)
                                {
                                    XmlDocument XmlDoc = new XmlDocument();
                                    XmlDoc.Load(strParamFilePath);
                                    XmlElement XmlRoot = XmlDoc.DocumentElement;
                                    foreach (XmlNode nod2 in XmlRoot.SelectNodes("Parameters"))
                                    {
                                        foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                        {
                                            strXmlParamName = parameterNod["ParameterText"].InnerText;
                                            strXmlParamValue = parameterNod["Value"].InnerText;
                                            if (strXmlParamName != "")
                                            {
                                                strValidScript = strValidScript.Replace(strXmlParamName, strXmlParamValue);
                                            }
                                        }
                                    }
                                    strXMLExecute = strValidScript;
                                }
                                else
                                {
                                    foreach (XmlNode nod2 in root.SelectNodes("Parameters"))
                                    {
                                        foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                        {
                                            strXmlParamName = parameterNod["ParameterText"].InnerText;
                                            strXmlParamValue = parameterNod["Value"].InnerText;
                                            if (strXmlParamName != "")
                                            {
                                                strValidScript = strValidScript.Replace(strXmlParamName, strXmlParamValue);
                                            }
                                        }
                                    }
                                    strXMLExecute = strValidScript;
                                }
                                    // Fill opens the connection itself if it is closed and puts it
                                    // back in its earlier state afterwards.
                                    using (SqlDataAdapter apt = new SqlDataAdapter(strXMLExecute, TableFieldInfo._Connection))
                                    {
                                        RowsFound = 0;
                                        // The columns are cleared so that this query's result is
                                        // not merged into the schema of the previous query.
                                        dtbl.Columns.Clear();
                                        logs.Add(strXMLExecute);
                                        logs.Add("Ignorable = " + ignoreable.ToString());
                                        apt.Fill(dtbl);
                                        if (dtbl.Rows.Count != 0)
                                        {
                                            // The dialog is modal, so execution waits here until
                                            // the user closes it. The user's choice is then read
                                            // back from _Ignoreable.
                                            using (ValidityProcessLog varLog = new ValidityProcessLog(dtbl, strDescripSelectValid, ignoreable))
                                            {
                                                varLog.ShowDialog();
                                                ignoreable = varLog._Ignoreable;
                                                logs.Add("Ignorable after dialog = " + ignoreable.ToString());
                                            }
                                            // Marks a failed validation so that the check below
                                            // can stop the scan.
                                            RowsFound = 1;
                                        }
                                        // An ignored failure is wiped so the caller receives an
                                        // empty table and the scan goes on to the next script.
                                        if (ignoreable)
                                        {
                                            dtbl.Columns.Clear();
                                            dtbl.Rows.Clear();
                                            RowsFound = 0;
                                        }
                                    }
                            }
                            // This break leaves only the innermost loop. Any further
                            // ValidityImportScripts or ImportProperties nodes are still visited.
                            if (RowsFound == 1) { break; }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LanlafenMessageBox.Show(exc.Message, " مرحله اعتبار سنجی خطا دارد و برنامه ادامه پیدا نمی کند. فایل " + strFileName);
                // A null result tells the caller that the step failed with an error, as opposed to
                // failing validation.
                dtbl = null;
            }
            return dtbl;
        }

        /// <summary>
        /// The latest post-import script and the result of the latest PostProcess call. Because the
        /// flag is set to true before the loops run, a definition with no post scripts returns
        /// true.
        /// </summary>
        static string strPostScript =null;
        static bool PostFlag = false;
        /// <summary>
        /// Runs each PostImportValue script, with the same placeholder and parameter substitution
        /// as PreProcess, between a BEGIN and a COMMIT sent as T-SQL. Every script is committed on
        /// its own, so earlier scripts stay applied when a later one fails. Unlike PreProcess, an
        /// empty script is not skipped.
        /// </summary>
        public static bool PostProcess(string path, bool log, List<string> logs)
        {
            string strFileName = "";
            try
            {
                string strXmlParamName = "";
                string strXmlParamValue = "";

                XmlDocument xml = new XmlDocument();
                xml.Load(path);
                XmlNode root = xml.DocumentElement;
                PostFlag = true;
                foreach (XmlNode nod in root.SelectNodes("ImportProperties"))
                {
                    foreach (XmlNode postNode in nod.SelectNodes("PostImportScripts"))
                    {
                        foreach (XmlNode node in postNode.SelectNodes("PostImportValue"))
                        {
                            strPostScript = node["PostScriptXml"].InnerText;
                            strFileName = Path.GetFileNameWithoutExtension(node["FilePathSelectPostXml"].InnerText);
                            // In both branches the built-in placeholders are replaced before the
                            // file parameters, so a file parameter cannot change them.
                            strPostScript = strPostScript.Replace("@pLanlafenFPId", LanlafenAPI.GetCurrentFPId().ToString()).Replace("@pLanlafenUserId", LanlafenAPI.GetLoggedOnUserId().ToString());
                            string strParamFilePath = Path.GetDirectoryName(path);
                            string strParamFileName = Path.GetFileNameWithoutExtension(path);
                            strParamFileName += ".Param.xml";
                            strParamFilePath = Path.Combine(strParamFilePath, strParamFileName);
                            string strXMLExecute;

                            XmlNodeList xmlParamList = root.SelectNodes("//Parameters/Parameter");
                            if (File.Exists(strParamFilePath) && xmlParamList.Count != 0)
                            {
                                XmlDocument XmlDoc = new XmlDocument();
                                XmlDoc.Load(strParamFilePath);
                                XmlElement XmlRoot = XmlDoc.DocumentElement;

                                foreach (XmlNode nod2 in XmlRoot.SelectNodes("Parameters"))
                                {
                                    foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                    {
                                        strXmlParamName = parameterNod["ParameterText"].InnerText;
                                        strXmlParamValue = parameterNod["Value"].InnerText;
                                        if (strXmlParamName != "")
                                        {
                                            strPostScript = strPostScript.Replace(strXmlParamName, strXmlParamValue);
                                        }
                                    }
                                }
                                strXMLExecute = strPostScript;
                                // If BEGIN fails, this assigns false to the static flag and
                                // returns it. The only message the user sees is the one
                                // BeginTransact already showed.
                                if (!BeginTransact())
                                    return PostFlag = false;
                                if (log)
                                {
                                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + "Database Name = " + _Connection.Database);
                                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + strXMLExecute);
                                }
                                using (SqlCommand cmd = new SqlCommand(strXMLExecute, TableFieldInfo._Connection))
                                {
                                    cmd.CommandTimeout = 300;
                                    cmd.ExecuteNonQuery();
                                }
                                // A failed COMMIT leaves the transaction open on the session. The
                                // method returns false without rolling back.
                                if (!CommitTransaction())
                                    return PostFlag = false;

                            }
                            else
                            {
                                foreach (XmlNode nod2 in root.SelectNodes("Parameters"))
                                {
                                    foreach (XmlNode parameterNod in nod2.SelectNodes("Parameter"))
                                    {
                                        strXmlParamName = parameterNod["ParameterText"].InnerText;
                                        strXmlParamValue = parameterNod["Value"].InnerText;
                                        if (strXmlParamName != "")
                                        {
                                            strPostScript = strPostScript.Replace(strXmlParamName, strXmlParamValue);
                                        }
                                    }
                                }
                                strXMLExecute = strPostScript;
                                if (!BeginTransact())
                                    return PostFlag = false;
                                if (log)
                                {
                                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + "Database Name = " + _Connection.Database);
                                    logs.Add(DateTime.Now.ToShortTimeString() + " : " + strXMLExecute);
                                }
                                using (SqlCommand cmd = new SqlCommand(strXMLExecute, TableFieldInfo._Connection))
                                {
                                    cmd.CommandTimeout = 300;
                                    cmd.ExecuteNonQuery();
                                }


                                if (!CommitTransaction())
                                    return PostFlag = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Undoes the work of the script that threw, which ran after its BEGIN. Scripts
                // committed before it are not affected.
                RollbackTransaction();
                LanlafenMessageBox.Show(exc.Message, " مرحله نهایی خطا دارد و برنامه ادامه پیدا نمی کند . فایل " + strFileName);
                PostFlag = false;
            }
            return PostFlag;
        }

        /// <summary>
        /// Creates each table in the XML file at FilePath that does not yet exist in the dbo
        /// schema; tables that already exist are not altered. Returns false when the file cannot be
        /// read or when any CREATE fails. A failed CREATE is shown, and the remaining tables are
        /// still processed.
        /// </summary>
        public static bool TableExist(string FilePath)
        {
            bool flag = true;

            List<TableFieldInfo> lstFields = new List<TableFieldInfo>();
            int intCount = 0;
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(FilePath);
                string strQuery = "";

                foreach (XmlNode nod in xml.DocumentElement.SelectNodes("Table"))
                {
                    // A Table element without a Table attribute throws, and the outer catch
                    // reports the file as invalid and stops.
                    TableNameSql = nod.Attributes["Table"].Value;
                    if (TableNameSql != "")
                    {
                        using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) as IsExists "
                        + "From dbo.sysobjects where id = object_id(@ObjectName)", _Connection))
                        {
                            cmd.CommandTimeout = 300;
                            // object_id resolves the bracketed two-part name. COUNT(*) returns 0
                            // or 1, which is cast straight to int.
                            cmd.Parameters.AddWithValue("@ObjectName", "[dbo].[" + TableNameSql + "]");
                            intCount = (int)cmd.ExecuteScalar();
                        }
                        if (intCount == 0)
                        {
                            lstFields.Clear();
                            foreach (XmlNode nodField in nod.SelectNodes("Field"))
                            {
                                TableFieldInfo fld = new TableFieldInfo();
                                fld.Name = nodField["Name"].InnerText;
                                fld.DataType = nodField["DataType"].InnerText;
                                fld.FieldSize = nodField["DataSize"].InnerText;
                                lstFields.Add(fld);
                            }
                            // For example, fields Id of type int and Title of type nvarchar with
                            // size 50 give "CREATE TABLE T (Id int,Title nvarchar(50))". The table
                            // and field names are used unbracketed.
                            strQuery = string.Format("CREATE TABLE {0} (", TableNameSql);
                            for (int i = 0; i < (lstFields.Count - 1); i++)
                            {
                                // Only the listed types take a length or precision in parentheses,
                                // filled from DataSize. All other types are written without a
                                // size.
                                switch (lstFields[i].DataType)
                                {
                                    case "varchar":
                                    case "char":
                                    case "nvarchar":
                                    case "nchar":
                                    case "time":
                                    case "binary":
                                    case "varbinary":
                                    case "datetimeoffset":
                                    case "datetime2":
                                        {
                                            strQuery = strQuery + string.Format("{0} {1}({2}),", lstFields[i].Name, lstFields[i].DataType, lstFields[i].FieldSize);
                                            break;
                                        }
                                    default:
                                        strQuery = strQuery + string.Format("{0} {1},", lstFields[i].Name, lstFields[i].DataType);
                                        break;
                                }
                            }

                            // The last field closes the statement with ")" instead of a comma. A
                            // Table element with no Field children throws here and is reported
                            // through the outer catch.
                            switch (lstFields[lstFields.Count - 1].DataType)
                            {
                                case "varchar":
                                case "char":
                                case "nvarchar":
                                case "nchar":
                                case "time":
                                case "binary":
                                case "varbinary":
                                case "datetimeoffset":
                                case "datetime2":
                                    {
                                        strQuery = strQuery + string.Format("{0} {1}({2}))", lstFields[lstFields.Count - 1].Name, lstFields[lstFields.Count - 1].DataType, lstFields[lstFields.Count - 1].FieldSize);
                                        break;
                                    }
                                default:
                                    strQuery = strQuery + string.Format("{0} {1})", lstFields[lstFields.Count - 1].Name, lstFields[lstFields.Count - 1].DataType);
                                    break;
                            }
                            try
                            {
                                using (SqlCommand cmd = new SqlCommand(strQuery, _Connection))
                                {
                                    cmd.CommandTimeout = 300;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            catch (Exception exc)
                            {
                                LanlafenMessageBox.Show(exc.Message,"مرحله ایجاد جدول خطا دارد");
                                flag = false;
                            }
                        }
                    }
                }
                lstFields.Clear();
                strQuery = "";
            }
            catch (Exception ex)
            {
                LanlafenMessageBox.Show(ex.Message, " فایل نامعتبر است ");
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// Maps each int or smallint field to the current maximum of that column in TableName, as a
        /// string. MAX without GROUP BY always returns exactly one row, so each such field gets
        /// exactly one entry. An empty table yields "" because DBNull.ToString() returns "". For
        /// example, a column Id whose largest value is 41 gives {"Id": "41"}. A field name that
        /// appears twice in lstFields makes Add throw.
        /// </summary>
        public static Dictionary<string, string> Incremental(List<TableFieldInfo> lstFields, string TableName)
        {
            var dictIncre = new Dictionary<string, string>();
            foreach (TableFieldInfo tblField in lstFields)
            {
                if (tblField.DataType == "int" || tblField.DataType == "smallint")
                {
                    // tblField is formatted through ToString, which returns Name, so the text
                    // becomes "SELECT MAX ([Id]) From T".
                    using (SqlDataAdapter apt = new SqlDataAdapter(string.Format("SELECT MAX ([{0}]) ",tblField)
                        + string.Format("From {0}",TableName), _Connection))
                    {
                        DataTable dtbl = new DataTable();
                        apt.Fill(dtbl);
                        foreach (DataRow rw in dtbl.Rows)
                        {
                            dictIncre.Add(tblField.Name, rw[0].ToString());
                        }
                    }

                }
            }
            return dictIncre;
        }
        private void FillFieldsList(string TableName)
        {
            foreach (TableFieldInfo fld in GetFieldsNameType(TableName))
            {
               
            }
        }
        /// <summary>
        /// Writes text cells to a workbook at path, using the external driver when the ExcelLibrary
        /// setting names it, and Excel interop otherwise. Row and Column are zero-based. If two
        /// entries target the same cell, the later one wins. Returns false and shows a message on
        /// any failure.
        /// </summary>
        public static bool SaveTextToExcel(string path, List<ExcelFields> sList)
        {
            bool saveFlag = false;
            if (global::VeldaTor.Properties.Settings.Default.ExcelLibrary == "ClosedXML")
            {
                string temp = null;
                try
                {
                    // The driver executable must sit next to this assembly. If it is missing, the
                    // method returns false before any file is written.
                    string strExeFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LanlafenClosedXMLDriver.exe");
                    if (!File.Exists(strExeFilePath))
                    {
                        LanlafenMessageBox.Show("فایل LanlafenClosedXMLDriver.exe در مسیر تدبیر قرار ندارد.");
                        return false;
                    }

                    // The grid size comes from the largest Row and Column. For example, cells at
                    // (0,0) and (2,1) give maxRow 2 and maxColumn 1, which is 3 rows by 2 columns.
                    // An empty list gives a single empty cell.
                    int maxRow = 0;
                    int maxColumn = 0;

                    for (int i = 0; i < sList.Count; i++)
                    {
                        if (sList[i].Row > maxRow)
                        {
                            maxRow = sList[i].Row;
                        }

                        if (sList[i].Column > maxColumn)
                        {
                            maxColumn = sList[i].Column;
                        }
                    }

                    var sListBig = new List<List<string>>();
                    for (int i = 0; i <= maxRow; i ++)
                    {
                        var sListSmall = new List<string>();
                        for (int j = 0; j <= maxColumn; j++)
                        {
                            sListSmall.Add("");
                        }

                        sListBig.Add(sListSmall);
                    }

                    for (int i = 0; i < sList.Count; i++)
                    {
                        sListBig[sList[i].Row][sList[i].Column] = sList[i].strText;
                    }

                    // The temp file holds, for each row, a line with the column count followed by
                    // one line for each cell. The 3-by-2 example therefore produces 3 blocks of
                    // "2" plus two cell lines, 9 lines in all.
                    temp = System.IO.Path.GetTempFileName();
                    using (System.IO.TextWriter tw = new System.IO.StreamWriter(temp))
                    {
                        int cc = maxColumn + 1;
                        for (int i = 0, rows = maxRow + 1; i < rows; i++)
                        {
                            tw.WriteLine(cc.ToString());
                            for (int j = 0; j < cc; j++)
                            {
                                tw.WriteLine(DataTableToExcel.ToDriverLine(sListBig[i][j]));
                            }
                        }
                    }

                    using (Process process = new Process())
                    {
                        // The paths are wrapped in double quotes so that paths containing spaces
                        // reach the driver as single arguments.
                        process.StartInfo = new ProcessStartInfo(strExeFilePath, "exportnoheader \"" + path + "\" \"" + temp + "\"");
                        process.Start();
                        process.WaitForExit();
                        // The temp file is deleted before the exit code is checked, so a failed
                        // export does not leave it behind. Deleting it again in the catch block
                        // does no harm, because File.Delete does not throw for a missing file.
                        System.IO.File.Delete(temp);
                        if (process.ExitCode != 0)
                            throw new Exception("فایل اکسل " + path + " ساخته نشد.");
                    }
                    saveFlag = true;
                }
                catch (Exception exc)
                {
                    if (temp != null)
                        System.IO.File.Delete(temp);
                    LanlafenMessageBox.Show(exc.Message, "مرحله تبدیل به اکسل خطا دارد و برنامه ادامه پیدا نمی کند");
                    saveFlag = false;
                }
            }
            else
            {
                Microsoft.Office.Interop.Excel.Application XlApp = null;
                Microsoft.Office.Interop.Excel._Workbook XlBook = null;
                Microsoft.Office.Interop.Excel._Worksheet xlWorkSheet = null;
                // The thread culture is switched to en-US for the interop calls and restored on
                // both the success path and the failure path.
                var tempCulture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                    object misValue = System.Reflection.Missing.Value;

                    XlApp = new ApplicationClass();
                    // With alerts off, SaveAs overwrites an existing file instead of asking the
                    // user.
                    XlApp.DisplayAlerts = false;
                    XlBook = XlApp.Workbooks.Add(misValue);
                   
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)XlBook.Sheets["sheet1"];

                    for (int i = 0; i < sList.Count; i++)
                    {
                        // Excel cells are 1-based, so the zero-based Row and Column are shifted by
                        // one.
                        xlWorkSheet.Cells[sList[i].Row + 1, sList[i].Column + 1] = sList[i].strText;
                    }

                    // xlOpenXMLWorkbook saves in the .xlsx format, whatever extension path has.
                    xlWorkSheet.SaveAs(path, Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook,
                        Type.Missing, Type.Missing, false, false,
                        Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                        Type.Missing, Type.Missing, Type.Missing);

                    XlBook.Close(null, null, null);
                    XlApp.Quit();

                    Thread.CurrentThread.CurrentCulture = tempCulture;

                    saveFlag = true;
                }
                catch (Exception exc)
                {
                    Thread.CurrentThread.CurrentCulture = tempCulture;
                    LanlafenMessageBox.Show(exc.Message, "مرحله تبدیل به اکسل خطا دارد و برنامه ادامه پیدا نمی کند");
                    saveFlag = false;
                    // Excel is closed and quit here too, or its hidden process stays after the release.
                    try
                    {
                        if (XlBook != null) XlBook.Close(false, null, null);
                        if (XlApp != null) XlApp.Quit();
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    // The finally block releases the COM objects on both the success path and the
                    // failure path. Each release is guarded against null because the failure may
                    // have happened before that object was created.
                    if (XlApp != null) releaseObject(XlApp);
                    if (XlBook != null) releaseObject(XlBook);
                    if (xlWorkSheet != null) releaseObject(xlWorkSheet);
                }
            }
            return saveFlag;
        }

        /// <summary>
        /// Marshal.ReleaseComObject decrements the runtime callable wrapper's reference count.
        /// Errors are swallowed so that each of the caller's three releases is still attempted.
        /// GC.Collect then runs whether the release succeeded or failed.
        /// </summary>
        private static void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
