/*
 * Adds a nullable Remarks text column to the Substance and Mixture tables, and Down removes both
 * again. The two methods mirror each other, so rolling back this step discards any remarks stored
 * since.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class RemarksForSubstanceAndMixture : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable lets existing rows take NULL without a default value; the utf8mb4
            // annotation applies only under the MySQL provider.
            migrationBuilder.AddColumn<string>(
                name: "Remarks",
                table: "Substance",
                type: "varchar(1200)",
                nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.AddColumn<string>(
                name: "Remarks",
                table: "Mixture",
                type: "varchar(1200)",
                nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Column data is not kept anywhere before dropping.
            migrationBuilder.DropColumn(
                name: "Remarks",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Remarks",
                table: "Mixture");
        }
    }
}
