/*
 * Wraps a data-access Tb_Remind object and forwards almost every call to it unchanged: lookups,
 * inserts, updates, deletes, counts and paged queries. The one piece of real logic is
 * DataTableToList, which turns rows of a DataTable into Model.Tb_Remind objects. GetModelList
 * chains the two, fetching a DataSet from the data layer and mapping its first table. No order of
 * calls is needed, and the only state is the data-layer object held in a field.
 */
using System.Data;
using System.Collections.Generic;
using QuateNor.DAL;
using QuateNor.Model;
namespace QuateNor.BLL
{
    /// <summary>
    /// Tb_Remind
    /// </summary>
    public class Tb_Remind
    {
        /// <summary>
        /// Created once per BLL instance and never replaced; every method except DataTableToList
        /// reaches the database through this object.
        /// </summary>
        private readonly QuateNor.DAL.Tb_Remind dal = new QuateNor.DAL.Tb_Remind();

        public Tb_Remind()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }



        /// <summary>
        /// Overload keyed on the SName string instead of the numeric ID; how the match is made is
        /// decided by the data layer.
        /// </summary>
        public bool Exists(string SName)
        {
            return dal.Exists(SName);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(QuateNor.Model.Tb_Remind model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(QuateNor.Model.Tb_Remind model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {

            return dal.Delete(ID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            // IDlist is handed over untouched, so its expected format is whatever the data layer's
            // DeleteList accepts.
            return dal.DeleteList(IDlist );
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public QuateNor.Model.Tb_Remind GetModel(int ID)
        {
            
            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<QuateNor.Model.Tb_Remind> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is mapped; any further tables are ignored, and a
            // DataSet with no tables makes this index throw.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 从DataTable中获得数据列表
        /// </summary>
        public List<QuateNor.Model.Tb_Remind> DataTableToList(DataTable dt)
        {
            // Stays empty when the table has no rows, so callers get an empty list, not null.
            List<QuateNor.Model.Tb_Remind> modelList = new List<QuateNor.Model.Tb_Remind>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                QuateNor.Model.Tb_Remind model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new QuateNor.Model.Tb_Remind();
                    // Each column is copied only when its value is not null and its text is
                    // non-empty; DBNull.Value.ToString() yields "", so database nulls leave the
                    // model's default value in place. Every column named below must exist in the
                    // table, or the row indexer throws.
                    if (dt.Rows[n]["ID"] != null && dt.Rows[n]["ID"].ToString() != "")
                    {
                        // Parsed from the text form, so a value such as 12 becomes "12" and then
                        // 12; text that is not an integer makes int.Parse throw FormatException.
                        model.ID = int.Parse(dt.Rows[n]["ID"].ToString());
                    }
                    if (dt.Rows[n]["SName"] != null && dt.Rows[n]["SName"].ToString() != "")
                    {
                        model.SName = dt.Rows[n]["SName"].ToString();
                    }
                    if (dt.Rows[n]["Yinvo"] != null && dt.Rows[n]["Yinvo"].ToString() != "")
                    {
                        model.Yinvo = dt.Rows[n]["Yinvo"].ToString();
                    }
                    if (dt.Rows[n]["YinvoTitle"] != null && dt.Rows[n]["YinvoTitle"].ToString() != "")
                    {
                        model.YinvoTitle = dt.Rows[n]["YinvoTitle"].ToString();
                    }
                    if (dt.Rows[n]["YinvoTitleUrl"] != null && dt.Rows[n]["YinvoTitleUrl"].ToString() != "")
                    {
                        model.YinvoTitleUrl = dt.Rows[n]["YinvoTitleUrl"].ToString();
                    }
                    if (dt.Rows[n]["Qidian"] != null && dt.Rows[n]["Qidian"].ToString() != "")
                    {
                        model.Qidian = dt.Rows[n]["Qidian"].ToString();
                    }
                    if (dt.Rows[n]["QidianTitle"] != null && dt.Rows[n]["QidianTitle"].ToString() != "")
                    {
                        model.QidianTitle = dt.Rows[n]["QidianTitle"].ToString();
                    }
                    if (dt.Rows[n]["QidianTitleUrl"] != null && dt.Rows[n]["QidianTitleUrl"].ToString() != "")
                    {
                        model.QidianTitleUrl = dt.Rows[n]["QidianTitleUrl"].ToString();
                    }
                    if (dt.Rows[n]["baidu"] != null && dt.Rows[n]["baidu"].ToString() != "")
                    {
                        model.baidu = dt.Rows[n]["baidu"].ToString();
                    }
                    if (dt.Rows[n]["baiduTitle"] != null && dt.Rows[n]["baiduTitle"].ToString() != "")
                    {
                        model.baiduTitle = dt.Rows[n]["baiduTitle"].ToString();
                    }
                    if (dt.Rows[n]["baiduTitleUrl"] != null && dt.Rows[n]["baiduTitleUrl"].ToString() != "")
                    {
                        model.baiduTitleUrl = dt.Rows[n]["baiduTitleUrl"].ToString();
                    }
                    if (dt.Rows[n]["StoryID"] != null && dt.Rows[n]["StoryID"].ToString() != "")
                    {
                        // StoryID is carried as a string, not parsed as a number like ID.
                        model.StoryID = dt.Rows[n]["StoryID"].ToString();
                    }

                    // These second-set columns are read the same way and are also required to be
                    // present in the table.
                    if (dt.Rows[n]["baiduTitle2"] != null && dt.Rows[n]["baiduTitle2"].ToString() != "")
                    {
                        model.baiduTitle2 = dt.Rows[n]["baiduTitle2"].ToString();
                    }
                    if (dt.Rows[n]["baiduTitleUrl2"] != null && dt.Rows[n]["baiduTitleUrl2"].ToString() != "")
                    {
                        model.baiduTitleUrl2 = dt.Rows[n]["baiduTitleUrl2"].ToString();
                    }

                    // One model is added per row, keeping the table's row order.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Delegates to GetList with an empty filter string; the result depends on how the data
            // layer treats that filter.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // The filter text goes to the data layer as given.
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex are passed through with no range checks here.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetPageList(int PageSize, int CurrentPageIndex, string fieldOrder, out int totalCount, Dictionary<string, object> dictionary)
        {
            // Convenience overload that supplies 0 as timeOut and otherwise forwards every
            // argument to the fuller overload.
            return GetPageList(PageSize, CurrentPageIndex, fieldOrder, out totalCount, 0, dictionary);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetPageList(int PageSize, int CurrentPageIndex, string fieldOrder, out int totalCount, int timeOut, Dictionary<string, object> dictionary)
        {
            // totalCount is filled by the data layer through the out parameter, alongside the
            // returned page of rows.
            return dal.GetPageList(PageSize, CurrentPageIndex, fieldOrder, out totalCount, timeOut, dictionary);
        }

        #endregion  BasicMethod
    }
}
