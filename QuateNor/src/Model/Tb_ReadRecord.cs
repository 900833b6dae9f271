/*
 * Holds one reading record as plain settable properties. FrmMain fills SName, Url, Title, TitleUrl
 * and Date when a reminder's chapter is opened; StoryID, Sort, ListID and Source are never set in
 * FrmMain and stay null there.
 */
using System;

namespace QuateNor.Model
{
    /// <summary>
    /// 实体类Tb_ReadRecord 。(阅读记录)
    /// </summary>
    [Serializable()]
    public class Tb_ReadRecord
    {
        public Tb_ReadRecord()
        { }

        #region Model
        private int _id;

        private string _sname;

        /// <summary>
        /// Url holds the reminder's list page (its Yinvo), while TitleUrl holds the chapter that
        /// was opened.
        /// </summary>
        private string _url;

        private string _title;

        private string _titleurl;

        /// <summary>
        /// Date is text to the minute, so two openings in the same minute give equal values.
        /// </summary>
        private string _date;

        private string _storyid;

        private string _sort;

        private string _listid;

        private string _source;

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

        public string Url
        {
            set { _url = value; }
            get { return _url; }
        }

        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }

        public string TitleUrl
        {
            set { _titleurl = value; }
            get { return _titleurl; }
        }

        public string Date
        {
            set { _date = value; }
            get { return _date; }
        }

        public string StoryID
        {
            set { _storyid = value; }
            get { return _storyid; }
        }

        public string Sort
        {
            set { _sort = value; }
            get { return _sort; }
        }

        public string ListID
        {
            set { _listid = value; }
            get { return _listid; }
        }

        public string Source
        {
            set { _source = value; }
            get { return _source; }
        }
        #endregion Model

    }
}
