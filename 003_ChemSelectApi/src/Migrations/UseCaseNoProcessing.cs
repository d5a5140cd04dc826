/*
 * Changes the MySQL schema in both directions as an Entity Framework Core migration: Up adds a
 * boolean column to UseCases and marks Substance.RowVersion as database-computed, and Down undoes
 * both. The RowVersion change alters only the value-generation annotation, not the column's stored
 * type.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class UseCaseNoProcessing : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false is needed because the column is non-nullable, so every existing
            // row gets false when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Relevance_NoProcessing",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Type, nullability and the row-version flag equal their old values, so only the
            // ComputedColumn annotation changes.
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
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values; running Up again resets every row to
            // false.
            migrationBuilder.DropColumn(
                name: "Expo_Relevance_NoProcessing",
                table: "UseCases");

            // OldAnnotation marks the annotation as present before this step, so Down removes it.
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
