/*
 * Holds database settings in DBConfigInfo and lets GPSDataSaver run SQL through the IDBManager
 * that matches the configured DBStyle. Connect builds the connection string for that style and
 * keeps the manager only when it reports 0 or 50. IsConnect reuses a live manager or calls Connect
 * again, so both ExecuteSql overloads reconnect on demand before delegating. Disconnect, also run
 * by the finalizer, releases the manager. Two static helpers convert between DateTime and a count
 * of milliseconds since the Unix epoch.
 */
using System;
using System.Data;

namespace EvteTro
{
    /// <summary>
    /// A plain settings holder with no checks; any field left null is formatted as empty text in
    /// the connection string.
    /// </summary>
    public class DBConfigInfo
    {
        private string strDbServer;
        private string strDbName;
        private string strDbUser;
        private string strDbPassword;
        private DBStyle dbStyle;

        /// <summary>
        /// 数据库服务名
        /// Access=数据库路径;sql=sql server名称;mysql=mysql名称
        /// </summary>
        public string DbServer
        {
            get { return strDbServer; }
            set { strDbServer = value; }
        }

        /// <summary>
        /// 数据库名字
        /// </summary>
        public string DbName
        {
            get { return strDbName; }
            set { strDbName = value; }
        }

        /// <summary>
        /// 连接数据库的用户名
        /// </summary>
        public string DbUser
        {
            get { return strDbUser; }
            set { strDbUser = value; }
        }

        /// <summary>
        /// 连接数据库的密码
        /// </summary>
        public string DbPassword
        {
            get { return strDbPassword; }
            set { strDbPassword = value; }
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DBStyle DbStyle
        {
            get { return dbStyle; }
            set { dbStyle = value; }
        }

        public DBConfigInfo()
        {
        }
    }

    public class GPSDataSaver
    {
        /// <summary>
        /// Null while not connected. Connect sets it, and a failed Connect or a Disconnect clears
        /// it again.
        /// </summary>
        IDBManager DbMgr = null;

        DBConfigInfo DbCfgInfo = null;

        public GPSDataSaver(DBConfigInfo cfg)
        {
            DbCfgInfo = cfg;
        }

        /// <summary>
        /// Releases the manager if the object is collected while it is still connected.
        /// </summary>
        ~GPSDataSaver()
        {
            Disconnect();
        }

        //连接数据库
        //[return]
        //int 0或50:连接成功；-1003:未配置数据库；其他值:连接失败
        public int Connect()
        {
            int nRet = -1;

            if (DbCfgInfo == null)
            {
                // -1003 means no configuration was supplied; no manager is created.
                return -1003;
            }

            //构造连接字符串
            string conString;
            switch (DbCfgInfo.DbStyle)
            {
                case DBStyle.AccessStyle:
                    {
                        // For Access, DbServer fills the Provider slot and ".mdb" is appended to
                        // DbName to form the data source.
                        conString = string.Format("Provider = {0};Data Source={1}.mdb;",
                            DbCfgInfo.DbServer, DbCfgInfo.DbName);
                        DbMgr = new AccessManager();
                        break;
                    }

                case DBStyle.MySqlStyle:
                    {
                        conString = string.Format("server={0};DataBase={1};uid={2};pwd={3}",
                            DbCfgInfo.DbServer, DbCfgInfo.DbName, DbCfgInfo.DbUser, DbCfgInfo.DbPassword);
                        DbMgr = new MySqlManager();
                        break;
                    }

                case DBStyle.SqlStyle:
                    {
                        conString = string.Format("server={0};DataBase={1};uid={2};pwd={3}",
                            DbCfgInfo.DbServer, DbCfgInfo.DbName, DbCfgInfo.DbUser, DbCfgInfo.DbPassword);
                        DbMgr = new SqlManager();
                        break;
                    }

                // Any other style, including UnKnown, is handled as SQL Server.
                default:
                    {
                        conString = string.Format("server={0};DataBase={1};uid={2};pwd={3}",
                            DbCfgInfo.DbServer, DbCfgInfo.DbName, DbCfgInfo.DbUser, DbCfgInfo.DbPassword);
                        DbMgr = new SqlManager();
                        break;
                    }
            }

            nRet = DbMgr.Connect(conString);

            // A manager that returns anything other than 0 or 50 is disconnected and dropped, so
            // DbMgr stays null after a failed connect.
            if (nRet != 0 && nRet != 50)
            {
                DbMgr.Disconnect();
                DbMgr = null;
            }

            return nRet;
        }

        //断开数据库
        //[return]
        //int 0表示成功，非0表示失败
        public int Disconnect()
        {
            int nRet = 0;
            if (DbMgr != null)
            {
                nRet = DbMgr.Disconnect();
                DbMgr = null;
            }

            return nRet;
        }

        //检测此时数据库连接状态,与Disconnect()区分开，未连接时重新连接
        //[return]
        //int 0表示连接成功，非0表示连接不成功
        public int IsConnect()
        {
            int nRet = -1;

            if (DbMgr != null)
            {
                bool bIsConnect = false;
                // Only the return code decides the outcome; the bool from IsConnected is not read.
                nRet = DbMgr.IsConnected(out bIsConnect);
            }

            if (nRet == 0)
                nRet = 0;
            else
            {
                // A missing manager or a nonzero check triggers a full reconnect. A reconnect
                // result of 50 is reported as 0, so callers see 0 as the only success.
                nRet = Connect();
                if (nRet == 50)
                    nRet = 0;
            }

            return nRet;
        }

        //执行sql语句
        //[in]
        //sql 将要被执行的语句
        //[out]
        //exeResult   执行结果
        //[return]
        //int 0表示成功，非0表示失败
        public int ExecuteSql(string sql, out int exeResult)
        {
            int nRet = -1;
            exeResult = -1;

            // Execution goes ahead only once IsConnect has returned 0; otherwise its code is
            // returned and exeResult stays -1.
            nRet = IsConnect();

            if (nRet != 0)
                return nRet;

            nRet = DbMgr.ExecuteSql(sql, out exeResult);

            return nRet;
        }

        //执行sql语句
        //[in]
        //sql 将要被执行的语句
        //[out]
        //dt   查询结果
        //[return]
        //int 0表示成功，非0表示失败
        public int ExecuteSql(string sql, out DataTable dt)
        {
            int nRet = -1;
            dt = null;

            nRet = IsConnect();
            if (nRet != 0)
                return nRet;
            else
            {
                nRet = DbMgr.ExecuteSql(sql, out dt);
            }

            return nRet;
        }

        public DBStyle GetDbStyle()
        {
            // Without a configuration the style is reported as UnKnown.
            if (DbCfgInfo == null)
                return DBStyle.UnKnown;

            return DbCfgInfo.DbStyle;
        }

        /// <summary>
        /// 将dateTime类型时间变为GPS时间
        /// </summary>
        public static long DateTimeToGPSIndex(System.DateTime dt)
        {
            // Whole milliseconds since the epoch: a time 1.5 seconds after it gives 1500.
            return (long)(dt - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>
        /// GPS时间转成时间
        /// </summary>
        public static System.DateTime GPSIndexToDateTime(long uts)
        {
            // Splits the count into seconds and milliseconds: 1500 gives 1 second and 500 ms,
            // which is added back onto the epoch.
            int miao = (int)(uts / 1000);
            int mil = (int)(uts % 1000);
            return new System.DateTime(1970, 1, 1) + new System.TimeSpan(0, 0, 0, miao, mil);
        }
    }
}
