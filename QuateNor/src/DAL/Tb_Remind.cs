namespace QuateNor.DAL
{
    /// <summary>
    /// 数据访问类:Tb_Remind
    /// </summary>
    public class Tb_Remind : DalBase<QuateNor.Model.Tb_Remind>
    {
        /// <summary>
        /// 是否存在该小说名
        /// </summary>
        public bool Exists(string SName)
        {
            return Exists("SName", SName);
        }
    }
}
