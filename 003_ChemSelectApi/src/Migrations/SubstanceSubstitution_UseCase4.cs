/*
 * Moves the database schema forward by adding substitution and exposure columns, and back again by
 * removing them. Up appends ten nullable int columns to UseCases, and eleven nullable int columns
 * plus a non-null IsSelected flag to Substance. It also attaches a computed-value annotation to
 * Substance.RowVersion. Down drops the same twenty-two columns and takes the annotation off again,
 * so every Up step must keep a Down counterpart with the same column and table names.
 * BuildTargetModel records, by string names, the full entity model the database matches once Up
 * has run.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <summary>
    /// DbContext binds this migration to ChemSelectContext, so the EF tools apply it only for that
    /// context. The Migration ID is the string EF writes to its migrations history table once Up
    /// succeeds, and migrations run in the order their IDs sort. Changing the ID makes EF treat
    /// this as a new, unapplied migration and try to add the columns a second time.
    /// </summary>
    [DbContext(typeof(ChemSelectAPI.Database.ChemSelectContext))]
    [Migration("20231115165558_SubstanceSubstitution_UseCase4")]
    public class SubstanceSubstitution_UseCase4 : Migration
    {
        /// <summary>
        /// Steps run in the order written. Every added column except IsSelected is nullable, so
        /// rows that already exist simply read back NULL and no backfill is needed. Each column
        /// declared here reappears as a property of the same name and CLR type in BuildTargetModel,
        /// and both must stay in step.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Start of the ten UseCases additions; each is int in MySQL and int? in the UseCase
            // model. A use case saved before this migration returns null for all ten, so readers
            // must handle a missing value rather than assume zero.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountEnvironmentFormulation",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountEnvironmentProcessing",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountEnvironmentUse",
                table: "UseCases",
                type: "int",
                nullable: true);

            // The Worker_Service pair and the five Worker_Waste columns below follow the int?
            // pattern already used by the Worker_Formulation, Worker_Processing, Worker_Usage and
            // Worker_UsageWithIntegration groups in the UseCase model. The spelling Szenario is
            // the real column name, and any SQL or mapping must use it exactly.
            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Service_Szenario",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Service_UseAsConsumer",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Waste_Aerosol",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Waste_ClosedProcess",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Waste_Manual",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Waste_Mechanical",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Waste_Temperature",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Old and new descriptions agree on type, nullability and the row-version flag, so the
            // only change is the ComputedColumn value-generation annotation. That annotation tells
            // the MySQL provider the database, not the application, produces RowVersion. Because
            // there is no OldAnnotation, the column had no such annotation before this step.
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

            // The first of four Substance evaluation columns for the substitution topic. They sit
            // beside the existing Evaluation_* int? columns in the Substance model and, like them,
            // allow null for a substance not yet rated.
            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Availability",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Characteristics",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Evaluation_Substitution_Regulatory",
                table: "Substance",
                type: "int",
                nullable: true);

            // Unlike every other column in this migration, IsSelected is NOT NULL, so existing
            // Substance rows need a value when it is added. defaultValue false supplies one,
            // giving every existing substance tinyint(1) 0. Without it, adding the column to a
            // filled table could not give those rows a value.
            migrationBuilder.AddColumn<bool>(
                name: "IsSelected",
                table: "Substance",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Seven nullable int inputs for the substitution topic are added to Substance here.
            // They match the Substitution_* int? properties in the Substance model below, and rows
            // saved earlier hold null in all of them.
            migrationBuilder.AddColumn<int>(
                name: "Substitution_Availability",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_ChemicalProperties",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Integration",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_NumberOfSubstances",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Regulatory",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Requirement",
                table: "Substance",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Substitution_Specific",
                table: "Substance",
                type: "int",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up. Dropping a column discards its data, so rolling back past this migration
        /// loses every substitution rating, selection flag and new exposure value. Running Up again
        /// brings the columns back empty, with IsSelected false for all rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropColumn must name the same column and table as its AddColumn in Up. A name
            // that does not exist makes MySQL reject the ALTER TABLE, which stops the rollback
            // partway.
            migrationBuilder.DropColumn(
                name: "Expo_AmountEnvironmentFormulation",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_AmountEnvironmentProcessing",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_AmountEnvironmentUse",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Service_Szenario",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Service_UseAsConsumer",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Waste_Aerosol",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Waste_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Waste_Manual",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Waste_Mechanical",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Waste_Temperature",
                table: "UseCases");

            // The twelve Substance drops begin here and mirror the Substance additions in Up one
            // for one.
            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Availability",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Characteristics",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Evaluation_Substitution_Regulatory",
                table: "Substance");

            // Dropping IsSelected removes the NOT NULL column together with its false default.
            migrationBuilder.DropColumn(
                name: "IsSelected",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_Availability",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_ChemicalProperties",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_Integration",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_NumberOfSubstances",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_Regulatory",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_Requirement",
                table: "Substance");

            migrationBuilder.DropColumn(
                name: "Substitution_Specific",
                table: "Substance");

            // Mirrors the RowVersion step in Up. Here OldAnnotation describes the column as it
            // stands before the rollback, with ComputedColumn. Because there is no Annotation
            // call, the column keeps no value-generation annotation afterwards. It changes a
            // different column from the drops above, so running it last does not affect them.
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
        /// Describes every entity, column type, key, index and relationship the database has after
        /// Up, using entity and property names as strings rather than CLR types. Because it does
        /// not touch the entity classes, later edits to those classes leave this recorded state
        /// unchanged. Entity and property blocks come first and relationships follow, so each
        /// foreign key binds to a property already declared with its column type.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 64 matches MySQL's identifier limit; EF shortens any generated
            // table, index or key name longer than that.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // HPhrase rows are keyed by a string Id of at most 10 characters. The key has no
            // ValueGeneratedOnAdd, so the application must supply every Id, and a duplicate Id
            // fails on insert.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The EnvRisk_* and HumanRisk_* columns, and PcRisk, are nullable int, so a
                    // phrase can leave any risk category unset.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // The text columns are varchar with fixed limits of 10, 160 and 20 characters,
                    // so longer values do not fit and must be shortened before saving.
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

                    // The string Id is the primary key, and the HPhraseId columns in
                    // Mixture_HPhrase and Substance_HPhrase refer to it.
                    b.HasKey("Id");

                    b.ToTable("HPhrase");
                });

            // Mixture keeps its own evaluation scores and owner fields, and reaches its substances
            // and hazard phrases through the join entities below.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    // Guid keys with ValueGeneratedOnAdd get a new Guid from EF when an entity is
                    // added without one. They are stored as char(36) text, such as the
                    // 36-character hyphenated form of the Guid.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<int?>("Evaluation_PC")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_PriorityLists")
                        .HasColumnType("int");

                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    // RoleId and UserId are non-null, so every mixture must carry both; the
                    // default Guid is accepted by the type.
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture");
                });

            // MixtureSubstance links one Mixture to one Substance and carries the concentration
            // values for that pairing. The same substance can appear in many mixtures, and the
            // model sets no uniqueness on the pair.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) keeps six digits after the point and three before it, so the
                    // largest value is 999.999999. For example, 12.5 is stored as 12.500000, and
                    // extra fractional digits are rounded by MySQL.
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

                    // Both foreign key columns are indexed, so looking up all substances of a
                    // mixture, or all mixtures containing a substance, need not scan the whole
                    // table.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            // Mixture_HPhrase links a mixture to a hazard phrase through its own int surrogate key
            // rather than a composite key.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    // An int key with ValueGeneratedOnAdd maps to an auto-increment column in
                    // MySQL, so the database assigns Id on insert.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // HPhraseId is a nullable varchar(10) matching HPhrase.Id, so a link row may
                    // exist without a phrase.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("MixtureId");

                    b.ToTable("Mixture_HPhrase");
                });

            // Substance is the widest entity: it holds list-membership flags, the raw inputs for
            // each topic (Circ, Climate, Env, Expo, Ress, Substitution) and the Evaluation_*
            // results built from them.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // CAS and EC are capped at 12 and 9 characters; longer values do not fit the
                    // column.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    // The bool list flags are non-null tinyint(1), so every substance stores 0 or
                    // 1 and none can be left unknown.
                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // The Circ_Integrated_* and Circ_ProcessAid_* columns are non-null int, unlike
                    // most later rating columns, so every substance must hold a number for them.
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

                    b.Property<bool>("Circ_Recycling_NotPossible")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // Climate values pair a nullable int rating with a nullable decimal
                    // measurement. decimal(8, 2) allows up to 999999.99, for example 1234.5 stored
                    // as 1234.50.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // decimal(9, 5) keeps five fractional digits with four before the point, so
                    // 0.000123 is stored as 0.00012 after rounding.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // The aquatic toxicity values use decimal(12, 7), which allows up to
                    // 99999.9999999 and so holds very small concentrations such as 0.0000015.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5, 2) caps the half-life at 999.99. decimal(8, 1) below holds a BCF
                    // value up to 9999999.9, and decimal(8, 4) holds the PBT toxicity value up to
                    // 9999.9999.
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

                    // Env_PBT_Halflife_Value is int, unlike the other *_Value columns, so
                    // fractional half-lives cannot be stored here.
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

                    b.Property<int?>("Evaluation_Expo_Consumer")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Expo_Environment")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Expo_Worker")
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

                    b.Property<int?>("Evaluation_PriorityLists")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_Energy")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_RawMaterial")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Ress_Water")
                        .HasColumnType("int");

                    // These four Evaluation_Substitution* properties and the seven Substitution_*
                    // ones further down are the columns created in Up. If they were removed here
                    // but kept in the entity classes, the next migration would try to add them
                    // again.
                    b.Property<int?>("Evaluation_Substitution")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Characteristics")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Regulatory")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_ConcentrationMixture")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_ConcentrationProduct")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Dustiness")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_EnvironmentStabilityAir")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_VapourPressure")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_WaterSolubility")
                        .HasColumnType("int");

                    b.Property<int?>("HH_Endokrin_Properties")
                        .HasColumnType("int");

                    // IsChanged and IsSelected are both non-null flags. In the database,
                    // IsSelected starts as false for rows that existed before this migration,
                    // because of the default given in Up.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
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

                    // RowVersion is a concurrency token that the database fills on insert and
                    // update. EF adds its last known value to the WHERE clause of each UPDATE and
                    // DELETE, and reads the new value back afterwards. If another writer changed
                    // the row first, no row matches and EF throws DbUpdateConcurrencyException
                    // instead of overwriting that change.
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

                    b.Property<int?>("Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_ChemicalProperties")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Integration")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_NumberOfSubstances")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Regulatory")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Requirement")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Specific")
                        .HasColumnType("int");

                    // SupplierId is the optional foreign key to Supplier configured further down;
                    // null means the substance has no supplier.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UseCaseId is a plain nullable column: this model sets no relationship or
                    // index on it, so the database does not check that it names an existing
                    // UseCases row.
                    b.Property<Guid?>("UseCaseId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    // The Guid Id is the primary key; SupplierId gets an index for the Supplier
                    // relationship.
                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            // Substance_HPhrase has the same shape as Mixture_HPhrase, pointing at a substance
            // instead of a mixture.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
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

            // Supplier ratings are non-null int, so each supplier stores a number for worker,
            // social and environment responsibility. UserId ties the row to an owner.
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

            // The UseCase entity is mapped to the table UseCases, and its int? exposure ratings
            // include the ten columns created in Up.
            modelBuilder.Entity("ChemSelectLib.DbModel.UseCase", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<int?>("Expo_AmountConsumer")
                        .HasColumnType("int");

                    // The three Expo_AmountEnvironment* columns added by this migration sit
                    // between the existing Expo_AmountConsumer and Expo_AmountReachRegistration
                    // ratings.
                    b.Property<int?>("Expo_AmountEnvironmentFormulation")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_AmountEnvironmentProcessing")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_AmountEnvironmentUse")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_AmountReachRegistration")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_AmountWorkingPlace")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_AmountWorkingPlaceFormulation")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_ConsumerFrequencyOfUsage")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Consumer_Service_Properties")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Consumer_UsageWithIntegration_Properties")
                        .HasColumnType("int");

                    // The Expo_Env_* flags are bool?, stored as nullable tinyint(1), so each has
                    // three states: true, false or unanswered (null).
                    b.Property<bool?>("Expo_Env_1900_Professional")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_1910_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_1920_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2000_Environment")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2010_WasteWater")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2020_Environment")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2030_ProfessionalUser")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2040_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2050_ClosedProcess")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2060_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_2070_ClosedProcess")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3002_Consumer")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3010_Inside")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3020_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3030_Environment")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3040_ProfessionalUser")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3050_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3060_ClosedProcess")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3070_Temperature")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3080_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3090_ClosedProcess")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_3100_Temperature")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4002_ProfessionalUse")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4010_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4020_Temperature")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4030_Water")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4040_ClosedProcess")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_4050_DustTemperature")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5002_Environment")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5010_Interior")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5020_Bound")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5030_WaterIntensive")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5040_WaterTemporarily")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5050_Bound")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_5060_WaterIntensive")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6002_Reuse")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6010_DangerousWaste")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6020_Recycling")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6030_DisposalChannel")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6040_Paper")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("Expo_Env_6050_GlasMetal")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_EnvironmentStabilityAir")
                        .HasColumnType("int");

                    // These exposure stage flags are non-null bool, so every use case records each
                    // stage as on or off.
                    b.Property<bool>("Expo_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Processing")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Relevance_1_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_Relevance_21_Details")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Relevance_22_Details")
                        .HasColumnType("int");

                    b.Property<bool>("Expo_Relevance_2_IsProcessAid")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_Relevance_CommercialConsumer")
                        .HasColumnType("int");

                    b.Property<bool>("Expo_Service")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Use")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_UseIntegration")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Waste")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_WorkerFrequencyOfUsage")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Formulation_Aerosol")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Formulation_ClosedProcess")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Formulation_Manual")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Formulation_Mechanical")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Formulation_Temperature")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Laboratory")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Processing_Aerosol")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Processing_ClosedProcess")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Processing_Manual")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Processing_Mechanical")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Processing_Temperature")
                        .HasColumnType("int");

                    // The Service and Waste worker ratings below are the new UseCases columns from
                    // Up. They are int? like the other Expo_Worker_* groups, so null means not
                    // rated.
                    b.Property<int?>("Expo_Worker_Service_Szenario")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Service_UseAsConsumer")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_UsageWithIntegration_Aerosol")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_UsageWithIntegration_ClosedProcess")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_UsageWithIntegration_Manual")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_UsageWithIntegration_Mechanical")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_UsageWithIntegration_Temperature")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Usage_Aerosol")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Usage_ClosedProcess")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Usage_Manual")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Usage_Mechanical")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Usage_Temperature")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Waste_Aerosol")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Waste_ClosedProcess")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Waste_Manual")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Waste_Mechanical")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Worker_Waste_Temperature")
                        .HasColumnType("int");

                    // UseCaseName is longtext, so unlike the varchar(500) names of Mixture,
                    // Substance and Supplier it has no short length cap.
                    b.Property<string>("UseCaseName")
                        .HasColumnType("longtext");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // The table name is plural while the others are singular; raw SQL and the
                    // migration steps above must use UseCases.
                    b.ToTable("UseCases");
                });

            // Relationships are declared after all entity blocks. Calling Entity again with the
            // same name extends the entity already defined above rather than creating a second
            // one.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // The required link to Mixture with Cascade means deleting a Mixture row also
                    // deletes its MixtureSubstance rows. MixturesSubstances is the inverse
                    // collection on Mixture.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The Substance side also cascades but has no inverse collection (WithMany
                    // without a name). Deleting a Substance therefore removes every mixture entry
                    // that uses it, even though Substance exposes no navigation to those rows.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany()
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Mixture");

                    b.Navigation("Substance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    // This relationship is optional and names no OnDelete, so EF's default for
                    // optional relationships applies. The database does not cascade deletes of an
                    // HPhrase, and EF sets HPhraseId to null only on link rows it is tracking.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Mixture cascades to its Mixture_HPhrase rows, which appear on
                    // Mixture as the Mixture_HPhrases collection.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("Mixture_HPhrases")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Mixture");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    // Optional link from Substance to Supplier through SupplierId with the default
                    // delete behaviour. Supplier has no collection back to its substances.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // Same optional, non-cascading link to HPhrase as in Mixture_HPhrase.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance cascades to its Substance_HPhrase rows, which appear as
                    // the Substance_HPhrases collection.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Declares the collection navigations on the principal side; their names must match
            // those passed to WithMany above.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");

                    b.Navigation("Mixture_HPhrases");
                });

            // Substance exposes only Substance_HPhrases as a collection; its MixtureSubstance
            // relationship was declared without one.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
