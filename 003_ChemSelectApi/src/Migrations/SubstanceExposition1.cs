/*
 * Brings the MySQL schema in line with the model declared in SubstanceExposition1's
 * BuildTargetModel. Up marks Substance.RowVersion as a database-computed value, then adds nine
 * nullable int exposure and evaluation columns and a nullable UseCaseId to Substance. Down drops
 * those ten columns and removes the computed-value annotation. Every added column is nullable, so
 * existing Substance rows receive NULL and no default values are needed; reverting discards
 * whatever was stored in them.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class SubstanceExposition1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and the row-version flag stay the same on both sides. Only the
            // MySQL value-generation annotation is added, so the database computes the timestamp,
            // matching the concurrency token the model declares as generated on add or update.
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

            // The three Evaluation_Expo columns sit beside the other nullable Evaluation_*
            // integers on Substance, one each for consumer, environment and worker.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Expo_Consumer",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Expo_Environment",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Expo_Worker",
                table: "Substance",
                type: "int",
                nullable: true);

            // The six Expo_* inputs are stored as plain int codes, like the other category fields
            // on this table.
            migrationBuilder.AddColumn<int>(
                name: "Expo_ConcentrationMixture",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_ConcentrationProduct",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Dustiness",
                table: "Substance",
                type: "int",
                nullable: true);

            // UseCases already has a column with this name; this is a separate column on
            // Substance, and the two are not linked by the schema.
            migrationBuilder.AddColumn<int>(
                name: "Expo_EnvironmentStabilityAir",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_VapourPressure",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_WaterSolubility",
                table: "Substance",
                type: "int",
                nullable: true);

            // Guids are stored as 36-character text, so an ASCII collation is enough. The target
            // model declares no relationship for UseCaseId, so no index or foreign key is created.
            migrationBuilder.AddColumn<Guid>(
                name: "UseCaseId",
                table: "Substance",
                type: "char(36)",
                nullable: true,
                collation: "ascii_general_ci");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops follow the same order the columns were added in; any values held in them are
            // lost on revert.
            migrationBuilder.DropColumn(
                name: "Evaluation_Expo_Consumer",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Expo_Environment",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Expo_Worker",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_ConcentrationMixture",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_ConcentrationProduct",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_Dustiness",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_EnvironmentStabilityAir",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_VapourPressure",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_WaterSolubility",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "UseCaseId",
                table: "Substance");

            // The annotation moves to the old side, which strips the computed-value setting and
            // leaves the type and row-version flag as they were.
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
