using System.Data;

namespace EvteTro
{
    /// <summary>
    /// 数据库类型...
    /// </summary>
    public enum DBStyle
    {
        /// <summary>
        /// SqlStyle is 0, so a new DBConfigInfo defaults to SQL Server. UnKnown sits far apart from
        /// the counted values.
        /// </summary>
        SqlStyle, MySqlStyle, AccessStyle, UnKnown = 0x1986
    };

    /// <summary>
    /// 0 means success in every method. GPSDataSaver also accepts 50 from Connect.
    /// </summary>
    public interface IDBManager
    {
        //连接数据库
        //[in]
        //constring 连接字符串
        //[return]
        //int 0表示成功，非0表示失败
        int Connect(string constring);

        //断开到数据库的连接
        //[return]
        //int 0表示成功，非0表示失败
        int Disconnect();

        //检测跟数据库的连接是否成功
        //[out]
        //bool 是否成功
        //[return]
        //int 0表示成功，非0表示失败
        int IsConnected(out bool iscon);


        //执行sql语句
        //[in]
        //sql 将要被执行的语句
        //[out]
        //retValue   执行结果
        //[return]
        //int 0表示成功，非0表示失败
        int ExecuteSql(string sql, out int retValue);
        //执行sql语句
        //[in]
        //sql 将要被执行的语句
        //[out]
        //dt   查询结果
        //[return]
        //int 0表示成功，非0表示失败
        int ExecuteSql(string sql, out DataTable dt);

    }
}
