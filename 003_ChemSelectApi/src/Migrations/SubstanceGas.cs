/*
 * Adds two columns to the MySQL Substance table: a nullable integer Expo_GasRelease and a required
 * boolean IsGas. Up also marks RowVersion as a computed column, and Down drops both columns before
 * removing that marking.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class SubstanceGas : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type and nullability stay the same, so the only change here is attaching the
            // computed-column value-generation annotation to RowVersion.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldNullable: true)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);

            // Because the column is nullable, existing rows receive NULL and no default is needed.
            migrationBuilder.AddColumn<int>(
                name: "Expo_GasRelease",
                table: "Substance",
                type: "int",
                nullable: true);

            // Since the column is non-nullable, the false default fills it (stored as 0 in
            // tinyint(1)) for every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "IsGas",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Expo_GasRelease",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "IsGas",
                table: "Substance");

            // Supplying the annotation as OldAnnotation removes it, which undoes the RowVersion
            // change made in Up.
            migrationBuilder.AlterColumn<DateTime>(
                name: "RowVersion",
                table: "Substance",
                type: "timestamp(6)",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "timestamp(6)",
                oldNullable: true)
                .OldAnnotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn);
        }
    }
}
