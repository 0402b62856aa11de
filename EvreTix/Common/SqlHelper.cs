/*
 * Each call opens its own MySQL connection from the EvreTix connection string and disposes it
 * before returning, so successive calls share no connection or transaction. Results come back as
 * an in-memory DataTable or as an affected-row count.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据库访问：参数依次命名为 @p0、@p1 ...
    /// </summary>
    public static class SqlHelper
    {
        static MySqlCommand CreateCommand(MySqlConnection conn, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                // Index i becomes @pi, so the argument order must match the numbering in the SQL.
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["EvreTix"].ConnectionString);
            conn.Open();
            return conn;
        }

        public static DataTable ExecuteTable(string sql, params object[] values)
        {
            using (MySqlConnection conn = Open())
            {
                DataTable dt = new DataTable();
                // Fill reads all rows before the using block disposes the connection, so the table
                // stays usable afterwards.
                new MySqlDataAdapter(CreateCommand(conn, sql, values)).Fill(dt);
                return dt;
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (MySqlConnection conn = Open())
            {
                // Returns the number of rows affected as reported by the server.
                return CreateCommand(conn, sql, values).ExecuteNonQuery();
            }
        }
    }
}
