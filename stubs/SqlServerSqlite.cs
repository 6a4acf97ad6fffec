// Stand-in for SQL Server (not reachable here), named by App.config's <entityFramework>: EF's own
// SQL Server provider writes the T-SQL and Microsoft.Data.Sqlite runs it on a SQLite file.
using Microsoft.Data.Sqlite;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Text.RegularExpressions;

namespace Stubs
{
    public class ConfiguracionSqlServer : DbConfiguration
    {
        public ConfiguracionSqlServer()
        {
            SetProviderFactory("System.Data.SqlClient", SqliteFactory.Instance);
            SetProviderServices("System.Data.SqlClient", new ServiciosSqlite());
        }
    }

    public class ServiciosSqlite : DbProviderServices
    {
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // This stub always answers "2008", whereas EF's SQL Server provider asks the connected
            // server for its version to choose the token.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new DefinicionSqlite(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand());
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // This stub only checks that the data source file exists, whereas the SQL Server
            // provider looks the database up on the server.
            return File.Exists(connection.DataSource);
        }
    }

    public class DefinicionSqlite : DbCommandDefinition
    {
        private readonly DbCommand comandoSql;
        private readonly string textoSqlite;

        public DefinicionSqlite(DbCommand comandoSql)
        {
            this.comandoSql = comandoSql;
            var texto = comandoSql.CommandText.Replace("[dbo].", "");
            var top = Regex.Match(texto, @"TOP \((\d+)\) ");
            textoSqlite = top.Success ? texto.Remove(top.Index, top.Length) + " LIMIT " + top.Groups[1].Value : texto;
        }

        public override DbCommand CreateCommand()
        {
            var comando = new SqliteCommand(textoSqlite);
            foreach (DbParameter parametro in comandoSql.Parameters)
            {
                comando.Parameters.Add(new SqliteParameter(parametro.ParameterName, parametro.Value));
            }
            return comando;
        }
    }
}
