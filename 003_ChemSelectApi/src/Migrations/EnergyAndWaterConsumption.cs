/*
 * Adds two nullable decimal columns to the Substance table and re-declares RowVersion with a MySQL
 * computed-column generation annotation. Down drops the columns and removes the annotation, which
 * returns the schema to its prior state.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    public partial class EnergyAndWaterConsumption : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and the rowVersion flag match their old values. Only the value
            // generation annotation changes, marking RowVersion as computed by the database.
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

            // decimal(10,3) allows seven digits before the point and three after, e.g.
            // 1234567.891. Water uses decimal(13,3), which allows ten before the point.
            migrationBuilder.AddColumn<decimal>(
                name: "Ress_EnergyConsumption_Value",
                table: "Substance",
                type: "decimal(10,3)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Ress_WaterConsumption_Value",
                table: "Substance",
                type: "decimal(13,3)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Ress_EnergyConsumption_Value",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_WaterConsumption_Value",
                table: "Substance");

            // Runs after both drops, reversing Up's order. OldAnnotation names the computed-column
            // strategy as the state being removed.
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
