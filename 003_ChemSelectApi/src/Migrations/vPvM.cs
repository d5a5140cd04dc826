/*
 * Adds a required boolean VPVM column to the Substance table and drops it again on rollback; the
 * designer half of this class holds the model snapshot that already includes it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class vPvM : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false here, since the column is not nullable.
            migrationBuilder.AddColumn<bool>(
                name: "VPVM",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any stored VPVM values.
            migrationBuilder.DropColumn(
                name: "VPVM",
                table: "Substance");
        }
    }
}
