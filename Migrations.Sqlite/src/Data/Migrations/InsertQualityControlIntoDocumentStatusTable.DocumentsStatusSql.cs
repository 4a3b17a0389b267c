using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.Sqlite.Extensions;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class InsertQualityControlIntoDocumentStatusTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Valida se tabela existe
            if (!migrationBuilder.TableExists("DocumentsStatus"))
            {
                // Cria tabela somente se ela não existir
                migrationBuilder.Sql(
                    @"CREATE TABLE DocumentsStatus (Id INTEGER NOT NULL, Name TEXT NOT NULL);"
                );
            }

            // Remove os registros que vão ser inseridos (caso a tabela já existia)
            migrationBuilder.Sql("DELETE FROM DocumentsStatus WHERE Id IN (1, 2, 3);");

            // Insere os registros existentes de volta
            migrationBuilder.Sql(
                @"INSERT INTO DocumentsStatus (Id, Name)
                        VALUES (1, 'Addressed'), (2, 'Addressed from Memory'), (3, 'QC')"
            );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Remove o registro QC ao reverter this migration
            migrationBuilder.Sql("DELETE FROM DocumentsStatus WHERE Id = 3;");
        }
    }
}
