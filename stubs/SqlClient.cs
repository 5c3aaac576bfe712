// Stand-in for SQL Server, which cannot be had here: the controllers' System.Data.SqlClient calls handed to
// PostgreSQL through Npgsql. Only the members the controllers call. It opens the database named by the setting
// CALNENIX_DB (an Npgsql connection string, by default on 127.0.0.1), whatever server the connection string
// "calnenix" in Web.config names, and rewrites the two T-SQL forms the code uses:
//   select top N ...       ->  select ... limit N
//   exec name @a,@b        ->  select * from name(@a,@b)
// Columns are looked up by name as Npgsql does it: exact name first, then ignoring case. A transaction is
// PostgreSQL's own: what is not committed is rolled back when the connection is disposed.
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Conexion;

        public SqlConnection(string connectionString)
        {
            Conexion = new NpgsqlConnection(Environment.GetEnvironmentVariable("CALNENIX_DB")
                ?? "Host=127.0.0.1;Database=calnenix;Username=calnenix;Password=calnenix");
        }

        public void Open() { Conexion.Open(); }
        public SqlTransaction BeginTransaction() { return new SqlTransaction(Conexion.BeginTransaction()); }
        public void Close() { Conexion.Close(); }
        public void Dispose() { Conexion.Dispose(); }
    }

    public class SqlCommand : IDisposable
    {
        readonly NpgsqlCommand comando;

        public SqlCommand()
        {
            comando = new NpgsqlCommand();
        }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            comando = new NpgsqlCommand(Traducir(cmdText), connection.Conexion);
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
        {
            comando = new NpgsqlCommand(Traducir(cmdText), connection.Conexion, transaction.Transaccion);
        }

        public NpgsqlParameterCollection Parameters { get { return comando.Parameters; } }

        public SqlDataReader ExecuteReader() { return new SqlDataReader(comando.ExecuteReader()); }
        public int ExecuteNonQuery() { return comando.ExecuteNonQuery(); }
        public void Dispose() { comando.Dispose(); }

        static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Exec = new Regex(@"^\s*exec\s+(\w+)\s*(.*?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static string Traducir(string sql)
        {
            sql = Top.Replace(sql, "select $2 limit $1");
            return Exec.Replace(sql, "select * from $1($2)");
        }
    }

    public class SqlTransaction
    {
        internal readonly NpgsqlTransaction Transaccion;

        internal SqlTransaction(NpgsqlTransaction transaccion)
        {
            Transaccion = transaccion;
        }

        public void Commit() { Transaccion.Commit(); }
    }

    public class SqlDataReader : IDisposable
    {
        readonly NpgsqlDataReader lector;

        internal SqlDataReader(NpgsqlDataReader lector)
        {
            this.lector = lector;
        }

        public bool HasRows { get { return lector.HasRows; } }
        public object this[string name] { get { return lector[name]; } }
        public bool Read() { return lector.Read(); }
        public void Close() { lector.Close(); }
        public void Dispose() { lector.Dispose(); }
    }
}
