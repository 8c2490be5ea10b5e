/*
 * Wraps one SQL Server connection and runs the monitoring system's statements against per-station
 * tables, the shared station and sat tables, and the GPSINFO and TEMPGPS tables. Every write and
 * every CREATE, DROP or DELETE goes through ExecuteSqlString, which turns any exception into -100.
 * Callers therefore read success from the returned count: above zero for inserts and updates, -1
 * for CREATE TABLE. Table names are built from the database name and a bracketed station name
 * escaped by EscapeName, and most string values are sent as parameters built by TextParameter.
 * Rows in the station table are keyed by "Station" plus the name, and CreateStationTable keeps a
 * per-station table and its station row together.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;

namespace EvteTro
{
    //数据库操作类，完成本系统所需的数据库操作
    public class DatabaseManager
    {
        /// <summary>
        /// The one connection every method uses. The constructor opens it, IsDatabaseOpen reopens
        /// it, and CloseDb closes it.
        /// </summary>
        private SqlConnection m_sqlcon = null;
        /// <summary>
        /// Prefixed to every table as db.dbo.table, so statements reach this database whatever
        /// database the connection currently has selected.
        /// </summary>
        private String m_dbName = null;

        //构造函数(数据源，数据库，用户名，密码)
        public DatabaseManager(String _dataSource, String _database, String _user, String _password)
        {   
            //构造连接字符串
            m_dbName = _database;
            // Uses SQL Server authentication with the given user and password; the database chosen
            // here is also kept in m_dbName for the table prefixes.
            String strCon = String.Format("Data Source={0};DataBase={1};Uid={2};Pwd={3}", _dataSource, _database, _user, _password);
            m_sqlcon = new SqlConnection(strCon);
            if (m_sqlcon.State != ConnectionState.Open)
            {
                // A failed Open is swallowed, so the object is still built, with a closed
                // connection. IsDatabaseOpen can retry the open later.
                try
                { 
                    m_sqlcon.Open();
                }
                catch (Exception)
                {

                }
            }
        }

        //数据库是否已连接
        public bool IsDatabaseOpen()
        {
            // Returns true at once when the connection is open. Otherwise it tries Open and
            // returns true only if Open does not throw; any exception gives false.
            try
            {
                if (m_sqlcon.State == ConnectionState.Open)
                { 
                    return true;
                }

                m_sqlcon.Open();

                return true;
            }
            catch
            {
                return false;
            }
        }

        //插入一条记录
        public bool InsertOneRecord(String _stationName, int _gpsIndex,int _gpsExIndex,int _gpsDate,int _gpsTime,double _x,double _y,double _h,double _dltax,double _dltay,double _dltah,int _sStyle)
        {
            // Only style 1 writes a row. Any other style returns true and nothing is written.
            if (_sStyle == 1)
            {
                // Invariant culture keeps '.' as the decimal separator. For example, 1.5 is
                // written as "1.5", not "1,5", which would break the values list on a
                // comma-decimal locale.
                String strInsert = String.Format(CultureInfo.InvariantCulture, "insert into {0}.dbo.[Station{1}]"
                    + "(GPSIndex,GPSExIndex,GPSDate,GPSTime,X,Y,Height,dltaX,dltaY,dltaH)" + " values("
                    + "{2},{3},{4},{5},{6},{7},{8},{9},{10},{11})", m_dbName, EscapeName(_stationName), _gpsIndex, _gpsExIndex, _gpsDate, _gpsTime, _x, _y, _h, _dltax, _dltay, _dltah);


                // A successful insert affects one row. Any failure, such as a repeated
                // GPSIndex/GPSExIndex pair hitting the primary key, comes back as -100 and gives
                // false.
                if (ExecuteSqlString(strInsert) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        //执行Sql语句 create,insert
        private int ExecuteSqlString(String _sqlstring, params SqlParameter[] _parameters)
        {
            // Runs a non-query on the shared connection and returns ExecuteNonQuery's count: rows
            // affected for INSERT, UPDATE and DELETE, and -1 for DDL such as CREATE TABLE.
            try
            {
                SqlCommand insertCmd = new SqlCommand(_sqlstring, m_sqlcon);
                // With no parameters passed, the params array is empty and nothing is added.
                insertCmd.Parameters.AddRange(_parameters);

                return insertCmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // -100 is the failure sentinel. It cannot be confused with 0 (no rows matched) or
                // -1 (DDL succeeded).
                return -100;
            }
        }

        //转义表名中的特殊字符
        private static String EscapeName(String _name)
        {
            // Doubles each ']' so the name stays inside the [...] identifier: "A]B" becomes
            // "A]]B". A null name becomes the empty string.
            return (_name ?? String.Empty).Replace("]", "]]");
        }

        //构造字符串参数
        private static SqlParameter TextParameter(String _name, String _value)
        {
            // A null value is replaced by the empty string, so the parameter always carries a
            // value to send.
            return new SqlParameter(_name, _value ?? String.Empty);
        }

        //监测站Station table是否存在
        public bool IsExistStationTable(String _stationName)
        {
            lock (this)
            {
                // object_id resolves the three-part name, and sysobjects returns a row only when
                // that object exists.
                String selectsql = "select * from sysobjects where id=object_id(@objName)";

                SqlCommand selectCmd = new SqlCommand(selectsql, m_sqlcon);
                // The whole bracketed name, for example "db.dbo.[StationA1]", goes in as one
                // string parameter for object_id to parse.
                selectCmd.Parameters.Add(TextParameter("@objName", m_dbName + ".dbo.[Station" + EscapeName(_stationName) + "]"));

                try
                {
                    // The reader is closed on both branches before returning, because the shared
                    // connection cannot run another command while a reader is open on it.
                    SqlDataReader sdr = selectCmd.ExecuteReader();

                    if (sdr.Read())
                    {
                        sdr.Close();
                        return true;
                    }
                    else
                    {
                        sdr.Close();
                        return false;
                    }
                }
                catch (Exception)
                {
                    // A failed query reports the table as absent.
                    return false;
                }
            }
        }

        //创建测站表
        public bool CreateStationTable(String _stationName, int _sStyle)
        {   
            // GPSIndex and GPSExIndex form a composite clustered primary key, and IGNORE_DUP_KEY =
            // OFF makes a repeated pair an error. The constraint name includes the station name,
            // so each station table gets its own.
            String CreateTableString = String.Format("Create Table "
                + "{0}.dbo.[Station{1}] ("
                + "GPSIndex int not null,GPSExIndex int not null,GPSDate int not null,GPSTime int not null,"
                + "X float,Y float,Height float,dltaX float,dltaY float,dltaH float,"
                + "CONSTRAINT [PK_Station{1}_19860919] PRIMARY KEY CLUSTERED("
                + "[GPSIndex] ASC,[GPSExIndex] ASC)WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]) ON [PRIMARY]", m_dbName, EscapeName(_stationName));

            // CREATE TABLE returns -1 on success. If the table already exists, the error becomes
            // -100 and the method returns false without touching the station row.
            if (ExecuteSqlString(CreateTableString) == -1)//创建成功
            {
                //创建站点信息表的记录
                if (!InsertStationRecord(_stationName, 0, 0, _stationName, 0, 0, 0, 0, 0, 0, "0", "0", _sStyle))
                {
                    // Drops the new table when its station row cannot be written, so no table is
                    // left without a row; the drop's own result is ignored.
                    CreateTableString = String.Format("drop table {0}.dbo.[Station{1}]", m_dbName, EscapeName(_stationName));

                    ExecuteSqlString(CreateTableString);
                    return false; 
                }
                else
                    return true;
            }
            else
            {
                return false;
            }
        }

        //判断监测站记录是否已经存在station表中
        private bool IsRecordExist(String _sName)
        {
            lock (this)
            {
                // sName holds the prefixed form, so station "A1" is looked up as "StationA1".
                String selectsql = "select * from " + m_dbName + ".dbo.station where sName=@sName";
                SqlCommand selectCmd = new SqlCommand(selectsql, m_sqlcon);
                selectCmd.Parameters.Add(TextParameter("@sName", "Station" + _sName));

                try
                {
                    SqlDataReader sdr = selectCmd.ExecuteReader();

                    if (sdr.Read())
                    {
                        sdr.Close();
                        return true;
                    }
                    else
                    {
                        sdr.Close();
                        return false;
                    }
                }
                catch (Exception)
                {
                    // A query error reads as "not present", so InsertStationRecord then attempts
                    // the insert.
                    return false;
                }
            }
        }

        //更改仪器状态
        public bool UpdateStationStatus(String _sName, int _status)
        {
            // The status is inlined as an integer. The count is above zero only when a row with
            // that sName exists, so an unknown station returns false.
            String updateSql = "Update " + m_dbName + ".dbo.station set sStatus=" +_status.ToString() + " where sName=@sName";
            
            if (ExecuteSqlString(updateSql, TextParameter("@sName", "Station" + _sName)) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //插入站点记录
        public bool InsertStationRecord(String _sName, int _status, int _sSn, String _sComment, float _sx, float _sy, float _sh, float _sB, float _sL, float _sHeight, String _sCoorName, String _sSpeedName, int _sStyle)
        {   
            // An existing row returns true without its fields being updated. This is what lets
            // CreateStationTable succeed when the row was already there.
            if (IsRecordExist(_sName))//已经存在则返回
            {
                return true;
            }
            else
            {
                // Numbers are inlined, with floats in invariant culture, while the name, comment,
                // coordinate name and speed name are parameters; the name is stored with the
                // "Station" prefix.
                String insertsql = "insert into " + m_dbName + ".dbo.station(sName,sStatus,sSn,sComment,sx,sy,sh,sB,sL,sHeight,sCoorName,sSpeedName,sStyle)"
                    + " values(@sName," + _status + "," + _sSn + ",@sComment," + _sx.ToString(CultureInfo.InvariantCulture) + "," + _sy.ToString(CultureInfo.InvariantCulture) + "," + _sh.ToString(CultureInfo.InvariantCulture)
                    + "," + _sB.ToString(CultureInfo.InvariantCulture) + "," + _sL.ToString(CultureInfo.InvariantCulture) + "," + _sHeight.ToString(CultureInfo.InvariantCulture) + ",@sCoorName,@sSpeedName"
                    + "," + _sStyle + ")";
                
                if (ExecuteSqlString(insertsql, TextParameter("@sName", "Station" + _sName), TextParameter("@sComment", _sComment),
                    TextParameter("@sCoorName", _sCoorName), TextParameter("@sSpeedName", _sSpeedName)) > 0)//插入记录成功
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        //清空卫星信息
        public bool ClearSatTable()
        {
            // Deletes every row. An empty table gives a count of 0, which still counts as success;
            // only an exception, returned as -100, gives false.
            String sqlstr = "delete " + m_dbName +".dbo.sat";

            if (ExecuteSqlString(sqlstr) != -100)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //插入卫星信息记录
        public bool InsertSatInfo(String _sName, int _prn, int _elev, int _azim, int _l1, int _l2)
        {
            //build insert 
            String sqlstr = "declare @landetra int set @landetra=(select sId from " + m_dbName + ".dbo.station where sName=@sName"
                + ") insert into " + m_dbName + ".dbo.sat(sId,sPrn,sElev,sAzm,sL1,sL2) values(@landetra," + _prn + ","
                + _elev + "," + _azim + "," + _l1 + "," + _l2 + ")";

            // One batch looks up the station's sId by its prefixed name into a variable and then
            // inserts the sat row using that sId. A positive count is taken as success.
            if (ExecuteSqlString(sqlstr, TextParameter("@sName", "Station" + _sName)) > 0)//插入记录成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //设定基线坐标,数据库中现用值
        public bool SetBaseCoordinate(String _sName,double _x,double _y,double _h,int _style)
        {
            // Overwrites sx, sy, sh and sStyle of the named station row. False means no row
            // matched or the statement failed.
            String sql = "update " + m_dbName + ".dbo.station set sx=" + _x.ToString(CultureInfo.InvariantCulture) + ",sy=" + _y.ToString(CultureInfo.InvariantCulture) + ",sh=" + _h.ToString(CultureInfo.InvariantCulture) + ",sStyle=" + _style
                +  " where sName=@sName";

            if (ExecuteSqlString(sql, TextParameter("@sName", "Station" + _sName)) > 0)
            {
                return true;
            }
            else
                return false;
        }

        //设定基准站BLH坐标
        public bool SetStationBLH(String _sName, double _b, double _l, double _h)
        {
            // Overwrites sB, sL and sHeight of the named station row, with the same success rule
            // as SetBaseCoordinate.
            String sql = "update " + m_dbName + ".dbo.station set sB=" + _b.ToString(CultureInfo.InvariantCulture) + ",sL=" + _l.ToString(CultureInfo.InvariantCulture) + ",sHeight=" + _h.ToString(CultureInfo.InvariantCulture)
                + " where sName=@sName";

            if (ExecuteSqlString(sql, TextParameter("@sName", "Station" + _sName)) > 0)
            {
                return true;
            }
            else
                return false;
        }

        //关闭数据库
        public void CloseDb()
        {
            try
            {
                // IsDatabaseOpen tries to open a closed connection, so Close runs whenever that
                // check returns true.
                if (IsDatabaseOpen())
                {
                    m_sqlcon.Close();
                }
            }
            catch (Exception)
            {   
            }
        }

        /**********************以下操作是对GPSINFO表的操作**************/
        /// <summary>
        /// 是否存在GpsINFO表
        /// </summary>
        public bool IsExistGPSINFOTable()
        {
            // The table name is inlined as a literal inside object_id, unlike the parameterised
            // check for station tables.
            lock (this)
            {
                //检查是否存在表
                String selectsql = String.Format("select * from sysobjects where id=object_id('{0}.dbo.{1}')", m_dbName, "GPSINFO");

                SqlCommand selectCmd = new SqlCommand(selectsql, m_sqlcon);

                try
                {
                    SqlDataReader sdr = selectCmd.ExecuteReader();

                    if (sdr.Read())
                    {
                        sdr.Close();
                        return true;
                    }
                    else
                    {
                        sdr.Close();
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 创建GPSINFO表
        /// </summary>
        public bool CreateGPSInfoTable()
        {
            //流水号，CHAR，LOGGERNAME，LOCATION，X，Y，H, FLAG(0表示normal，1表示abnormal)
            String createTb = String.Format("Create Table {0}.dbo.GPSINFO ("
                + "GPSID VARCHAR(50),NAME VARCHAR(100),LOCATION VARCHAR(100),X FLOAT,Y FLOAT,H FLOAT,FLAG INT)", m_dbName);

            // GPSINFO has no key, so repeated GPSID values are accepted.
            if (ExecuteSqlString(createTb) == -1)//创建成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 插入GPS信息
        /// </summary>
        public bool InsertGpsInfo(String _gpsId, String _name, String _location, double _x, double _y, double _h, int _flag)
        {
            //流水号，CHAR，LOGGERNAME，LOCATION，X，Y，H, FLAG(0表示normal，1表示abnormal)
            String insertsql = String.Format(CultureInfo.InvariantCulture, "insert into {0}.dbo.GPSINFO(GPSID,NAME,LOCATION,X,Y,H,FLAG)"
                    + " values(@gpsId,@name,@location,{1},{2},{3},{4})", m_dbName, _x, _y, _h, _flag);

            // The ID, name and location are parameters, while X, Y, H and FLAG are inlined in
            // invariant culture.
            if (ExecuteSqlString(insertsql, TextParameter("@gpsId", _gpsId), TextParameter("@name", _name), TextParameter("@location", _location)) > 0)//插入记录成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 清空数据库中全部GPS信息
        /// </summary>
        public void CleanGpsInfo()
        {
            string sql = string.Format("delete from {0}.dbo.GPSINFO", m_dbName);//编写msql语句
            // The count is discarded, so a failed delete goes unreported.
            ExecuteSqlString(sql);//执行命令
        }

        /**********************以上操作是对GPSINFO表的操作**************/

        /**********************以下操作是对TEMPGPS表的操作**************/
        /// <summary>
        /// 是否存在TEMPGPS表
        /// </summary>
        public bool IsExistTEMPGPSTable()
        {
            // Same existence check as for GPSINFO, applied to TEMPGPS.
            lock (this)
            {
                //检查是否存在表
                String selectsql = String.Format("select * from sysobjects where id=object_id('{0}.dbo.{1}')", m_dbName, "TEMPGPS");

                SqlCommand selectCmd = new SqlCommand(selectsql, m_sqlcon);

                try
                {
                    SqlDataReader sdr = selectCmd.ExecuteReader();

                    if (sdr.Read())
                    {
                        sdr.Close();
                        return true;
                    }
                    else
                    {
                        sdr.Close();
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 创建TEMPGPS表
        /// </summary>
        public bool CreateTEMPGPSTable()
        {
            // Like GPSINFO, TEMPGPS has no key; UPDATIME stores the time passed to
            // InsertTempGpsInfo.
            String createTb = String.Format("Create Table {0}.dbo.TEMPGPS ("
                + "GPSID VARCHAR(50),X FLOAT,Y FLOAT,H FLOAT,DX FLOAT,DH FLOAT,StartCount INT,FLAG INT,UPDATIME DATETIME)", m_dbName);

            if (ExecuteSqlString(createTb) == -1)//创建成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 插入GPS信息
        /// </summary>
        public bool InsertTempGpsInfo(String _gpsId, double _x, double _y, double _h,double _dx,double _dh, int _sCount, int _flag,DateTime _dt)
        {
            // The time is written as a quoted invariant "yyyy-MM-dd HH:mm:ss" literal in 24-hour
            // form, so 2:05:09 PM appears as 14:05:09.
            String insertsql = String.Format(CultureInfo.InvariantCulture, "insert into {0}.dbo.TEMPGPS(GPSID,X,Y,H,DX,DH,StartCount,FLAG,UPDATIME)"
                    + " values(@gpsId,{1},{2},{3},{4},{5},{6},{7},'{8}')", m_dbName,_x,_y,_h,_dx,_dh,_sCount, _flag,_dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            // Only the GPS ID is sent as a parameter; the numeric columns and the time are part of
            // the SQL text.
            if (ExecuteSqlString(insertsql, TextParameter("@gpsId", _gpsId)) > 0)//插入记录成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 清空数据库中全部TEMPGPS信息
        /// </summary>
        public void CleanTempGpsInfo()
        {
            string sql = string.Format("delete from {0}.dbo.TEMPGPS", m_dbName);//编写msql语句
            // As with CleanGpsInfo, the result is discarded.
            ExecuteSqlString(sql);//执行命令
        }

        /**********************以上操作是对TEMPGPS表的操作**************/
    }
}
