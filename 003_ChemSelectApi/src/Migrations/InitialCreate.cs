/*
 * Entity Framework Core migration that builds the schema on MySQL. It creates an H-phrase table
 * keyed by string; supplier, mixture and substance tables keyed by Guids; and two link tables. One
 * link table joins mixtures to substances with concentrations, and the other joins substances to
 * H-phrases. Up creates each table after the tables it refers to, then indexes every foreign-key
 * column. Down drops each table before any table it refers to. The attributes tie the migration to
 * ChemSelectContext, so the migration tools apply it to that context's database.
 */
using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20230601000000_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sets utf8mb4 as the database default character set. Each string column and table
            // below also carries the annotation itself.
            migrationBuilder.AlterDatabase()
                .Annotation("MySql:CharSet", "utf8mb4");

            // Id is the phrase code, a string of up to 10 characters, and
            // Substance_HPhrase.HPhraseId refers to it. All int columns are nullable, so a phrase
            // may leave any of them unset.
            migrationBuilder.CreateTable(
                name: "HPhrase",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(10)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnvRisk_AquaToxAndOzone = table.Column<int>(type: "int", nullable: true),
                    EnvRisk_Hormone = table.Column<int>(type: "int", nullable: true),
                    EnvRisk_PBTAndLongRangeTransport = table.Column<int>(type: "int", nullable: true),
                    EnvRisk_PMT = table.Column<int>(type: "int", nullable: true),
                    HSatz = table.Column<string>(type: "varchar(10)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HSatzText = table.Column<string>(type: "varchar(160)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HSatzTextId = table.Column<string>(type: "varchar(20)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HumanRisk_CMR = table.Column<int>(type: "int", nullable: true),
                    HumanRisk_Dermal = table.Column<int>(type: "int", nullable: true),
                    HumanRisk_Hormone = table.Column<int>(type: "int", nullable: true),
                    HumanRisk_Other = table.Column<int>(type: "int", nullable: true),
                    PcRisk = table.Column<int>(type: "int", nullable: true),
                    Serie = table.Column<string>(type: "varchar(3)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The string Id is the key, so two phrases cannot share a code.
                    table.PrimaryKey("PK_HPhrase", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Guids are stored as 36-character text with an ASCII case-insensitive collation.
            // UserId has no foreign key, and no user table is created here.
            migrationBuilder.CreateTable(
                name: "Mixture",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    MixtureName = table.Column<string>(type: "varchar(500)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    UserId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Mixture", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // The three Responsibility columns are non-nullable ints, so every supplier row must
            // hold a value for each.
            migrationBuilder.CreateTable(
                name: "Supplier",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    ResponsibilityEnvironment = table.Column<int>(type: "int", nullable: false),
                    ResponsibilitySocial = table.Column<int>(type: "int", nullable: false),
                    ResponsibilityWorker = table.Column<int>(type: "int", nullable: false),
                    SupplierName = table.Column<string>(type: "varchar(500)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    UserId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Supplier", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // CAS allows 12 characters, enough for ten digits and two dashes; EC allows 9, the
            // length of a number such as "231-598-3". RowVersion is filled by the database, and as
            // a row-version column EF Core uses it as a concurrency token on update and delete.
            migrationBuilder.CreateTable(
                name: "Substance",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    CAS = table.Column<string>(type: "varchar(12)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EC = table.Column<string>(type: "varchar(9)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    RowVersion = table.Column<DateTime>(type: "timestamp(6)", rowVersion: true, nullable: true)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.ComputedColumn),
                    SubstanceName = table.Column<string>(type: "varchar(500)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SupplierId = table.Column<Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci"),
                    UserId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Substance", x => x.Id);
                    // SupplierId is nullable, so a substance may have no supplier. With no
                    // onDelete given, a supplier cannot be deleted while any substance still
                    // refers to it.
                    table.ForeignKey(
                        name: "FK_Substance_Supplier_SupplierId",
                        column: x => x.SupplierId,
                        principalTable: "Supplier",
                        principalColumn: "Id");
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // The concentrations are decimal(9,6): nine digits with six after the point, so the
            // largest value is 999.999999. All three are non-nullable here.
            migrationBuilder.CreateTable(
                name: "MixtureSubstance",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    Concentration = table.Column<decimal>(type: "decimal(9,6)", nullable: false),
                    ConcentrationMax = table.Column<decimal>(type: "decimal(9,6)", nullable: false),
                    ConcentrationMin = table.Column<decimal>(type: "decimal(9,6)", nullable: false),
                    MixtureId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    SubstanceId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MixtureSubstance", x => x.Id);
                    // Deleting a mixture removes its component rows with it.
                    table.ForeignKey(
                        name: "FK_MixtureSubstance_Mixture_MixtureId",
                        column: x => x.MixtureId,
                        principalTable: "Mixture",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a substance removes it from every mixture it is part of.
                    table.ForeignKey(
                        name: "FK_MixtureSubstance_Substance_SubstanceId",
                        column: x => x.SubstanceId,
                        principalTable: "Substance",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Id is an auto-increment int here, unlike the Guid keys of the other tables.
            // HPhraseId is a nullable string matching the varchar(10) of HPhrase.Id.
            migrationBuilder.CreateTable(
                name: "Substance_HPhrase",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    HPhraseId = table.Column<string>(type: "varchar(10)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SubstanceId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Substance_HPhrase", x => x.Id);
                    // With no onDelete given, an H-phrase row cannot be deleted while any
                    // substance still links to it.
                    table.ForeignKey(
                        name: "FK_Substance_HPhrase_HPhrase_HPhraseId",
                        column: x => x.HPhraseId,
                        principalTable: "HPhrase",
                        principalColumn: "Id");
                    // Deleting a substance removes its H-phrase links along with it.
                    table.ForeignKey(
                        name: "FK_Substance_HPhrase_Substance_SubstanceId",
                        column: x => x.SubstanceId,
                        principalTable: "Substance",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Each foreign-key column gets an index, so finding the rows that refer to a given
            // mixture, substance, supplier or H-phrase need not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_MixtureSubstance_MixtureId",
                table: "MixtureSubstance",
                column: "MixtureId");

            migrationBuilder.CreateIndex(
                name: "IX_MixtureSubstance_SubstanceId",
                table: "MixtureSubstance",
                column: "SubstanceId");

            migrationBuilder.CreateIndex(
                name: "IX_Substance_SupplierId",
                table: "Substance",
                column: "SupplierId");

            migrationBuilder.CreateIndex(
                name: "IX_Substance_HPhrase_HPhraseId",
                table: "Substance_HPhrase",
                column: "HPhraseId");

            migrationBuilder.CreateIndex(
                name: "IX_Substance_HPhrase_SubstanceId",
                table: "Substance_HPhrase",
                column: "SubstanceId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The two link tables go first because they refer to Mixture, Substance and HPhrase.
            // Dropping a table also removes its indexes and foreign keys.
            migrationBuilder.DropTable(
                name: "MixtureSubstance");

            migrationBuilder.DropTable(
                name: "Substance_HPhrase");

            migrationBuilder.DropTable(
                name: "Mixture");

            migrationBuilder.DropTable(
                name: "HPhrase");

            // Substance must go before Supplier, which its SupplierId refers to.
            migrationBuilder.DropTable(
                name: "Substance");

            migrationBuilder.DropTable(
                name: "Supplier");
        }
    }
}
