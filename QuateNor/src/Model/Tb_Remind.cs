/*
 * Holds one reminder as plain settable properties: a name, a StoryID and several groups of a
 * source URL with a chapter title and chapter URL. FrmMain uses only the Yinvo group: Yinvo is set
 * when the reminder is added, and Check fills YinvoTitle and YinvoTitleUrl. The other groups, one
 * of them with a second title and URL pair, are never touched there.
 */
using System;

namespace QuateNor.Model
{
    /// <summary>
    /// 实体类Tb_Remind 。(提醒)
    /// </summary>
    [Serializable()]
    public class Tb_Remind
    {
        public Tb_Remind()
        { }

        #region Model
        private int _id;

        /// <summary>
        /// SName is what the add button checks for duplicates.
        /// </summary>
        private string _sname;

        /// <summary>
        /// Yinvo is the page whose links Check analyses; it is copied into a reading record's Url.
        /// </summary>
        private string _yinvo;

        private string _yinvotitle;

        /// <summary>
        /// Stays unset until a Check finds links, and while it is null or empty a double-click on
        /// the reminder does nothing.
        /// </summary>
        private string _yinvotitleurl;

        private string _qidian;

        private string _qidiantitle;

        private string _qidiantitleurl;

        private string _baidu;

        private string _baidutitle;

        private string _baidutitleurl;

        /// <summary>
        /// StoryID is not set when FrmMain adds a reminder.
        /// </summary>
        private string _storyid;

        private string _baidutitle2;

        private string _baidutitleurl2;

        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }

        public string SName
        {
            set { _sname = value; }
            get { return _sname; }
        }

        public string Yinvo
        {
            set { _yinvo = value; }
            get { return _yinvo; }
        }

        public string YinvoTitle
        {
            set { _yinvotitle = value; }
            get { return _yinvotitle; }
        }

        public string YinvoTitleUrl
        {
            set { _yinvotitleurl = value; }
            get { return _yinvotitleurl; }
        }

        public string Qidian
        {
            set { _qidian = value; }
            get { return _qidian; }
        }

        public string QidianTitle
        {
            set { _qidiantitle = value; }
            get { return _qidiantitle; }
        }

        public string QidianTitleUrl
        {
            set { _qidiantitleurl = value; }
            get { return _qidiantitleurl; }
        }

        public string baidu
        {
            set { _baidu = value; }
            get { return _baidu; }
        }

        public string baiduTitle
        {
            set { _baidutitle = value; }
            get { return _baidutitle; }
        }

        public string baiduTitleUrl
        {
            set { _baidutitleurl = value; }
            get { return _baidutitleurl; }
        }

        public string StoryID
        {
            set { _storyid = value; }
            get { return _storyid; }
        }

        public string baiduTitle2
        {
            set { _baidutitle2 = value; }
            get { return _baidutitle2; }
        }

        public string baiduTitleUrl2
        {
            set { _baidutitleurl2 = value; }
            get { return _baidutitleurl2; }
        }
        #endregion Model

    }
}
