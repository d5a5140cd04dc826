/*
 * Applies a SQL script read from disk; Down is empty, so reverting leaves the script's changes in
 * place.
 */
using System.IO;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class HPhraseAddUpdate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            string currentDirectory = Directory.GetCurrentDirectory();
            // Resolved against the working directory, so running from elsewhere makes ReadAllText
            // throw.
            string file = Path.Combine(currentDirectory, "DataSource/BaseData/ScriptAddUpdateHPhrases.sql");
            // false keeps the script inside the migration's transaction.
            migrationBuilder.Sql(File.ReadAllText(file), false);
        }


        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
