/*
 * Keeps one static SqlConnection built from the workspace connection string that LanlafenAPI
 * supplies, and runs stored procedures over it. PrepareConnection and the Connection property both
 * dispose any previous connection before opening a new one, and Connection reopens whenever the
 * workspace string has changed. RetrieveSPRecords reads through Connection and returns a copy of
 * the result with its text passed through FromSaman. Connection failures are shown in a message
 * box, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using DotNetPluginCommon;

namespace TELRANIX
{
    public class LanlafenDBConnection
    {
        /// <summary>
        /// Rebuilt on every read: the API fills the builder, a 300-second connect timeout is
        /// appended, and as many leading characters as "Provider=SQLOLEDB;" has are cut off; a
        /// shorter string makes Substring throw.
        /// </summary>
        private static string _ConnectionStr
        {
            get
            {
                StringBuilder sb = new StringBuilder(256);
                LanlafenAPI.GetWorkspaceConnectionStr(sb);
                sb.Append(";Connection Timeout=300");
                return sb.ToString().Trim().Substring("Provider=SQLOLEDB;".Length);
            }
        }

        /// <summary>
        /// Read once when the class is first initialized, so unlike _ConnectionStr it keeps that
        /// first value.
        /// </summary>
        public static string ConnectionString = _ConnectionStr;

        private static SqlConnection _Connection = null;
        /// <summary>
        /// The string _Connection was opened with; Connection compares it with a fresh
        /// _ConnectionStr to decide whether to reuse the connection or reopen it.
        /// </summary>
        private static string _CachedConnectionStr = string.Empty;

        public static void PrepareConnection(bool bPayroll)
        {
            if (_Connection != null)
            {
                _Connection.Dispose();
                _Connection = null;
            }
            // The unmodified string is cached even for payroll, so a later Connection read finds
            // it unchanged and keeps returning the payroll connection.
            _CachedConnectionStr = _ConnectionStr;

            try
            {
                if (bPayroll)
                {
                    string payrollConnStr = _CachedConnectionStr;
                    // Drops the one character after "Initial Catalog=" when that character is an
                    // A, so "Initial Catalog=AX1" becomes "Initial Catalog=X1"; without that
                    // pattern the string is used as is.
                    int pos = payrollConnStr.IndexOf("Initial Catalog=A");
                    if (pos != -1)
                    {
                        int modifyPos = pos + "Initial Catalog=".Length;
                        payrollConnStr = payrollConnStr.Remove(modifyPos, 1);
                    }
                    
                    _Connection = new SqlConnection(payrollConnStr);
                    _Connection.Open();
                }
                else
                {
                    _Connection = new SqlConnection(_CachedConnectionStr);
                    _Connection.Open();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public static SqlConnection Connection
        {
            get
            {
                if (_Connection != null)
                {
                    if (_CachedConnectionStr == _ConnectionStr)
                        return _Connection;
                    
                    _Connection.Dispose();
                    _Connection = null;
                }
                _CachedConnectionStr = _ConnectionStr;

                try
                {
                    _Connection = new SqlConnection(_CachedConnectionStr);
                    _Connection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    // On failure the caller gets null instead of an exception.
                    return null;
                }
                return _Connection;
            }
        }

        public static DataTable RetrieveSPRecords(string SPName, string[] ParamNames, string[] ParamValues, out Exception expRun, out TimeSpan dtTimeSpan)
        {
            dtTimeSpan = TimeSpan.Zero;
            if (ParamNames.Length != ParamValues.Length)
            {
                expRun = new Exception("تعداد نامهای پارامترها با تعداد  مقادیر ارائه شده یکسان نیست.");
                return null;
            }

            // With SPName Get and names @a, @b, the text is EXEC [dbo].[Get], a line break, "@a =
            // @p0, ", a line break, then "@b = @p1". Only the values are bound as parameters; the
            // names and the procedure name go in as text.
            string strCmd = string.Format("EXEC [dbo].[{0}]", SPName);
            for (int i = 0; i < ParamNames.Length; i++)
            {
                if (i > 0)
                    strCmd += ", ";
                strCmd += Environment.NewLine;
                strCmd += string.Format("{0} = @p{1}", ParamNames[i], i);
            }

            using (SqlCommand cmd = new SqlCommand(strCmd, Connection))
            using (SqlDataAdapter dapTbl = new SqlDataAdapter(cmd))
            {
                for (int i = 0; i < ParamValues.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, ParamValues[i] ?? string.Empty);

                DataTable tbl = new DataTable();
                // The timing covers only Fill; dtTimeSpan stays zero when Fill throws or when the
                // two counts differ.
                try
                {
                    //Executing the SP with timing
                    DateTime dtBefore = DateTime.Now;
                    dapTbl.Fill(tbl);
                    DateTime dtAfter = DateTime.Now;
                    dtTimeSpan = dtAfter - dtBefore;
                }
                catch (Exception ex)
                {
                    expRun = ex;
                    return null;
                }

                expRun = null;
                
                //Converting back Pe Saman mode!
                DataTable toRet = new DataTable();
                // The result is copied into a new table: captions go through FromSaman, data type
                // and expression carry over, string cells are decoded, and other cells are copied
                // as they are.
                foreach (DataColumn dCol in tbl.Columns)
                {
                    DataColumn toCol = new DataColumn(FromSaman(dCol.Caption), dCol.DataType, dCol.Expression);
                    toRet.Columns.Add(toCol);
                }
                foreach (DataRow row in tbl.Rows)
                {
                    DataRow toRow = toRet.NewRow();
                    List<object> cellValues = new List<object>();
                    foreach (object cellValue in row.ItemArray)
                    {
                        if (cellValue is string)
                        {
                            if (cellValue == null)
                                cellValues.Add(string.Empty);
                            else
                                cellValues.Add(FromSaman(cellValue.ToString()));
                        }
                        else
                            cellValues.Add(cellValue);
                    }
                    toRow.ItemArray = cellValues.ToArray();
                    toRet.Rows.Add(toRow);
                }
                return toRet;
            }
        }
        
        /// <summary>
        /// Returns true only when there was a connection to dispose; the next Connection read opens
        /// a new one.
        /// </summary>
        public static bool Disconnect()
        {
            if (_Connection != null)
            {
                _Connection.Dispose();
                _Connection = null;
                return true;
            }
            return false;
        }

        private static string FromSaman(string strInput)
        {
            // Delegates to LanlafenDecoder with all four flags set to true.
            return LanlafenDecoder.DecodeOnlyLanlafenStrings(strInput, true, true, true, true);
        }

    }
}
