/*
 * Adds four nullable integer climate-evaluation columns to the Substance table and marks
 * RowVersion as a computed column for the MySQL provider. Down undoes both changes. The other half
 * of this partial class supplies the migration id and the target model snapshot, in which
 * RowVersion is a concurrency token regenerated on add or update.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class ClimateAndOzone2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, row-version flag and nullability stay the same. Only the ComputedColumn
            // value-generation annotation is added.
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

            // Nullable with no default, so existing Substance rows get NULL in this column and the
            // three below.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Climate",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Climate_CO2",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Climate_Greenhouse",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Climate_OzoneDepletion",
                table: "Substance",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The drops run before the RowVersion change, reversing Up's order. Dropping discards
            // any stored evaluation values, and re-running Up does not bring them back.
            migrationBuilder.DropColumn(
                name: "Evaluation_Climate",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Climate_CO2",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Climate_Greenhouse",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Climate_OzoneDepletion",
                table: "Substance");

            // OldAnnotation records the annotation the column had before this step, so this
            // alteration removes the ComputedColumn strategy that Up added.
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
