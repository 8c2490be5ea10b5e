/*
 * Wraps one MySqlConnection behind IDBManager and reports every outcome as an integer code, 0 for
 * success, instead of throwing; exceptions are written through FileOperator.ExceptionLog. Connect
 * opens the connection once, IsConnected drops it when it is no longer open so a later Connect can
 * open a fresh one, and Disconnect closes it. Both ExecuteSql overloads turn bracket quoting into
 * MySQL backticks and run under a lock on this instance, so calls from several threads take turns
 * on the single connection.
 */
using System;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using GPSData;
using GeodesyApp;

namespace EvteTro
{
    public class MySqlManager : IDBManager
    {
        private bool isConnected = false;
        
        private MySqlConnection mycon = null;

        public MySqlManager()
        {
        }

        /// <summary>
        /// When the instance is collected, the finalizer closes the connection if it is still
        /// marked as open.
        /// </summary>
        ~MySqlManager()
        {
            Disconnect();
        }
        public string MySqlString(string sql)
        {
            // Rewrites every bracket, including brackets inside string literals: SELECT [ID] FROM
            // [Moni] becomes SELECT `ID` FROM `Moni`.
            sql = sql.Replace('[', '`');
            sql = sql.Replace(']', '`');
            return sql;
        }

        public int Connect(string constring)
        {
            // A call made while already connected returns 50, keeps the existing connection and
            // ignores constring.
            if (!isConnected && mycon == null)
            {
                mycon = new MySqlConnection(constring);
                try
                {
                    mycon.Open();
                    isConnected = true;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    // The object is dropped on failure so that a later Connect can try again; -50
                    // means the open failed.
                    mycon = null;
                    isConnected = false;
                    FileOperator.ExceptionLog(ex.Message);
                    return -50;
                }
            }
            return 50;
        }

        public int IsConnected(out bool iscon)
        {
            if (isConnected && mycon != null)
            {
                try
                {
                    // Any state other than Open makes the manager forget the connection and return
                    // -41, so the next Connect can open a new one; -31 means the state check
                    // itself threw.
                    if (mycon.State == ConnectionState.Open)
                    {
                        iscon = true;
                        return 0;
                    }
                    else
                    {
                        iscon = false;
                        isConnected = false;
                        mycon = null;
                        return -41;
                    }
                }
                catch (System.Exception ex)
                {
                    FileOperator.ExceptionLog(ex.Message);
                    iscon = false;
                    isConnected = false;
                    mycon = null;
                    return -31;
                }
            }
            iscon = false;
            return -41;
        }

        public int Disconnect()
        {
            if (isConnected && mycon != null)
            {
                // The flag is cleared before Close, so even when Close throws (-51) the manager
                // counts as disconnected; with nothing to close the result is still 0.
                isConnected = false;

                try
                {
                    mycon.Close();
                    mycon = null;
                }
                catch (System.Exception ex)
                {
                    FileOperator.ExceptionLog(ex.Message);
                    mycon = null;
                    return -51;
                }
            }
            return 0;
        }
        public int ExecuteSql(string sql,out int retValue)
        {
            retValue = -1;
            if (isConnected && mycon != null)
            {
                try
                {
                    // retValue stays -1 when there is no connection (-41) or the command fails
                    // (-60); otherwise it holds what ExecuteNonQuery returns, the affected row
                    // count for INSERT, UPDATE and DELETE.
                    lock (this)
                    {
                        sql = MySqlString(sql);
                        MySqlCommand cmd = new MySqlCommand(sql, mycon);
                        retValue = cmd.ExecuteNonQuery();
                    }
                    return 0;
                }
                catch (System.Exception ex)
                {
                    // The logged SQL is the rewritten text, since sql was reassigned before the
                    // command ran.
                    FileOperator.ExceptionLog(ex.Message + "[" + sql + "]");
                    return -60;
                }
            }
            return -41;
        }

        public int ExecuteSql(string sql, out DataTable dt)
        {
            // dt is never left unassigned: on no connection (-41) or failure (-70) the caller gets
            // an empty table, and when the query returns several result sets, only the first is
            // kept.
            dt = new DataTable();
            if (isConnected && mycon != null)
            {
                try
                {
                    lock (this)
                    {
                        sql = MySqlString(sql);
                        MySqlDataAdapter adp = new MySqlDataAdapter(sql, mycon);
                        DataSet ds = new DataSet();
                        adp.Fill(ds);
                        if (ds.Tables != null && ds.Tables.Count > 0)
                        {
                            //存储结果表
                            dt = ds.Tables[0];
                        }
                    }
                    return 0;
                }
                catch (System.Exception ex)
                {
                    FileOperator.ExceptionLog(ex.Message + "[" + sql + "]");
                    return -70;
                }
            }
            return -41;
        }
    }
}
