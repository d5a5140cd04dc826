/*
 * Changes the MySQL schema so a mixture's substance concentrations may be left empty. Up makes the
 * three MixtureSubstance concentration columns nullable, adds an optional Env_Mobility_LogKoc
 * column to Substance, and marks Substance.RowVersion as a computed column. Down reverses each of
 * these steps. The partial class pairs with the designer half, which records the target model.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class NullableConcentration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and row-version flag stay the same; only the MySQL
            // value-generation annotation is added, so the server computes the timestamp on insert
            // and update.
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

            // Nullable, so existing Substance rows need no value; decimal(5,2) holds at most
            // 999.99.
            migrationBuilder.AddColumn<decimal>(
                name: "Env_Mobility_LogKoc",
                table: "Substance",
                type: "decimal(5,2)",
                nullable: true);

            // decimal(9,6) keeps six decimals and three integer digits, so 100.000000 fits but
            // 1000 does not; only nullability changes here.
            migrationBuilder.AlterColumn<decimal>(
                name: "ConcentrationMin",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)");

            migrationBuilder.AlterColumn<decimal>(
                name: "ConcentrationMax",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Concentration",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it, so a later Up starts it empty
            // again.
            migrationBuilder.DropColumn(
                name: "Env_Mobility_LogKoc",
                table: "Substance");

            // OldAnnotation removes the computed-column strategy that Up added, leaving the column
            // otherwise unchanged.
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

            // Returning to NOT NULL with a default of 0 means a concentration that was left
            // unknown can no longer be told apart from a real zero.
            migrationBuilder.AlterColumn<decimal>(
                name: "ConcentrationMin",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: false,
                defaultValue: 0m,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)",
                oldNullable: true);

            migrationBuilder.AlterColumn<decimal>(
                name: "ConcentrationMax",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: false,
                defaultValue: 0m,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)",
                oldNullable: true);

            migrationBuilder.AlterColumn<decimal>(
                name: "Concentration",
                table: "MixtureSubstance",
                type: "decimal(9,6)",
                nullable: false,
                defaultValue: 0m,
                oldClrType: typeof(decimal),
                oldType: "decimal(9,6)",
                oldNullable: true);
        }
    }
}
