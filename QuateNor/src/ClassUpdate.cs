/*
 * Asks an update service whether a newer build exists by sending this assembly's file version with
 * its dots removed. It returns the service's answer, or an empty string when the version is
 * missing or any step throws.
 */
using System;
using System.Reflection;

namespace QuateNor
{
    class ClassUpdate
    {
        /// <summary>
        /// 是否有新版本
        /// </summary>
        public static string update()
        {
            try
            {
                ServiceUpdate.Update P = new ServiceUpdate.Update();
                string updateNum = AssemblyFileVersion().Replace(".", "");
                if (string.IsNullOrEmpty(updateNum) == false)
                {
                    return P.getIsUpdate(updateNum);
                }
            }
            catch
            { }
            return "";
        }
        /// <summary>
        /// 获取启动类Assembly文件版本
        /// </summary>
        public static string AssemblyFileVersion()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (attributes.Length == 0)
                return "";
            return ((AssemblyFileVersionAttribute)attributes[0]).Version;
            //AssemblyFileVersionAttribute 文件版本
            //AssemblyVersionAttribute 程序集版本
        }
    }
}
