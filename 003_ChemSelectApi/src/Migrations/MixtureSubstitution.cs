using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class MixtureSubstitution : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the MySQL value-generation annotation changes here, because the type,
            // row-version flag and nullability are the same on both sides. Marking the column as
            // ComputedColumn tells the provider that the database writes RowVersion. This matches
            // the snapshot, where the column is a concurrency token generated on add and update.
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

            // Each new column is nullable with no default, so existing Mixture rows get NULL. The
            // snapshot maps the column to int?.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Availability",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Characteristics",
                table: "Mixture",
                type: "int",
                nullable: true);

            // These six columns share names and the int? type with Substance columns. Substance's
            // Substitution_Regulatory and Evaluation_Substitution_Regulatory are not added to
            // Mixture.
            migrationBuilder.AddColumn<int>(
                name: "Substitution_Availability",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_ChemicalProperties",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Integration",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_NumberOfSubstances",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Requirement",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Specific",
                table: "Mixture",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the nine Mixture columns that Up added, so any values stored in them are
            // lost on rollback.
            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Availability",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Characteristics",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_Availability",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_ChemicalProperties",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_Integration",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_NumberOfSubstances",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_Requirement",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Substitution_Specific",
                table: "Mixture");

            // This runs after the drops, reversing Up's order. OldAnnotation removes the
            // ComputedColumn strategy and leaves the column's type and flags unchanged.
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
