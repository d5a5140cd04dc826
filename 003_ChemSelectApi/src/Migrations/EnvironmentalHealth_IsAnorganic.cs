/*
 * Moves the Substance table of a MySQL database forward by one schema step and back again through
 * the Entity Framework Core migration methods. Up marks the RowVersion timestamp as a
 * database-computed column, adds a required boolean flag and a nullable integer column, and
 * changes the precision and scale of three decimal value columns. Down drops the two added columns
 * and removes the computed-column annotation again. BuildTargetModel records the whole entity
 * model as it stands after Up, and the migration tooling compares it with the next model change to
 * work out what the following migration must contain.
 */
using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20230911180309_EnvironmentalHealth_IsAnorganic")]
    public class EnvironmentalHealth_IsAnorganic : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Old and new store type, nullability and row-version flag are identical, so the only
            // change is the MySQL value-generation annotation, which marks the timestamp as
            // computed by the database so EF never writes it and reads it back after each insert
            // or update.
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

            // The column is NOT NULL, so the default of false is what every existing row receives
            // when the column is added to a populated table.
            migrationBuilder.AddColumn<bool>(
                name: "Env_IsAnorganic",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Nullable, so existing rows simply get NULL and no default value is required.
            migrationBuilder.AddColumn<int>(
                name: "Env_Endokrin",
                table: "Substance",
                type: "int",
                nullable: true);

            // decimal(6,2) to decimal(12,7) takes the largest value from 9999.99 to 99999.9999999,
            // so every stored value still fits, and a value such as 0.0000123, which would round
            // to 0.00 at the old scale, is now kept.
            migrationBuilder.AlterColumn<decimal>(
                name: "Env_Aquatox_Acute_Value",
                table: "Substance",
                type: "decimal(12,7)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(6,2)",
                oldNullable: true);

            // Same widening as the acute value: one more integer digit and five more fractional
            // digits.
            migrationBuilder.AlterColumn<decimal>(
                name: "Env_Aquatox_Chronic_Value",
                table: "Substance",
                type: "decimal(12,7)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(6,2)",
                oldNullable: true);

            // decimal(8,2) to decimal(8,4) keeps eight digits but moves two of them behind the
            // point, so the range goes from 999999.99 to 9999.9999 while the finest step goes from
            // 0.01 to 0.0001.
            migrationBuilder.AlterColumn<decimal>(
                name: "Env_PBT_Toxicity_Value",
                table: "Substance",
                type: "decimal(8,4)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(8,2)",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards whatever values were stored in them.
            migrationBuilder.DropColumn(
                name: "Env_IsAnorganic",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Env_Endokrin",
                table: "Substance");

            // OldAnnotation puts the computed-column annotation on the prior state, so this call
            // returns RowVersion to a column without a value-generation strategy.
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
        /// <summary>
        /// Supplies the model as it looks after this migration, and EF uses it as the target state
        /// when computing differences. Entities are named by string so the snapshot does not depend
        /// on the current CLR classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // An identifier length of 64 matches MySQL's name limit, and EF shortens generated
            // key, index and constraint names to fit it.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // The string key has no value generation, so whoever inserts an HPhrase must supply
            // its Id, at most ten characters.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    b.Property<string>("HSatz")
                        .HasColumnType("varchar(10)");

                    b.Property<string>("HSatzText")
                        .HasColumnType("varchar(160)");

                    b.Property<string>("HSatzTextId")
                        .HasColumnType("varchar(20)");

                    b.Property<int?>("HumanRisk_CMR")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Dermal")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Other")
                        .HasColumnType("int");

                    b.Property<int?>("PcRisk")
                        .HasColumnType("int");

                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    b.HasKey("Id");

                    b.ToTable("HPhrase");
                });

            // A Guid key with ValueGeneratedOnAdd is filled in by EF on the client before the
            // insert and stored in its 36-character text form.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) holds up to 999.999999, which gives three integer digits and
                    // six fractional digits for each of the three concentration values.
                    b.Property<decimal>("Concentration")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal>("ConcentrationMax")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal>("ConcentrationMin")
                        .HasColumnType("decimal(9,6)");

                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // Indexes on both foreign key columns let joins and cascade deletes find rows
                    // by mixture or substance without a table scan.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    // These store types agree with the columns produced by Up, so the next diff
                    // against this snapshot finds no change here.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    // The model gives no default, so the false default exists only in the
                    // migration that fills existing rows.
                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Env")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Env_AquaTox")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Env_PBT_Fern")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Env_PMT")
                        .HasColumnType("int");

                    // As a concurrency token, its original value goes into the WHERE clause of
                    // each UPDATE and DELETE. If no row matches, EF raises a concurrency
                    // exception, and after a successful save it reads back the new timestamp.
                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    b.Property<string>("SubstanceName")
                        .HasColumnType("varchar(500)");

                    // Nullable, which makes a substance's supplier optional. The relationship is
                    // configured further down without IsRequired.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // An int key with ValueGeneratedOnAdd becomes an auto-increment column on
                    // MySQL, so the database assigns Id on insert.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("Substance_HPhrase");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<int>("ResponsibilityEnvironment")
                        .HasColumnType("int");

                    b.Property<int>("ResponsibilitySocial")
                        .HasColumnType("int");

                    b.Property<int>("ResponsibilityWorker")
                        .HasColumnType("int");

                    b.Property<string>("SupplierName")
                        .HasColumnType("varchar(500)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Supplier");
                });

            // Both relationships cascade: deleting a Mixture removes its MixtureSubstance rows,
            // and deleting a Substance removes every MixtureSubstance row that refers to it.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() with no name leaves Substance without a collection of
                    // MixtureSubstance rows, so this link can be navigated only from the
                    // MixtureSubstance side.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany()
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Mixture");

                    b.Navigation("Substance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    // No delete behavior is set for this optional link, so EF's default for
                    // optional relationships applies, which sets SupplierId to null on tracked
                    // substances rather than deleting them.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // HPhraseId is a nullable string, so a row may exist without a linked HPhrase.
                    // Deleting a Substance, in contrast, cascades to its rows.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Collection navigations are declared in their own blocks after all relationships, and
            // they complete the inverse sides named in the WithMany calls above.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");
                });

            // Pairs with WithMany("Substance_HPhrases") above, so a Substance can load its
            // H-phrase link rows.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
