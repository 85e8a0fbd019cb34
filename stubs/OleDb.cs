// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which Mono does not have:
// it hands the program's SQL on to SQLite through Mono.Data.Sqlite, opening the file that
// "Data Source=" names. Only the members the program calls. Compiled only off Windows.
namespace System.Data.OleDb
{
    using System.Collections.Generic;
    using System.Data.Common;
    using Mono.Data.Sqlite;

    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            var datos = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // Like Jet, a missing database is an error and is not created.
            sqlite = new SqliteConnection(new SqliteConnectionStringBuilder
                { DataSource = (string)datos["Data Source"], FailIfMissing = true }.ToString());
        }

        public void Open() { sqlite.Open(); }

        public void Close() { sqlite.Close(); }
    }

    public class OleDbParameterCollection
    {
        internal List<object> valores = new List<object>();

        // As in OLE DB, each ? takes the next value added, whatever its name.
        public void AddWithValue(string nombre, object valor) { valores.Add(valor); }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        internal SqliteCommand Sqlite()
        {
            var comando = new SqliteCommand(CommandText, Connection.sqlite);
            foreach (object valor in Parameters.valores)
                comando.Parameters.Add(new SqliteParameter { Value = valor });
            return comando;
        }

        public int ExecuteNonQuery()
        {
            using (var comando = Sqlite()) return comando.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (var comando = Sqlite()) return comando.ExecuteScalar();
        }

        // The rows are read at once, so that no open reader keeps the file locked against a later write.
        public OleDbDataReader ExecuteReader()
        {
            var filas = new List<object[]>();
            using (var comando = Sqlite())
            using (var lector = comando.ExecuteReader())
                while (lector.Read())
                {
                    var fila = new object[lector.FieldCount];
                    lector.GetValues(fila);
                    filas.Add(fila);
                }
            return new OleDbDataReader(filas);
        }
    }

    public class OleDbDataReader
    {
        private readonly List<object[]> filas;
        private int actual = -1;

        internal OleDbDataReader(List<object[]> filas) { this.filas = filas; }

        public bool Read() { return ++actual < filas.Count; }

        public object GetValue(int i) { return filas[actual][i]; }

        public object this[int i] { get { return GetValue(i); } }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand { CommandText = selectCommandText, Connection = selectConnection };
        }

        public int Fill(DataTable dataTable)
        {
            using (var comando = SelectCommand.Sqlite())
            using (var lector = comando.ExecuteReader())
                dataTable.Load(lector);
            return dataTable.Rows.Count;
        }
    }
}
