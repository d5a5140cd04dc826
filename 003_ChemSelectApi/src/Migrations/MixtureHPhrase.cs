/*
 * Lets mixtures hold their own hazard phrases and evaluation scores. Up adds two nullable int
 * columns to Mixture, creates the Mixture_HPhrase link table with an index on each foreign key,
 * makes Substance.Evaluation_PriorityLists nullable and sets a computed-column strategy on
 * Substance.RowVersion. Down reverses these steps in the opposite order. BuildTargetModel in the
 * other part of this partial class describes the model as it stands after Up.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class MixtureHPhrase : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and row-version flag stay the same as before; the only change is
            // the ComputedColumn value-generation annotation, so the database, not EF, produces
            // the timestamp.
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

            // The old column had no oldNullable, so it was NOT NULL; existing values are kept and
            // new rows may now store null.
            migrationBuilder.AlterColumn<int>(
                name: "Evaluation_PriorityLists",
                table: "Substance",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Both new Mixture columns are nullable and have no default, so rows that already
            // exist get null.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_PC",
                table: "Mixture",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_PriorityLists",
                table: "Mixture",
                type: "int",
                nullable: true);

            // The key is a surrogate int identity, and no unique constraint covers MixtureId with
            // HPhraseId, so the same mixture and phrase pair can be stored more than once.
            migrationBuilder.CreateTable(
                name: "Mixture_HPhrase",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    MixtureId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    HPhraseId = table.Column<string>(type: "varchar(10)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Mixture_HPhrase", x => x.Id);
                    // HPhraseId is nullable and this key gives no onDelete, unlike the Mixture key
                    // below.
                    table.ForeignKey(
                        name: "FK_Mixture_HPhrase_HPhrase_HPhraseId",
                        column: x => x.HPhraseId,
                        principalTable: "HPhrase",
                        principalColumn: "Id");
                    // Deleting a Mixture also deletes its Mixture_HPhrase rows.
                    table.ForeignKey(
                        name: "FK_Mixture_HPhrase_Mixture_MixtureId",
                        column: x => x.MixtureId,
                        principalTable: "Mixture",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // These indexes back the two foreign keys for lookups from either side.
            migrationBuilder.CreateIndex(
                name: "IX_Mixture_HPhrase_HPhraseId",
                table: "Mixture_HPhrase",
                column: "HPhraseId");

            migrationBuilder.CreateIndex(
                name: "IX_Mixture_HPhrase_MixtureId",
                table: "Mixture_HPhrase",
                column: "MixtureId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The link table goes first because its foreign key points at Mixture.
            migrationBuilder.DropTable(
                name: "Mixture_HPhrase");

            migrationBuilder.DropColumn(
                name: "Evaluation_PC",
                table: "Mixture");

            migrationBuilder.DropColumn(
                name: "Evaluation_PriorityLists",
                table: "Mixture");

            // Removes the computed-column annotation; the column definition itself does not
            // change.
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

            // The column is made NOT NULL again, with a default of 0.
            migrationBuilder.AlterColumn<int>(
                name: "Evaluation_PriorityLists",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
