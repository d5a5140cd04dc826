/*
 * Adds three non-null boolean columns, IsSolid on Substance and IsChanged and IsSelected on
 * Mixture, and marks Substance.RowVersion as a column the MySQL database computes. Down undoes
 * each step of Up, so the schema can move either way between this migration and the one before it.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class SubstanceSolid : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and the row-version flag stay the same; only the computed-column
            // value-generation annotation is added.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                rowVersion: true,
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldNullable: true,
                oldRowVersion: true)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);

            // The false default gives every existing Substance row a value, which a non-null
            // column requires.
            migrationBuilder.AddColumn<bool>(
                name: "IsSolid",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Existing Mixture rows likewise start with false for both new flags.
            migrationBuilder.AddColumn<bool>(
                name: "IsChanged",
                table: "Mixture",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsSelected",
                table: "Mixture",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards their stored values, so reapplying Up resets every row
            // to false.
            migrationBuilder.DropColumn(
                name: "IsSolid",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "IsChanged",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "IsSelected",
                table: "Mixture");

            // OldAnnotation records the annotation that Up added, and this call takes it away
            // again.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                rowVersion: true,
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldNullable: true,
                oldRowVersion: true)
                .OldAnnotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);
        }
    }
}
