using NHibernate.Dialect;
using NHibernate.Dialect.Schema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace BazaKontrahentowProject.Drivers
{
    /// <summary>
    /// Dialekt SQLite, który czyta schemat pliku (do aktualizacji struktury bazy) z sqlite_master i poleceń PRAGMA,
    /// bo Microsoft.Data.Sqlite nie udostępnia kolekcji schematu (GetSchema).
    /// </summary>
    public class MicrosoftDataSqliteDialect : SQLiteDialect
    {
        /// <summary>
        /// Schema reads run over the same connection NHibernate passes in.
        /// </summary>
        public override IDataBaseSchema GetDataBaseSchema(DbConnection connection)
        {
            return new MicrosoftDataSqliteSchema(connection, this);
        }
    }

    internal class MicrosoftDataSqliteSchema : SQLiteDataBaseMetaData
    {
        private readonly DbConnection connection;

        public MicrosoftDataSqliteSchema(DbConnection connection, Dialect dialect)
            : base(connection, dialect)
        {
            this.connection = connection;
        }

        private List<object[]> Rows(string sql, params string[] parameters)
        {
            var rows = new List<object[]>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < parameters.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = parameters[i];
                    command.Parameters.Add(parameter);
                }
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(values);
                    }
            }
            return rows;
        }

        private static DataTable Table(params string[] columns)
        {
            var table = new DataTable();
            foreach (var column in columns)
                table.Columns.Add(column, typeof(object));
            return table;
        }

        private IEnumerable<string> TableNames(string tableName)
        {
            // A null name means all tables. Any other name must match exactly, ignoring case; it
            // is not treated as a LIKE pattern. SQLite's internal sqlite_ tables are excluded.
            foreach (var row in Rows("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'"))
                if (tableName == null || string.Equals((string)row[0], tableName, StringComparison.OrdinalIgnoreCase))
                    yield return (string)row[0];
        }

        public override DataTable GetTables(string catalog, string schemaPattern, string tableNamePattern, string[] types)
        {
            var result = Table("TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE");
            foreach (var name in TableNames(tableNamePattern))
                result.Rows.Add(DBNull.Value, DBNull.Value, name, "table");
            return result;
        }

        public override DataTable GetColumns(string catalog, string schemaPattern, string tableNamePattern, string columnNamePattern)
        {
            var result = Table("TABLE_NAME", "COLUMN_NAME", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "IS_NULLABLE");
            foreach (var table in TableNames(tableNamePattern))
                foreach (var row in Rows("SELECT name, type, \"notnull\" FROM pragma_table_info(@p0)", table))
                    if (columnNamePattern == null || string.Equals((string)row[0], columnNamePattern, StringComparison.OrdinalIgnoreCase))
                        result.Rows.Add(table, row[0], row[1], DBNull.Value, DBNull.Value, Convert.ToInt64(row[2]) == 0 ? "YES" : "NO");
            return result;
        }

        public override DataTable GetIndexInfo(string catalog, string schemaPattern, string tableName)
        {
            var result = Table("TABLE_NAME", "INDEX_NAME");
            foreach (var table in TableNames(tableName))
                foreach (var row in Rows("SELECT name FROM pragma_index_list(@p0)", table))
                    result.Rows.Add(table, row[0]);
            return result;
        }

        public override DataTable GetIndexColumns(string catalog, string schemaPattern, string tableName, string indexName)
        {
            var result = Table("TABLE_NAME", "INDEX_NAME", "COLUMN_NAME");
            // Columns are found by index name alone; tableName is only copied into the rows.
            foreach (var row in Rows("SELECT name FROM pragma_index_info(@p0)", indexName))
                result.Rows.Add(tableName, indexName, row[0]);
            return result;
        }

        public override DataTable GetForeignKeys(string catalog, string schema, string table)
        {
            // SQLite keeps foreign key names only in the table's SQL and cannot add them to an existing table.
            return Table("TABLE_NAME", "CONSTRAINT_NAME");
        }
    }
}
