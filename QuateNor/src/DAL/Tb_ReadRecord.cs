namespace QuateNor.DAL
{
    /// <summary>
    /// 数据访问类:Tb_ReadRecord
    /// </summary>
    public class Tb_ReadRecord : DalBase<QuateNor.Model.Tb_ReadRecord>
    {
    }
}
