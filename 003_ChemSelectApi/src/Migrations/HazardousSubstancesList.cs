/*
 * Schema migration for a MySQL database through Entity Framework Core that adds thirteen non-null
 * boolean flag columns to the Substance table and marks its RowVersion column with the provider's
 * computed-column value generation. Down undoes both: it drops the same thirteen columns and then
 * removes that annotation from RowVersion. BuildTargetModel describes the whole entity model as it
 * stands once this migration has been applied. That model covers the HPhrase, Mixture,
 * MixtureSubstance, Substance, Substance_HPhrase and Supplier entities and their relationships.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Database.ChemSelectContext))]
    [Migration("20230917194000_HazardousSubstancesList")]
    public class HazardousSubstancesList : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, row-version and nullability are the same before and after, so the only real
            // change is the added ComputedColumn generation strategy. Down reverses it with
            // OldAnnotation. It runs before the column additions here and last in Down, so the two
            // methods undo each other in mirror order.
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

            // tinyint(1) is MySQL's storage for a C# bool. Because the column is NOT NULL, the
            // default of false is what every row already in Substance receives when the column is
            // added. Without a default, existing rows would have no valid value for the
            // constraint.
            migrationBuilder.AddColumn<bool>(
                name: "CMR",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // CandidateList and CandidateListUser are separate columns with independent values.
            // Nothing in the schema ties one to the other, so code that sets one must set the
            // other itself if they are meant to agree.
            migrationBuilder.AddColumn<bool>(
                name: "CandidateList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CandidateListUser",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "ClpList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Like every flag added in this method, this one is non-null with a false default. A
            // freshly migrated table therefore reports false for all thirteen flags until the
            // application writes real values.
            migrationBuilder.AddColumn<bool>(
                name: "Endokrin",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "KyotoList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "MontrealList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "PBT",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "PopList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "ReachAnnex17List",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SinList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "StrukturverwandtList",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // The last of the thirteen flags. Each one added here has a matching bool property in
            // the Substance entity of BuildTargetModel. If the two disagree, the next generated
            // migration would try to reconcile them.
            migrationBuilder.AddColumn<bool>(
                name: "VPVB",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the flags discards whatever values were stored in them. After a Down
            // followed by an Up, every row has all thirteen flags back at false.
            migrationBuilder.DropColumn(
                name: "CMR",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "CandidateList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "CandidateListUser",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "ClpList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Endokrin",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "KyotoList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "MontrealList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "PBT",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "PopList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "ReachAnnex17List",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "SinList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "StrukturverwandtList",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "VPVB",
                table: "Substance");

            // Runs after the drops, the reverse of Up, where the same AlterColumn comes first.
            // OldAnnotation tells the provider that the computed-column strategy exists in the
            // current state and must be absent afterwards.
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

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // 64 is MySQL's limit on identifier length. EF Core shortens the names it generates
            // for keys, indexes and constraints so they fit within it.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // HPhrase uses a string key of up to 10 characters rather than a generated one. Every
            // risk column is a nullable int, so an unrated phrase stores NULL instead of zero.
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

                    // The null is the schema argument. The cast selects the ToTable overload that
                    // takes a schema, leaving the table in the connection's default database.
                    b.ToTable("HPhrase", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    // Guid keys are stored as 36-character text. ValueGeneratedOnAdd means EF Core
                    // supplies a new Guid on insert when the key still holds the default empty
                    // value.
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

                    b.ToTable("Mixture", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) keeps 6 digits after the point and 3 before it, so the largest
                    // value is 999.999999 and 12.5 is stored as 12.500000. The schema does not
                    // enforce any order between Concentration, ConcentrationMin and
                    // ConcentrationMax.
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

                    // Indexes on both foreign key columns let lookups by mixture or by substance,
                    // and the cascading deletes below, find rows without a full table scan.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // CAS and EC are length-limited strings of 12 and 9 characters. A longer value
                    // is rejected or cut off by MySQL depending on its SQL mode.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // decimal(8,2) allows up to 999999.99. A value with more decimals, such as
                    // 1.234, is rounded to two places when stored.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // Five decimal places here, against two on the other climate values, leave
                    // room for very small factors. The largest value is 9999.99999.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12,7) holds up to 99999.9999999, so a value such as 0.0000012 keeps
                    // all its significant digits.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5,2) caps the value at 999.99. Anything larger does not fit the
                    // column.
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    // One decimal place and seven integer digits give a maximum of 9999999.9.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    // Unlike most measured values on this entity, this one is an int column, so
                    // any fractional part cannot be stored.
                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8,4) allows up to 9999.9999.
                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Climate")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Climate_CO2")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Climate_OzoneDepletion")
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

                    b.Property<bool>("KyotoList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("MontrealList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("PBT")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("PopList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("ReachAnnex17List")
                        .HasColumnType("tinyint(1)");

                    // As a concurrency token, RowVersion is added to the WHERE clause of every
                    // update and delete EF Core issues for a Substance. If another writer changed
                    // the row first, no row matches and SaveChanges raises a
                    // DbUpdateConcurrencyException. ValueGeneratedOnAddOrUpdate makes EF read the
                    // new timestamp back after each insert and update.
                    b.Property<DateTime?>("RowVersion")
                        .ValueGeneratedOnAddOrUpdate()
                        .IsConcurrencyToken()
                        .HasColumnType("timestamp(6)");

                    b.Property<bool>("SinList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("StrukturverwandtList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("SubstanceName")
                        .HasColumnType("varchar(500)");

                    // Nullable, so a substance may have no supplier. The relationship configured
                    // below is optional for the same reason.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    // The index on SupplierId serves the optional Supplier relationship declared
                    // further down.
                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance", (string)null);
                });

            // Substance_HPhrase links substances to phrases through its own int key instead of a
            // composite key. No unique index is declared over the SubstanceId and HPhraseId pair,
            // so the same pair can be stored more than once.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // Nullable string matching the length of HPhrase.Id. A link row can exist
                    // without pointing at a phrase.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("Substance_HPhrase", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The three responsibility ratings are non-null ints, so every supplier row
                    // carries a value for each, 0 when nothing else is set.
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

                    b.ToTable("Supplier", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // Deleting a Mixture deletes its MixtureSubstance rows in the same operation.
                    // IsRequired means every link must reference an existing mixture.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() without a name means Substance has no collection of its mixture
                    // links. Deleting a Substance still cascades to every MixtureSubstance row
                    // that refers to it, across all mixtures.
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
                    // No IsRequired and no OnDelete are set, matching the nullable SupplierId. A
                    // substance can exist without a supplier.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // Optional link to HPhrase with no inverse collection. A phrase does not list
                    // the substances that use it.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance removes its Substance_HPhrase rows through the cascade.
                    // The rows are reachable from the substance through the Substance_HPhrases
                    // collection.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // The inverse collection navigations are declared after all relationships. Each name
            // must match the one given to WithMany above, or the two ends would not be paired.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
