/*
 * Wraps a single OleDbConnection behind IDBManager and reports outcomes as integer codes instead
 * of exceptions: 0 for success, 50 when Connect finds a connection already held, and negative
 * codes for failures, whose messages go to FileOperator.ExceptionLog. Connect must succeed before
 * either ExecuteSql overload; otherwise they return -41. The flag and the connection are set
 * together by Connect and cleared together when opening, a state check or a disconnect fails. The
 * finalizer calls Disconnect.
 */
using System;
using System.Data.OleDb;
using System.Data ;
using System.Data.SqlClient ;
namespace EvteTro
{
    public class AccessManager:IDBManager
    {
        /// <summary>
        /// True only between a successful Open and the next Disconnect or failed state check; every
        /// public method tests it together with mycon.
        /// </summary>
        bool isConnected = false;
        OleDbConnection mycon = null;
        public AccessManager()
        {
        }
        ~AccessManager()
        {
            Disconnect();
        }
        /// <summary>
        /// A second call while connected returns 50 and opens nothing; a failed Open returns -50.
        /// </summary>
        public int Connect(string constring)
        {
            if (!isConnected && mycon==null)
            {
                mycon = new OleDbConnection(constring);

                try
                {
                    mycon.Open();
                    isConnected = true;
                   return 0 ;
                
                }
                catch (Exception err)
                {
                    // Both fields are reset so a later Connect can try again with a new connection
                    // object.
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

                    if (mycon.State == ConnectionState.Open)
                    {
                        iscon = true;
                        return 0;
                    }
                    else
                    {
                        // A connection that is no longer open is dropped, so this call returns -41
                        // and Connect can open a fresh one.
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
                // The flag is cleared before Close, so the manager counts as disconnected even
                // when Close throws and -51 is returned.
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
            // Also returns 0 when nothing was connected, so repeated calls, including the
            // finalizer's, change nothing.
            return 0;
        
        }

        public int ExecuteSql(string sql,out int retValue )
        {
            // retValue stays -1 unless ExecuteNonQuery returns, in which case it holds the
            // affected-row count.
            retValue = -1;
            if (isConnected && mycon != null)
            {
                try
                {
                    OleDbCommand cmd;
                    // Locking on the instance stops threads that share this manager from running
                    // commands on the connection at the same time.
                    lock (this)
                    {
                        cmd = new OleDbCommand(sql, mycon);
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
            // dt is never null: callers get an empty table when not connected, when the query
            // fails, or when it yields no table.
            dt = new DataTable();
            if (isConnected && mycon != null)
            {
                try
                {
                    OleDbDataAdapter adp;
                    DataSet ds;
                    lock (this)
                    {
                        adp = new OleDbDataAdapter(sql, mycon);
                        ds = new DataSet();
                        adp.Fill(ds);

                        // Only the first result table is handed back; any further tables the
                        // command produced are dropped.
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
