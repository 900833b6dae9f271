/*
 * Data access for Tb_Collection rows, with an added lookup by StoryID.
 */
namespace QuateNor.DAL
{
    /// <summary>
    /// 数据访问类:Tb_Collection
    /// </summary>
    public class Tb_Collection : DalBase<QuateNor.Model.Tb_Collection>
    {
        /// <summary>
        /// 是否存在该小说ID
        /// </summary>
        public bool Exists(string StoryID)
        {
            // True when any row's StoryID equals the argument.
            return Exists("StoryID", StoryID);
        }
    }
}
