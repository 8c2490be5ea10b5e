using System;
using System.IO;
using System.Reflection;

namespace EvteTro
{
    //文件操作类:日志
    public class FileOperator
    {
        /// <summary>
        /// This single instance serves only as the lock that serialises log writes. It is made
        /// with the class, so threads that log at once all lock the same one.
        /// </summary>
        private static FileOperator fo = new FileOperator();

        //文件操作类的对象
        public static FileOperator GetFileOperator()
        {
            if (fo == null)
            {
                fo = new FileOperator();//在此不要出错
            }

            return fo;
        }

        //写异常日志
        public static void ExceptionLog(String exstring)
        {
            String fileName = "ErrorLog.txt";

            String FilePath = Assembly.GetExecutingAssembly().GetName().CodeBase.ToString();
            FilePath = new Uri(FilePath).LocalPath;//无文件种类标识
            FilePath = Path.GetDirectoryName(FilePath);//无文件名称
            FilePath = FilePath + "\\" + fileName;

            lock (GetFileOperator())
            {
                try
                {
                    // true appends, creating the file if missing. WriteLine plus "\n" leaves a
                    // blank line after each entry.
                    StreamWriter sw = new StreamWriter(FilePath, true);

                    sw.WriteLine(DateTime.Now.ToString() + ":" + exstring + "\n");

                    sw.Close();
                }
                catch
                {

                }
            }
        }
    }
}
