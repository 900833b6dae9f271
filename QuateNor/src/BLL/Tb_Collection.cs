/*
 * Passes record operations for the collection table through to one data-access object and turns
 * its query results into typed model lists. Most methods forward their arguments unchanged to the
 * DAL and return its result, so conditions, ordering and page bounds are interpreted there.
 * GetAllList and the five-argument GetPageList go through other methods of this class instead.
 * GetModelList runs the DAL's GetList and feeds the first table of the returned DataSet into
 * DataTableToList. That method copies ID, SName, Url, Date and StoryID from each row into a new
 * model.
 */
using System.Data;
using System.Collections.Generic;
using QuateNor.Model;
namespace QuateNor.BLL
{
	/// <summary>
	/// 业务逻辑类Tb_Collection 的摘要说明。
	/// </summary>
	public class Tb_Collection
	{
		/// <summary>
		/// Created with each business object, so every instance talks to its own DAL object; no
		/// state is shared between instances here.
		/// </summary>
		private readonly QuateNor.DAL.Tb_Collection dal=new QuateNor.DAL.Tb_Collection();
		public Tb_Collection()
		{}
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
        /// 增加一条数据
        /// </summary>
        public int Add(QuateNor.Model.Tb_Collection model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(QuateNor.Model.Tb_Collection model)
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
            // IDlist is handed over as a single string; how it is split or quoted is left to the
            // DAL.
            return dal.DeleteList(IDlist);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public QuateNor.Model.Tb_Collection GetModel(int ID)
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
        public List<QuateNor.Model.Tb_Collection> GetModelList(string strWhere)
        {
            // Only Tables[0] is read; a DataSet with no tables makes the indexer throw rather than
            // yield an empty list.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将 DataTable 转换为 List<Tb_Collection>
        /// </summary>
        public List<QuateNor.Model.Tb_Collection> DataTableToList(DataTable dt)
        {
            List<QuateNor.Model.Tb_Collection> modelList = new List<QuateNor.Model.Tb_Collection>();
            // An empty table skips the loop and returns an empty list, never null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                QuateNor.Model.Tb_Collection model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new QuateNor.Model.Tb_Collection();
                    // A column holding DBNull gives an empty string from ToString, so nulls are
                    // skipped and the model keeps its default value; every named column must exist
                    // in dt, or the indexer throws.
                    if (dt.Rows[n]["ID"] != null && dt.Rows[n]["ID"].ToString() != "")
                    {
                        // int.Parse throws on text that is not a whole number, such as "12.0", so
                        // the whole conversion fails rather than skipping that row.
                        model.ID = int.Parse(dt.Rows[n]["ID"].ToString());
                    }
                    if (dt.Rows[n]["SName"] != null && dt.Rows[n]["SName"].ToString() != "")
                    {
                        model.SName = dt.Rows[n]["SName"].ToString();
                    }
                    if (dt.Rows[n]["Url"] != null && dt.Rows[n]["Url"].ToString() != "")
                    {
                        model.Url = dt.Rows[n]["Url"].ToString();
                    }
                    if (dt.Rows[n]["Date"] != null && dt.Rows[n]["Date"].ToString() != "")
                    {
                        // Date is kept as its string form, so its layout follows the current
                        // culture's conversion of whatever type the column holds.
                        model.Date = dt.Rows[n]["Date"].ToString();
                    }
                    if (dt.Rows[n]["StoryID"] != null && dt.Rows[n]["StoryID"].ToString() != "")
                    {
                        model.StoryID = dt.Rows[n]["StoryID"].ToString();
                    }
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
            // Goes through this class's GetList with an empty condition; which rows that selects
            // is decided by the DAL.
            return GetList("");
        }

        /// <summary>
        /// 根据条件获取记录数
        /// </summary>
        /// <param name="strWhere">条件</param>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        /// <summary>
        /// 获取指定页数据
        /// </summary>
        /// <param name="PageSize">每页大小</param>
        /// <param name="CurrentPageIndex">指定页码</param>
        /// <param name="fieldOrder">排序</param>
        /// <param name="totalCount">总数</param>
        /// <param name="dictionary">条件</param>
        public DataSet GetPageList(int PageSize, int CurrentPageIndex, string fieldOrder, out int totalCount, Dictionary<string, object> dictionary)
        {
            // Forwards to the six-argument overload with timeOut 0, so both paths reach the DAL
            // through one call.
            return this.GetPageList(PageSize, CurrentPageIndex, fieldOrder, out totalCount, 0, dictionary);
        }

        /// <summary>
        /// 获取指定页数据
        /// </summary>
        /// <param name="PageSize">每页大小</param>
        /// <param name="CurrentPageIndex">指定页码</param>
        /// <param name="fieldOrder">排序</param>
        /// <param name="totalCount">总数</param>
        /// <param name="timeOut">超时时间</param>
        /// <param name="dictionary">条件</param>
        public DataSet GetPageList(int PageSize, int CurrentPageIndex, string fieldOrder, out int totalCount, int timeOut, Dictionary<string, object> dictionary)
        {
            return dal.GetPageList(PageSize, CurrentPageIndex, fieldOrder, out totalCount, timeOut, dictionary);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string SID)
        {
            // Overload keyed by a string rather than the numeric ID; the DAL decides which column
            // SID is matched against.
            return dal.Exists(SID);
        }
		#endregion  BasicMethod
	}
}
