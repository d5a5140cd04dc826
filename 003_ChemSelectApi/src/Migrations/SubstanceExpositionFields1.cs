/*
 * Adds two nullable int columns to the Substance table and re-declares its RowVersion column with
 * a MySQL computed-column value-generation annotation. Down reverses both steps, so rolling back
 * restores the earlier schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;


namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class SubstanceExpositionFields1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old and new type, nullability and row-version settings are identical, so only
            // the value-generation annotation changes.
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

            // Nullable, so existing Substance rows receive NULL and no default value is needed.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountEnvironmentProcessingConsumerProduct",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountEnvironmentUseEmissionReduction",
                table: "Substance",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the columns in the same order Up added them, then reverts RowVersion.
            migrationBuilder.DropColumn(
                name: "Expo_AmountEnvironmentProcessingConsumerProduct",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Expo_AmountEnvironmentUseEmissionReduction",
                table: "Substance");

            // OldAnnotation records the strategy that Up attached, which lets this step take it
            // off.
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
