/*
 * A serializable record of basic settings: an integer ID and twelve string values, each behind a
 * property that stores and returns it unchanged. No defaults are assigned, so every string starts
 * as null and ID as 0 until set.
 */
using System;

namespace QuateNor.Model
{
    /// <summary>
    /// 实体类Tb_BasicSet 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable()]
    public class Tb_BasicSet
    {
        public Tb_BasicSet()
        { }

        #region Model
        /// <summary>
        /// Backing fields are private; nothing outside the properties reads or writes them here.
        /// </summary>
        private int _id;

        private string _start;

        private string _startmin;

        private string _hostup;

        private string _closemin;

        private string _yinvo;

        private string _qidian;

        private string _baidu;

        private string _ynupdate;

        private string _readbackcolor;

        private string _readcolor;

        private string _readname;

        private string _readsize;

        /// <summary>
        /// None of the setters checks or converts its value, so any string, including null or
        /// empty, is accepted.
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// Start and StartMin are separate strings, and no link between them is enforced.
        /// </summary>
        public string Start
        {
            set { _start = value; }
            get { return _start; }
        }

        public string StartMin
        {
            set { _startmin = value; }
            get { return _startmin; }
        }

        public string hostUP
        {
            set { _hostup = value; }
            get { return _hostup; }
        }

        public string CloseMin
        {
            set { _closemin = value; }
            get { return _closemin; }
        }

        public string Yinvo
        {
            set { _yinvo = value; }
            get { return _yinvo; }
        }

        public string qidian
        {
            set { _qidian = value; }
            get { return _qidian; }
        }

        public string baidu
        {
            set { _baidu = value; }
            get { return _baidu; }
        }

        public string Ynupdate
        {
            set { _ynupdate = value; }
            get { return _ynupdate; }
        }

        /// <summary>
        /// Colour, name and size values are held as text; turning them into numbers or colours is
        /// left to the code that reads them.
        /// </summary>
        public string ReadBackColor
        {
            set { _readbackcolor = value; }
            get { return _readbackcolor; }
        }

        public string ReadColor
        {
            set { _readcolor = value; }
            get { return _readcolor; }
        }

        public string ReadName
        {
            set { _readname = value; }
            get { return _readname; }
        }

        public string ReadSize
        {
            set { _readsize = value; }
            get { return _readsize; }
        }
        #endregion Model

    }
}
