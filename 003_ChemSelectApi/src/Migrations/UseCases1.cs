/*
 * Up adds a new UseCases table and re-declares the Substance.RowVersion column with a MySQL
 * computed-column value-generation annotation, and Down undoes both in reverse order. The
 * AlterColumn call keeps the column's type, nullability and row-version flag as they were, so its
 * only effect is on that annotation. The model that BuildTargetModel records for this migration
 * shows RowVersion as a concurrency token regenerated on every insert and update, and UseCases as
 * a standalone table.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class UseCases1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every old* argument matches its new counterpart (timestamp(6), nullable, row
            // version), so the schema shape stays the same. The change is the ComputedColumn
            // strategy, which marks the value as one the database produces rather than one the
            // application writes.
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

            // Id and UserId are Guids stored as char(36) with ascii_general_ci collation, so they
            // are held as 36-character text. Only UseCaseName is character data, stored as
            // nullable longtext in utf8mb4. The flag columns are non-null tinyint(1) booleans and
            // the detail columns are nullable ints. No foreign keys or indexes are declared, so
            // UserId is not tied to any other table.
            migrationBuilder.CreateTable(
                name: "UseCases",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    UserId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    UseCaseName = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Expo_Relevance_1_Formulation = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Relevance_2_IsProcessAid = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Relevance_21_Details = table.Column<int>(type: "int", nullable: true),
                    Expo_Relevance_22_Details = table.Column<int>(type: "int", nullable: true),
                    Expo_Relevance_CommercialConsumer = table.Column<int>(type: "int", nullable: true),
                    Expo_Formulation = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_UseIntegration = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Processing = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Service = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Use = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Waste = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Expo_Worker_Formulation_Manual = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Formulation_ClosedProcess = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Formulation_Mechanical = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Formulation_Aerosol = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Formulation_Temperature = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_UsageWithIntegration_Manual = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_UsageWithIntegration_ClosedProcess = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_UsageWithIntegration_Mechanical = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_UsageWithIntegration_Aerosol = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_UsageWithIntegration_Temperature = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Laboratory = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Usage_Manual = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Usage_ClosedProcess = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Usage_Mechanical = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Usage_Aerosol = table.Column<int>(type: "int", nullable: true),
                    Expo_Worker_Usage_Temperature = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key. Its value is generated on add in the model, not by the
                    // database, so inserts must supply it.
                    table.PrimaryKey("PK_UseCases", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored use case, and Up does not bring those rows
            // back.
            migrationBuilder.DropTable(
                name: "UseCases");

            // OldAnnotation records that the column currently carries the ComputedColumn strategy.
            // Leaving Annotation off means the strategy is removed, which restores the column to
            // its state before Up.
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
