using System;
using System.Configuration;
using System.Data;
using Npgsql;

/// <summary>The data classes' one way to the database.</summary>
public class DataAccess
{
    /// <summary>
    /// Runs the SQL with its values bound as @p0, @p1, ... and returns a table for each result.
    /// </summary>
    public static DataSet GetDataSet(string sql, params object[] values)
    {
        DataSet ds = new DataSet();
        using (NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["TAConnection"].ConnectionString))
        using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
        {
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, values[i]);
            }
            new NpgsqlDataAdapter(cmd).Fill(ds);
        }
        return ds;
    }
}
