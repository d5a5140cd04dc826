/*
 * Moves the Substance table forward by adding nineteen nullable int columns and a non-null
 * IsChanged flag, and by tagging RowVersion with the MySQL provider's computed-column strategy.
 * Entity Framework Core runs Up when the migration is applied and Down when it is reverted. Down
 * drops the same twenty columns and then removes the RowVersion annotation, so a round trip
 * restores the earlier schema but loses any data held in the dropped columns. BuildTargetModel
 * describes the whole model as it stands after Up: the HPhrase, Mixture, MixtureSubstance,
 * Substance, Substance_HPhrase and Supplier entities, with their keys, indexes and relations.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ChemSelectAPI.Database;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <summary>
    /// DbContext ties this migration to ChemSelectContext. The Migration attribute gives the id
    /// that EF records in its history table once Up has run. Migrations are applied in the order of
    /// their ids, so this id must not change after the migration has been applied to any database.
    /// </summary>
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20230918174454_HumanTox_and_Resources")]
    public class HumanTox_and_Resources : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, row-version flag and nullability are the same before and after, so the only
            // change in this step is the added ComputedColumn annotation. That annotation marks
            // the column's value as produced by the database rather than written by EF.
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

            // Every int column added here is nullable, so existing Substance rows get NULL rather
            // than an invented number, and code that reads these columns must handle a missing
            // value.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_HH",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_HH_CMR",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_HH_Dermal",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_HH_Endokrin",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_HH_OtherRisks",
                table: "Substance",
                type: "int",
                nullable: true);

            // Evaluation_PC is added on its own, without the sub-columns that the Evaluation_HH
            // and Evaluation_Ress groups around it have.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_PC",
                table: "Substance",
                type: "int",
                nullable: true);

            // No check constraint limits these int columns, so any range of allowed values has to
            // be kept by the code that writes them.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Ress",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Ress_Energy",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Ress_RawMaterial",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Ress_Water",
                table: "Substance",
                type: "int",
                nullable: true);

            // HH_Endokrin_Properties is a nullable int, like Env_PBT_Properties and
            // Env_PMT_Properties, which already exist in the snapshot below.
            migrationBuilder.AddColumn<int>(
                name: "HH_Endokrin_Properties",
                table: "Substance",
                type: "int",
                nullable: true);

            // IsChanged is the only non-null column this step adds. The defaultValue of false
            // gives every row already in the table a defined value. The snapshot sets no default
            // for IsChanged, so EF always sends the entity's own value on insert, and the database
            // default mainly fills the existing rows.
            migrationBuilder.AddColumn<bool>(
                name: "IsChanged",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // The eight Ress_* columns from here on are nullable ints, like the Evaluation columns
            // above.
            migrationBuilder.AddColumn<int>(
                name: "Ress_CultivationConcurrency",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_CultivationStandards",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_EnergyConsumption",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_RawMaterial_Critical",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_RawMaterial_SocialEcological",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_Renewable_Choice",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_SignificantAreas",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Ress_WaterConsumption",
                table: "Substance",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its data, so reverting this migration loses every value
            // stored in these twenty columns. Running Up again brings them back empty, with NULL
            // in the int columns and false in IsChanged.
            migrationBuilder.DropColumn(
                name: "Evaluation_HH",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_HH_CMR",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_HH_Dermal",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_HH_Endokrin",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_HH_OtherRisks",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_PC",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Ress",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Ress_Energy",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Ress_RawMaterial",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Ress_Water",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "HH_Endokrin_Properties",
                table: "Substance");

            // IsChanged is dropped together with the database default it was created with.
            migrationBuilder.DropColumn(
                name: "IsChanged",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_CultivationConcurrency",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_CultivationStandards",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_EnergyConsumption",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_RawMaterial_Critical",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_RawMaterial_SocialEcological",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_Renewable_Choice",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_SignificantAreas",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Ress_WaterConsumption",
                table: "Substance");

            // RowVersion is altered last, after the drops, which mirrors Up, where it was altered
            // first. OldAnnotation records that the column had the ComputedColumn strategy before
            // this step and has none after it, so only that annotation is removed. Type,
            // nullability and the row-version flag stay as they were.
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
#pragma warning disable 612, 618
            // The 612 and 618 warnings disabled around this method are the C# obsolete-member
            // warnings. MaxIdentifierLength of 64 matches MySQL's identifier limit, and EF
            // shortens the names it builds, such as index and key names, to fit within it.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Entities are named by string rather than by CLR type, so this model description does
            // not depend on the current shape of the entity classes.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    // HPhrase's key is a varchar(10) string with no value generation, so every
                    // HPhrase row must be given its Id before it is saved.
                    // Substance_HPhrase.HPhraseId has the same varchar(10) type, so values from
                    // the two columns can match.
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The EnvRisk_*, HumanRisk_* and PcRisk columns are nullable ints, so an
                    // HPhrase row may leave any of them unset.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // HSatz, HSatzText and HSatzTextId are limited to 10, 160 and 20 characters,
                    // and longer strings do not fit these columns.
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

            // Mixture has a RoleId and a UserId, but neither is mapped to a relation in this
            // model, so the database does not check that they point to existing rows.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    // Guid keys are stored as 36-character text. ValueGeneratedOnAdd lets EF
                    // create a new Guid on insert when the entity's Id has not been set.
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

                    // decimal(9,6) allows three digits before the point and six after it, so
                    // Concentration, ConcentrationMax and ConcentrationMin reach at most
                    // 999.999999. For example, 12.5 is stored as 12.500000, while 1000 is out of
                    // range. All three columns are non-null, so every mixture entry stores a
                    // minimum, a maximum and the main value.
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

                    // The indexes on MixtureId and SubstanceId back the two required foreign keys
                    // configured further down, and serve lookups by mixture or by substance.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            // Substance is configured in three Entity blocks in this method: one for its columns,
            // one for its Supplier relation and one for its Substance_HPhrases navigation. EF
            // merges them into one entity type by name.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    // The non-null bool columns map to tinyint(1), which MySQL uses for booleans,
                    // and EF writes them as 0 or 1.
                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // Each Climate_* int column has a matching *_Value decimal column. decimal(8,
                    // 2) reaches 999999.99 with two decimals, while the ozone value's decimal(9,
                    // 5) reaches 9999.99999 with five.
                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // Env_Aquatox_Acute_Value and Env_Aquatox_Chronic_Value use decimal(12, 7),
                    // which reaches 99999.9999999 and keeps seven decimal places.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5, 2) caps this value at 999.99, the same range as
                    // Env_PBT_LogKow_Value below.
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    // decimal(8, 1) keeps a single decimal place, up to 9999999.9.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    // Env_PBT_Halflife_Value is an int, unlike the decimal *_Value columns around
                    // it, so a fractional value such as 40.5 cannot be stored here.
                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8, 4) reaches 9999.9999 with four decimals.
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

                    // The columns from Evaluation_HH through Evaluation_Ress_Water,
                    // HH_Endokrin_Properties, IsChanged and the Ress_* columns are the ones Up
                    // adds. All other Substance columns existed before this migration.
                    b.Property<int?>("Evaluation_HH")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_HH_CMR")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_HH_Dermal")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_HH_Endokrin")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_HH_OtherRisks")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_PC")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_Energy")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_RawMaterial")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_Water")
                        .HasColumnType("int");

                    b.Property<int?>("HH_Endokrin_Properties")
                        .HasColumnType("int");

                    // IsChanged is a plain non-null bool with no default configured in the model,
                    // which is why EF supplies its value on every insert.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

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

                    b.Property<int?>("Ress_CultivationConcurrency")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_CultivationStandards")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_EnergyConsumption")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_RawMaterial_Critical")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_RawMaterial_SocialEcological")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_Renewable_Choice")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_SignificantAreas")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_WaterConsumption")
                        .HasColumnType("int");

                    // RowVersion is a concurrency token. EF puts the value it last read into the
                    // WHERE clause of each UPDATE and DELETE; if another write has changed the
                    // value in the meantime, no row matches and SaveChanges throws
                    // DbUpdateConcurrencyException. ValueGeneratedOnAddOrUpdate makes EF read the
                    // new value back after inserts and updates instead of sending one.
                    // timestamp(6) keeps microseconds, so writes within the same second can still
                    // get different values.
                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    b.Property<bool>("SinList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("StrukturverwandtList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("SubstanceName")
                        .HasColumnType("varchar(500)");

                    // SupplierId is nullable, which makes the Supplier relation configured below
                    // optional, so a Substance can exist without a supplier.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UserId is not mapped to any relation, so the database does not check it
                    // against another table.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            // Substance_HPhrase links a Substance to an HPhrase. It has its own int key and no
            // unique index on the pair, so the schema alone allows the same pair to be stored
            // twice.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // An int key generated on add is read back by EF after the insert, so the
                    // entity's Id is filled in only once SaveChanges has run.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // HPhraseId is a nullable string, so a link row may have no HPhrase.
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

                    // The three Responsibility* ints are non-null, so every supplier row has a
                    // value for each of them. A Supplier saved without setting them stores 0.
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

            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // This relation is required and cascades, so deleting a Mixture also deletes
                    // its MixtureSubstance rows, which Mixture reaches through MixtureSubstances.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() with no name means Substance has no collection of
                    // MixtureSubstance. Deleting a Substance still cascades and removes it from
                    // every mixture that lists it.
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
                    // The key is nullable and no OnDelete is given, so this optional relation
                    // keeps EF's default delete behavior for optional relations. Supplier has no
                    // navigation back to its substances.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // HPhraseId is optional and no delete behavior is set, as with the Supplier
                    // relation, so removing an HPhrase does not cascade to its link rows through
                    // this model.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance removes its Substance_HPhrase rows through the cascade,
                    // and Substance reaches those rows through Substance_HPhrases.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // These last two blocks only declare the collection navigations on the principal side
            // of relations already configured above.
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
