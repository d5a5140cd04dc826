/*
 * Adds six nullable climate and ozone columns to the Substance table and switches its RowVersion
 * column to the MySQL computed-column strategy. Up changes RowVersion first, then adds each int
 * column before its decimal "_Value" partner. Down undoes these steps in reverse order. No other
 * table changes.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class ClimateAndOzone : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, row-version flag and nullability stay the same. Only the ComputedColumn
            // annotation is added, so the database generates the value on insert and update.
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

            // Nullable with no default, so existing Substance rows get NULL here and in the five
            // columns below.
            migrationBuilder.AddColumn<int>(
                name: "Climate_CO2",
                table: "Substance",
                type: "int",
                nullable: true);

            // decimal(8,2) holds six digits before the point and two after, so 999999.99 is the
            // largest value; 1234567.5 exceeds the precision.
            migrationBuilder.AddColumn<decimal>(
                name: "Climate_CO2_Value",
                table: "Substance",
                type: "decimal(8,2)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Climate_Greenhouse",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Climate_Greenhouse_Value",
                table: "Substance",
                type: "decimal(8,2)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Climate_OzoneDepletion",
                table: "Substance",
                type: "int",
                nullable: true);

            // decimal(9,5) holds four integer digits and five decimals, so 0.00123 is stored
            // exactly and 9999.99999 is the largest value.
            migrationBuilder.AddColumn<decimal>(
                name: "Climate_OzoneDepletion_Value",
                table: "Substance",
                type: "decimal(9,5)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any stored values, so re-applying Up afterwards brings the columns
            // back as NULL.
            migrationBuilder.DropColumn(
                name: "Climate_CO2",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Climate_CO2_Value",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Climate_Greenhouse",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Climate_Greenhouse_Value",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Climate_OzoneDepletion",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Climate_OzoneDepletion_Value",
                table: "Substance");

            // Runs after the drops to reverse the first step of Up. OldAnnotation removes the
            // ComputedColumn strategy.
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
