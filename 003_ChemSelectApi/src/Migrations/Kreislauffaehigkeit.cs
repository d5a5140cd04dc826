/*
 * Adds a set of integer columns and one boolean column to the Substance table, plus four nullable
 * evaluation columns, and gives the existing RowVersion column a computed value-generation
 * annotation. Up and Down are applied by EF Core's migration runner against a MySQL database. Down
 * reverses Up in two steps: it first drops every column Up added, then takes the annotation back
 * off RowVersion. BuildTargetModel records the full entity model as it stands after Up. EF Core
 * compares against this snapshot when it scaffolds the next migration, so the snapshot has to keep
 * matching the mapped entity classes.
 */
#nullable disable

using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20230925202301_Kreislauffaehigkeit")]
    public class Kreislauffaehigkeit : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column keeps its type (timestamp(6)), its row-version flag and its nullability,
            // since the old and new values are identical. The only change is the ComputedColumn
            // value-generation annotation. That annotation marks the value as produced by the
            // database on every write, which matches the ValueGeneratedOnAddOrUpdate setting on
            // RowVersion in the target model below.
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

            // Each Circ_Integrated_ and Circ_ProcessAid_ column is a non-nullable int with
            // defaultValue 0. Rows already in Substance when Up runs therefore get 0 rather than
            // NULL. Afterwards, an existing substance cannot be told apart from one explicitly
            // scored 0 in these columns.
            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_Ceramic",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_Coating",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_FibersTextilesContamination",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_FibersTextilesRecycling",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_Glass",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_GlassContamination",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Same pattern as the other Circ_Integrated_ columns: an int, NOT NULL, with 0 as the
            // default for existing and newly inserted rows that omit it.
            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_Materials",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_MetalContamination",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PaperContamination",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PaperRecycling",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PlasticContaminationBinding",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PlasticContaminationSpecificRecycling",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PlasticRecycling",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_Integrated_PolymerRubber",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The two Circ_ProcessAid_ columns follow the same non-nullable int pattern with
            // default 0 as the Circ_Integrated_ group above.
            migrationBuilder.AddColumn<int>(
                name: "Circ_ProcessAid_Recycling",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Circ_ProcessAid_Separation",
                table: "Substance",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This flag is a bool mapped to tinyint(1), the usual MySQL boolean storage. Existing
            // rows receive false, so every pre-existing substance starts out as not flagged.
            migrationBuilder.AddColumn<bool>(
                name: "Circ_Recycling_NotPossible",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Unlike the Circ_ inputs, the Evaluation_ columns are nullable and have no default.
            // Rows that exist before the migration hold NULL here, so readers must handle a
            // missing evaluation separately from any numeric result.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Circ",
                table: "Substance",
                type: "int",
                nullable: true);

            // Nullable int with no default. Existing rows are NULL until a value is written.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Circ_Contamination",
                table: "Substance",
                type: "int",
                nullable: true);

            // Nullable int with no default. Existing rows are NULL until a value is written.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Circ_Recycling",
                table: "Substance",
                type: "int",
                nullable: true);

            // Added as a nullable int with no default, so existing rows start as NULL.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_PriorityLists",
                table: "Substance",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the columns in the same order Up added them. Dropping removes the stored
            // values, so any data written to these columns is lost when the migration is rolled
            // back.
            migrationBuilder.DropColumn(
                name: "Circ_Integrated_Ceramic",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_Coating",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_FibersTextilesContamination",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_FibersTextilesRecycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_Glass",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_GlassContamination",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_Materials",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_MetalContamination",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PaperContamination",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PaperRecycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PlasticContaminationBinding",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PlasticContaminationSpecificRecycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PlasticRecycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_Integrated_PolymerRubber",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_ProcessAid_Recycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Circ_ProcessAid_Separation",
                table: "Substance");

            // Removing the boolean column also removes each row's stored flag.
            migrationBuilder.DropColumn(
                name: "Circ_Recycling_NotPossible",
                table: "Substance");

            // The four Evaluation_ columns are dropped last among the added columns. Any values
            // computed into them are discarded.
            migrationBuilder.DropColumn(
                name: "Evaluation_Circ",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Circ_Contamination",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Circ_Recycling",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_PriorityLists",
                table: "Substance");

            // This step runs after the drops and restores RowVersion to its state before Up. Type,
            // row-version flag and nullability are again unchanged. OldAnnotation records that the
            // ComputedColumn strategy existed before this rollback and is now removed.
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
            // MaxIdentifierLength 64 caps table and column name lengths in this model. The longest
            // name added here, Circ_Integrated_PlasticContaminationSpecificRecycling, is 16 + 37 =
            // 53 characters, so it fits within the limit.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Entities are named by their full type string here rather than by CLR type. The
            // snapshot therefore describes the schema without binding to the entity classes'
            // current shape.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    // The primary key is a string stored as varchar(10). A key longer than 10
                    // characters cannot be stored. Substance_HPhrase.HPhraseId uses the same
                    // varchar(10) type so the foreign key matches.
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The risk columns on HPhrase are nullable ints. A phrase can leave any of
                    // them unset (NULL) rather than being forced to 0.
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

                    // varchar(160) limits the stored text to 160 characters. HSatzTextId is capped
                    // at 20 characters.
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

                    // Serie holds at most 3 characters.
                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    b.HasKey("Id");

                    // Passing (string)null as the schema puts the table in the connection's
                    // default database. The cast selects the ToTable overload that takes a schema
                    // argument.
                    b.ToTable("HPhrase", (string)null);
                });

            // A Mixture groups MixtureSubstance rows through the MixtureSubstances navigation
            // configured further down.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    // Guid keys are stored as char(36), the hyphenated text form: 32 hex digits
                    // plus 4 hyphens = 36 characters. ValueGeneratedOnAdd means a value is
                    // generated when a new entity is added without one.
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

                    // decimal(9,6) allows 3 digits before and 6 after the decimal point. The
                    // largest value is 999.999999, and a value such as 12.3456789 keeps only 6
                    // decimals. ConcentrationMin and ConcentrationMax use the same precision.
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

                    // Separate indexes on MixtureId and SubstanceId back the two foreign keys.
                    // Lookups and cascade deletes from either parent can then find the child rows.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance", (string)null);
                });

            // The Substance mapping below already includes the columns that Up adds. This is the
            // state the next migration will be compared against.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // CAS is limited to 12 characters and EC to 9. Longer identifiers will not fit
                    // these columns.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // These Circ_ properties are non-nullable ints, matching the NOT NULL columns
                    // with default 0 that Up creates.
                    b.Property<int>("Circ_Integrated_Ceramic")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_Coating")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_FibersTextilesContamination")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_FibersTextilesRecycling")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_Glass")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_GlassContamination")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_Materials")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_MetalContamination")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PaperContamination")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PaperRecycling")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PlasticContaminationBinding")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PlasticContaminationSpecificRecycling")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PlasticRecycling")
                        .HasColumnType("int");

                    b.Property<int>("Circ_Integrated_PolymerRubber")
                        .HasColumnType("int");

                    b.Property<int>("Circ_ProcessAid_Recycling")
                        .HasColumnType("int");

                    b.Property<int>("Circ_ProcessAid_Separation")
                        .HasColumnType("int");

                    // Non-nullable bool stored as tinyint(1), matching the column added with
                    // default false.
                    b.Property<bool>("Circ_Recycling_NotPossible")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // decimal(8, 2) allows values up to 999999.99. Climate_Greenhouse_Value uses
                    // the same precision.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // decimal(9, 5) keeps 5 decimals and 4 integer digits, so the largest value is
                    // 9999.99999.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12, 7) allows up to 99999.9999999. Very small values keep 7 decimal
                    // places, so 0.00000004 is stored as 0.0000000.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5, 2) caps the value at 999.99. Env_PBT_LogKow_Value uses the same
                    // range.
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    // decimal(8, 1) stores one decimal place with up to 7 integer digits
                    // (9999999.9).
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

                    // decimal(8, 4) allows up to 9999.9999 with 4 decimal places.
                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    // Nullable ints, matching the nullable Evaluation_Circ columns added in Up.
                    b.Property<int?>("Evaluation_Circ")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Circ_Contamination")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Circ_Recycling")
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

                    b.Property<int>("Evaluation_PriorityLists")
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

                    // RowVersion is a concurrency token. EF includes its original value in the
                    // WHERE clause of updates and deletes. If another writer changed the row in
                    // the meantime, no row matches and EF raises a concurrency exception. The
                    // database writes a new value on insert and on every update.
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

                    // SupplierId is a nullable Guid, so a substance may exist without a supplier.
                    // The index on it below supports the foreign-key lookup.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance", (string)null);
                });

            // This join entity links substances to H-phrase rows. Its key is an int generated on
            // add, so the same substance/phrase pair can be stored more than once; no unique index
            // prevents duplicates.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // HPhraseId is a string, nullable under #nullable disable, and the
                    // relationship below is not marked required. A link row can therefore exist
                    // without a phrase.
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

            // Relationships are configured in a separate pass after all entities and their
            // properties are declared. Each block refers to entities by name only, so the order of
            // these blocks does not matter.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // The foreign key is required and cascades: deleting a Mixture also deletes
                    // all of its MixtureSubstance rows, reached through the
                    // Mixture.MixtureSubstances collection.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() with no argument means Substance has no collection of its
                    // MixtureSubstance rows. Deleting a Substance still cascades and removes every
                    // MixtureSubstance row that references it, in any mixture.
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
                    // No IsRequired and no OnDelete is configured, and SupplierId is nullable, so
                    // the supplier relationship is optional. Supplier has no navigation back to
                    // its substances.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // Optional link to HPhrase with no inverse collection on HPhrase. No delete
                    // behavior is set here.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Required and cascading: deleting a Substance removes all of its
                    // Substance_HPhrase rows. The Substance.Substance_HPhrases collection is the
                    // inverse navigation.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // This registers the collection side of the Mixture–MixtureSubstance relationship
            // configured above.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");
                });

            // This registers the Substance_HPhrases collection, the inverse of
            // Substance_HPhrase.Substance.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
        }
    }
}
