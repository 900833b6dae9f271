/*
 * Holds one collected story as plain settable properties; FrmMain fills every one but ID, setting
 * StoryID to the same URL as Url and Date to text in year-month-day hour:minute form.
 */
using System;

namespace QuateNor.Model
{
    /// <summary>
    /// 实体类Tb_Collection 。(收藏)
    /// </summary>
    [Serializable()]
    public class Tb_Collection
    {
        public Tb_Collection()
        { }

        #region Model
        private int _id;

        private string _sname;

        private string _url;

        private string _date;

        private string _storyid;

        /// <summary>
        /// ID is the key that SelectedID reads from the grid and passes to Delete.
        /// </summary>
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
        #endregion Model

    }
}
