/*
 * Adds a nullable int column Evaluation_Substitution_Regulatory to the Mixture table and
 * re-declares the Substance RowVersion column so it carries the MySQL computed-column
 * value-generation annotation. Down reverses both steps in the opposite order.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class MixtureSubstitutionIII : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and row-version flag are the same on both sides; only the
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

            // Nullable, so existing Mixture rows need no default value.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Regulatory",
                table: "Mixture",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values already stored in it.
            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Regulatory",
                table: "Mixture");

            // Mirrors the Up alteration: the annotation appears only on the old side, and the
            // column is otherwise left as it is.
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
