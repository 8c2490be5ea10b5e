/*
 * Runs SQL over one SqlConnection behind IDBManager and returns integer codes rather than
 * throwing. The codes are 0 for success, 50 when a connection is already held, -50 for a failed
 * open, -41 for not connected or no longer open, -31 for a failed state check, -51 for a failed
 * close, and -60 or -70 for a failed command or query. Messages from caught exceptions go to
 * FileOperator.ExceptionLog, with the SQL text appended for command failures. Connect must succeed
 * before ExecuteSql, and the finalizer calls Disconnect.
 */
using System;

using System.Data ;
using System.Data.SqlClient ;

namespace EvteTro
{
    public class SqlManager:IDBManager
    {
        bool isConnected = false;
        /// <summary>
        /// Public, yet each method uses it only while isConnected is also true; the two are set and
        /// cleared together here.
        /// </summary>
        public SqlConnection mycon = null;
        public SqlManager()
        {
        }
        ~SqlManager()
        {
            Disconnect();
        }

        public int Connect(string constring)
        {
            // Opens only when neither the flag nor a connection object is present; otherwise
            // returns 50 without touching the existing connection.
            if (!isConnected && mycon==null)
            {
                mycon = new SqlConnection(constring);

                try
                {
                    mycon.Open();
                    isConnected = true;
                   return 0 ;
                
                }
                catch (Exception err)
                {
                    // Clearing both fields lets a later Connect retry from scratch.
                    mycon = null;
                    isConnected = false;
                    FileOperator.ExceptionLog(err.Message);
                    return -50;
                }
            }
            else return 50;
        }
        //判断当前链接的连接状态
        public int IsConnected(out bool iscon)
        {
            if (isConnected && mycon != null)
            {
                try
                {

                    // Any state other than Open is treated as lost: both fields are cleared and
                    // -41 returned, so the next Connect can reopen.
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
                catch (Exception err)
                {
                    FileOperator.ExceptionLog(err.Message);
                    iscon = false;
                    isConnected = false;
                    mycon = null;
                    return -31;
                }
            }
            else
            {
                iscon = false;
                return -41;
            }
        }
        //断开当前数据库的链接
        public int Disconnect()
        {
            if (isConnected && mycon != null)
            {
                // Cleared before Close so a throwing Close still leaves the manager marked
                // disconnected, returning -51.
                isConnected = false;
                try
                {
                    mycon.Close();
                    mycon = null;
                }
                catch (Exception err)
                {
                    FileOperator.ExceptionLog(err.Message);
                    mycon = null;
                    return -51;
                }

            }
            // Returns 0 both after a clean close and when there was no connection to close.
            return 0;
        
        }

        public int ExecuteSql(string sql,out int retValue )
        {
            retValue = -1;
            if (isConnected && mycon != null)
            {
                try
                {
                    SqlCommand cmd;
                    lock (this)
                    {
                        cmd = new SqlCommand(sql, mycon);
                          // retValue becomes the affected-row count; on failure or when not
                          // connected it stays -1.
                          retValue=  cmd.ExecuteNonQuery();
                    }
                    return 0;
                }
                catch (Exception err)
                {
                    FileOperator.ExceptionLog(err.Message + "[" + sql + "]");
                    return -60;
                }
            }
            else return -41;

        }
        //执行命令并得到一个DataTable
        public int ExecuteSql(string sql,out DataTable dt)
        {
            dt = new DataTable();
            if (isConnected && mycon != null)
            {
                try
                {
                    SqlDataAdapter adp;
                    DataSet ds;
                    // The lock serialises use of the shared connection among threads calling this
                    // instance.
                    lock (this)
                    {
                        adp = new SqlDataAdapter(sql, mycon);
                        ds = new DataSet();
                        adp.Fill(ds);

                        // A query yielding no result set leaves dt as the empty table created
                        // above; otherwise only the first table is returned.
                        if (ds.Tables != null && ds.Tables.Count > 0)
                        {
                            dt = ds.Tables[0];
                        }
                    }
                    return 0;
                }
                catch (Exception err)
                {
                    FileOperator.ExceptionLog(err.Message +"["+ sql+"]");                 
                    return -70;
                }
            }
            else return -41;

        }

    }
}
