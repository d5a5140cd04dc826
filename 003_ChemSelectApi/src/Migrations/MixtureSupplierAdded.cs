/*
 * Up adds two nullable columns to the Mixture table, an article number as text and a supplier id
 * stored as a GUID string, and re-annotates Substance.RowVersion with the MySQL computed-column
 * value generation strategy. Down drops both columns and removes that annotation, undoing Up's
 * steps in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class MixtureSupplierAdded : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Old and new column settings are identical, so only the annotation changes; the
            // column keeps its timestamp(6) type and nullability.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                rowVersion: true,
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldRowVersion: true,
                oldNullable: true)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);

            // Nullable, so existing Mixture rows need no default value.
            migrationBuilder.AddColumn<string>(
                name: "ArticleNumber",
                table: "Mixture",
                type: "longtext",
                nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");

            // Stored as 36-character text with an ASCII collation; nullable, so existing mixtures
            // start without a supplier.
            migrationBuilder.AddColumn<Guid>(
                name: "SupplierId",
                table: "Mixture",
                type: "char(36)",
                nullable: true,
                collation: "ascii_general_ci");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ArticleNumber",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "SupplierId",
                table: "Mixture");

            // Runs last, reversing Up's first step by removing the computed-column annotation.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                rowVersion: true,
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldRowVersion: true,
                oldNullable: true)
                .OldAnnotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);
        }
    }
}
