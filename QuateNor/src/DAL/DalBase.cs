/*
 * Generic SQLite data access for entity type T. The table is named after T's class and the columns
 * after its properties, read by reflection. Each public method builds SQL text and hands its
 * values to Run. Run opens a fresh connection per call, creates the schema when the database file
 * is missing, binds the values as @p0, @p1… and passes the command to ExecuteScalar,
 * ExecuteNonQuery or Fill. Add and Update share the columns array, so parameter indices line up
 * with column names. Subclasses add lookups through the protected Exists(column, value).
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace QuateNor.DAL
{
    /// <summary>
    /// 数据访问基类：表名与实体类同名，字段名与实体属性同名；所有值都以参数传入
    /// </summary>
    public class DalBase<T> where T : new()
    {
        /// <summary>
        /// The class name without its namespace, for example Tb_Collection.
        /// </summary>
        private readonly string table = typeof(T).Name;
        /// <summary>
        /// 除 ID 以外的字段，顺序即 Add 与 Update 的参数顺序
        /// </summary>
        private readonly PropertyInfo[] columns = typeof(T).GetProperties().Where(p => p.Name != "ID").ToArray();

        #region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // ifnull turns the NULL that max gives on an empty table into 0.
            return Convert.ToInt32(Run("select ifnull(max(ID),0) from " + table, 0, cmd => cmd.ExecuteScalar()));
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return Exists("ID", ID);
        }
        /// <summary>
        /// 某字段等于该值的记录是否存在
        /// </summary>
        protected bool Exists(string column, object value)
        {
            // The column name goes into the SQL text and only the value is bound, as @p0.
            return Convert.ToInt32(Run("select count(1) from " + table + " where " + column + "=@p0", 0, cmd => cmd.ExecuteScalar(), value)) > 0;
        }
        /// <summary>
        /// 增加一条数据，返回新的ID
        /// </summary>
        public int Add(T model)
        {
            // For properties A and B this gives "insert into T(A,B) values (@p0,@p1);select
            // last_insert_rowid();", and the second statement returns the new row's ID as the
            // scalar.
            string sql = "insert into " + table + "(" + string.Join(",", columns.Select(c => c.Name)) + ") values ("
                + string.Join(",", columns.Select((c, i) => "@p" + i)) + ");select last_insert_rowid();";
            return Convert.ToInt32(Run(sql, 0, cmd => cmd.ExecuteScalar(), columns.Select(c => c.GetValue(model)).ToArray()));
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(T model)
        {
            // ID is bound after all the columns, so with three columns A, B and C the text reads
            // "set A=@p0,B=@p1,C=@p2 where ID=@p3".
            string sql = "update " + table + " set " + string.Join(",", columns.Select((c, i) => c.Name + "=@p" + i)) + " where ID=@p" + columns.Length;
            return Run(sql, 0, cmd => cmd.ExecuteNonQuery(), columns.Select(c => c.GetValue(model)).Concat(new[] { typeof(T).GetProperty("ID").GetValue(model) }).ToArray()) > 0;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DeleteList(ID.ToString());
        }
        /// <summary>
        /// 批量删除数据，IDlist 为逗号分隔的ID
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            // Each comma-separated item must parse as an int, or int.Parse throws; for example
            // "1,,2" fails. The input "3,5" becomes "where ID in (@p0,@p1)".
            object[] ids = IDlist.Split(',').Select(id => (object)int.Parse(id)).ToArray();
            string sql = "delete from " + table + " where ID in (" + string.Join(",", ids.Select((id, i) => "@p" + i)) + ")";
            return Run(sql, 0, cmd => cmd.ExecuteNonQuery(), ids) > 0;
        }
        /// <summary>
        /// 得到一个对象实体，没有该ID时为 null
        /// </summary>
        public T GetModel(int ID)
        {
            DataTable dt = Run("select * from " + table + " where ID=@p0", 0, Fill, ID).Tables[0];
            // With no matching row this returns default(T), which is null for a class entity.
            if (dt.Rows.Count == 0)
                return default(T);
            T model = new T();
            foreach (DataColumn column in dt.Columns)
            {
                object value = dt.Rows[0][column];
                if (value != DBNull.Value)
                {
                    // Each non-null column of the row needs a property of the same name on T.
                    // Convert.ChangeType turns the stored value into the property's type, for
                    // example a 64-bit integer into an int property.
                    PropertyInfo property = typeof(T).GetProperty(column.ColumnName);
                    property.SetValue(model, Convert.ChangeType(value, property.PropertyType));
                }
            }
            return model;
        }
        /// <summary>
        /// 获得数据列表，strWhere 为空时取全部
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended as written; a null or blank value selects every row.
            return Run("select * from " + table + Where(strWhere), 0, Fill);
        }
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return Convert.ToInt32(Run("select count(1) from " + table + Where(strWhere), 0, cmd => cmd.ExecuteScalar()));
        }
        /// <summary>
        /// 分页获取数据列表，startIndex 到 endIndex 为从 1 起的行号（含两端）
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            string sql = "select * from " + table + Where(strWhere) + " order by " + (string.IsNullOrWhiteSpace(orderby) ? "ID desc" : orderby) + " limit @p0 offset @p1";
            // Rows 11 to 20 give limit 10 offset 10, since offset is startIndex minus one.
            return Run(sql, 0, Fill, endIndex - startIndex + 1, startIndex - 1);
        }
        /// <summary>
        /// 获取指定页数据，dictionary 的每个键是须等于其值的字段
        /// </summary>
        public DataSet GetPageList(int PageSize, int CurrentPageIndex, string fieldOrder, out int totalCount, int timeOut, Dictionary<string, object> dictionary)
        {
            // A dictionary {A:1, B:2} gives " where A=@p0 and B=@p1"; Keys and Values enumerate in
            // the same order, so the values line up with their names.
            string where = dictionary.Count == 0 ? "" : " where " + string.Join(" and ", dictionary.Keys.Select((k, i) => k + "=@p" + i));
            object[] values = dictionary.Values.ToArray();
            totalCount = Convert.ToInt32(Run("select count(1) from " + table + where, timeOut, cmd => cmd.ExecuteScalar(), values));
            // The limit and offset parameters are numbered after the filter values. With PageSize
            // 20 and CurrentPageIndex 3 they are limit 20 offset 40.
            string sql = "select * from " + table + where + " order by " + fieldOrder + " limit @p" + values.Length + " offset @p" + (values.Length + 1);
            return Run(sql, timeOut, Fill, values.Concat(new object[] { PageSize, (CurrentPageIndex - 1) * PageSize }).ToArray());
        }
        #endregion  BasicMethod

        private static string Where(string strWhere)
        {
            return string.IsNullOrWhiteSpace(strWhere) ? "" : " where " + strWhere;
        }

        private static DataSet Fill(SqliteCommand cmd)
        {
            DataSet ds = new DataSet();
            // The adapter adds one table per result set, and callers read Tables[0].
            new SqliteDataAdapter(cmd).Fill(ds);
            return ds;
        }

        /// <summary>
        /// 以 @p0、@p1… 传入参数执行一条语句；数据库文件不存在时先按 schema.sql 建表
        /// </summary>
        private static TResult Run<TResult>(string sql, int timeOut, Func<SqliteCommand, TResult> action, params object[] values)
        {
            string connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            // The file's existence is checked before Open, because opening would create an empty
            // file and hide the need for a schema.
            bool create = !File.Exists(new SqliteConnectionStringBuilder(connectionString).DataSource);
            using (SqliteConnection conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                if (create)
                {
                    // schema.sql is read from the application's base directory and run as one
                    // command before the requested statement.
                    using (SqliteCommand schema = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), conn))
                        schema.ExecuteNonQuery();
                }
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    // GetPageList passes its caller's timeout; the other methods pass 0.
                    cmd.CommandTimeout = timeOut;
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    // The delegate runs while the connection is still open, so Fill has loaded its
                    // DataSet before the connection is disposed.
                    return action(cmd);
                }
            }
        }
    }
}
