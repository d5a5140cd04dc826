/*
 * Adds a required boolean KmrList column to the Substance table, with existing rows set to false,
 * and drops it again when the migration is rolled back. Up and Down are the two directions EF Core
 * runs a migration in, so Down has to undo exactly what Up creates to bring the schema back to its
 * prior shape. BuildTargetModel describes the whole model as it stands once Up has run. It covers
 * eight entity types with their keys, indexes and MySQL column types, then the foreign-key
 * relationships and navigations that link Mixture, Substance, HPhrase and Supplier rows. The
 * KmrList entry in that model must agree with the column Up creates.
 */
namespace ChemSelectAPI.Migrations;

using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

/// <inheritdoc />
[DbContext(typeof(ChemSelectContext))]
[Migration("20240927152737_KMR-List")]
public class KMRList : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is NOT NULL, so the default of false is what lets this ALTER succeed on a
        // Substance table that already holds rows: each existing substance gets false instead of
        // breaking the constraint. tinyint(1) is the type the model uses for every bool property,
        // and it matches the KmrList entry in BuildTargetModel below.
        migrationBuilder.AddColumn<bool>(
            name: "KmrList",
            table: "Substance",
            type: "tinyint(1)",
            nullable: false,
            defaultValue: false);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every stored KmrList value. Running Up again afterwards
        // brings the column back only with the default false, not with the earlier data.
        migrationBuilder.DropColumn(
            name: "KmrList",
            table: "Substance");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.8")
            .HasAnnotation("Relational:MaxIdentifierLength", 64);

        // Makes AUTO_INCREMENT the model-wide value-generation strategy for generated integer
        // keys. The two link tables below repeat it explicitly on their int Id.
        MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

        // HPhrase is keyed by a varchar(10) string with no value generation, so each row must be
        // inserted with its Id already set. The HPhraseId foreign keys in Mixture_HPhrase and
        // Substance_HPhrase use the same varchar(10) type, which keeps key and foreign-key columns
        // alike.
        modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
            {
                b.Property<string>("Id")
                    .HasColumnType("varchar(10)");

                // This and the other EnvRisk, HumanRisk and PcRisk columns are nullable int, so an
                // HPhrase row can leave any of them as NULL rather than zero. Code reading them
                // has to handle a missing value separately from 0.
                b.Property<int?>("EnvRisk_AquaToxAndOzone")
                    .HasColumnType("int");

                b.Property<int?>("EnvRisk_Hormone")
                    .HasColumnType("int");

                b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                    .HasColumnType("int");

                b.Property<int?>("EnvRisk_PMT")
                    .HasColumnType("int");

                // The varchar lengths are hard limits in the database. For example, an HSatzText
                // of 161 characters doesn't fit varchar(160), and MySQL either rejects or
                // truncates it depending on its SQL mode.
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

                // The string Id is the primary key, so two HPhrase rows with the same Id can't
                // coexist and a duplicate insert fails.
                b.HasKey("Id");

                // Passing a null schema leaves the table in the database the connection targets.
                // MySQL has no schemas apart from databases.
                b.ToTable("HPhrase", (string)null);
            });

        modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
            {
                // With ValueGeneratedOnAdd on a Guid key, EF supplies a new Guid when an entity is
                // added without one. char(36) stores it as hyphenated text: 32 hex digits plus 4
                // hyphens is 36 characters.
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("char(36)");

                // longtext has no practical length cap, unlike the varchar columns. MySQL can only
                // index such a column with a prefix length.
                b.Property<string>("ArticleNumber")
                    .HasColumnType("longtext");

                // The Evaluation and Substitution ints on Mixture are nullable, so each can be
                // NULL. Several of the same names also appear on Substance with the same types.
                b.Property<int?>("Evaluation_PC")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_PriorityLists")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Availability")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Characteristics")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Regulatory")
                    .HasColumnType("int");

                // IsChanged and IsSelected are non-nullable bools, so each Mixture row stores 0 or
                // 1 for them and never NULL.
                b.Property<bool>("IsChanged")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("IsSelected")
                    .HasColumnType("tinyint(1)");

                b.Property<string>("MixtureName")
                    .HasColumnType("varchar(500)");

                // RoleId is a required int here but nullable on Substance. Code that reads RoleId
                // only has to handle null on the Substance side.
                b.Property<int>("RoleId")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Availability")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_ChemicalProperties")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_ComplexityDispensability")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_ComplexityPurpose")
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

                // No relationship or index is configured for this nullable SupplierId in this
                // model, unlike Substance.SupplierId. The database therefore keeps no foreign-key
                // check on it.
                b.Property<Guid?>("SupplierId")
                    .HasColumnType("char(36)");

                // UserId is a required Guid with no relationship in the model, so the database
                // stores any value without checking that it refers to a row. Supplier and UseCase
                // declare UserId the same way.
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

                // decimal(9,6) keeps 9 digits, 6 of them after the point, so the largest value is
                // 999.999999. A value like 12.3456789 is rounded to 12.345679 when stored, and
                // 1000 or more is out of range. The same bounds hold for ConcentrationMax and
                // ConcentrationMin, all three of which may be NULL.
                b.Property<decimal?>("Concentration")
                    .HasColumnType("decimal(9,6)");

                b.Property<decimal?>("ConcentrationMax")
                    .HasColumnType("decimal(9,6)");

                b.Property<decimal?>("ConcentrationMin")
                    .HasColumnType("decimal(9,6)");

                // MixtureId and SubstanceId are both required. Each gets its own index below, so
                // the links for one mixture or for one substance can be found through an index. No
                // unique index covers the pair, so the schema itself accepts the same substance
                // twice in one mixture.
                b.Property<Guid>("MixtureId")
                    .HasColumnType("char(36)");

                b.Property<Guid>("SubstanceId")
                    .HasColumnType("char(36)");

                // The Guid Id is the only key. The link rows are identified by it and not by the
                // MixtureId and SubstanceId pair.
                b.HasKey("Id");

                b.HasIndex("MixtureId");

                b.HasIndex("SubstanceId");

                b.ToTable("MixtureSubstance", (string)null);
            });

        modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
            {
                // Unlike the Guid-keyed tables, this link table uses an int key that the database
                // assigns.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                // Marks Id as an AUTO_INCREMENT column, so the database hands out 1, 2, 3 and so
                // on. Inserts leave Id unset, and EF reads the assigned value back after
                // SaveChanges.
                MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                // HPhraseId has no IsRequired, so the column is nullable. This matches the
                // optional HPhrase relationship configured further down, so a link row may point
                // to no HPhrase.
                b.Property<string>("HPhraseId")
                    .HasColumnType("varchar(10)");

                b.Property<Guid>("MixtureId")
                    .HasColumnType("char(36)");

                b.HasKey("Id");

                // Both foreign-key columns are indexed, so lookups from either side, such as all
                // mixtures that use one HPhrase, can use an index.
                b.HasIndex("HPhraseId");

                b.HasIndex("MixtureId");

                b.ToTable("Mixture_HPhrase", (string)null);
            });

        // Substance mixes nullable ints, which may be NULL, with non-nullable ints and bools,
        // which are stored in every row. The Circ_Integrated and Circ_ProcessAid ints below are
        // non-nullable, so a substance saved without setting them gets the C# default 0. The
        // Climate, Env, Evaluation, Expo, Ress and Substitution ints may be NULL.
        modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("char(36)");

                // CAS is capped at 12 characters and EC, further down, at 9. Longer values don't
                // fit the column.
                b.Property<string>("CAS")
                    .HasColumnType("varchar(12)");

                // CMR and the other bool flags on Substance, such as CandidateList, ClpList,
                // KmrList and PopList, are non-nullable tinyint(1). Each one is 0 or 1 with no
                // NULL state.
                b.Property<bool>("CMR")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("CandidateList")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("CandidateListUser")
                    .HasColumnType("tinyint(1)");

                // Non-nullable int, so the column has no NULL state. The other Circ_Integrated and
                // Circ_ProcessAid columns are declared the same way.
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

                b.Property<int>("Circ_ProcessAid_MixedWithOtherSubstances")
                    .HasColumnType("int");

                b.Property<int>("Circ_ProcessAid_Recycling")
                    .HasColumnType("int");

                b.Property<int>("Circ_ProcessAid_Separation")
                    .HasColumnType("int");

                // Circ_Recycling_NotPossible is the only bool among the Circ columns. It sits
                // beside the int Circ values.
                b.Property<bool>("Circ_Recycling_NotPossible")
                    .HasColumnType("tinyint(1)");

                // Each Climate category has a nullable int column paired with a nullable decimal
                // _Value column, and either can be NULL on its own.
                b.Property<int?>("Climate_CO2")
                    .HasColumnType("int");

                // decimal(8,2) allows 6 digits before the point and 2 after, so the maximum is
                // 999999.99. For example, 1234.567 is stored as 1234.57. Climate_Greenhouse_Value
                // uses the same type.
                b.Property<decimal?>("Climate_CO2_Value")
                    .HasColumnType("decimal(8, 2)");

                b.Property<int?>("Climate_Greenhouse")
                    .HasColumnType("int");

                b.Property<decimal?>("Climate_Greenhouse_Value")
                    .HasColumnType("decimal(8, 2)");

                b.Property<int?>("Climate_OzoneDepletion")
                    .HasColumnType("int");

                // decimal(9,5) leaves 4 digits before the point, so the maximum is 9999.99999.
                // Values of 10000 or more are out of range.
                b.Property<decimal?>("Climate_OzoneDepletion_Value")
                    .HasColumnType("decimal(9, 5)");

                b.Property<bool>("ClpList")
                    .HasColumnType("tinyint(1)");

                b.Property<string>("EC")
                    .HasColumnType("varchar(9)");

                b.Property<bool>("Endokrin")
                    .HasColumnType("tinyint(1)");

                // decimal(12,7) leaves 5 integer digits, so the maximum is 99999.9999999. The
                // acute and chronic values share this range.
                b.Property<decimal?>("Env_Aquatox_Acute_Value")
                    .HasColumnType("decimal(12, 7)");

                b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                    .HasColumnType("decimal(12, 7)");

                b.Property<int?>("Env_Endokrin")
                    .HasColumnType("int");

                b.Property<bool>("Env_IsAnorganic")
                    .HasColumnType("tinyint(1)");

                // decimal(5,2) caps the value at 999.99. Env_Mobility_LogKoc and
                // Env_PBT_LogKow_Value use the same type.
                b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                    .HasColumnType("decimal(5, 2)");

                b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                    .HasColumnType("int");

                b.Property<decimal?>("Env_Mobility_LogKoc")
                    .HasColumnType("decimal(5, 2)");

                // decimal(8,1) keeps one decimal place, so 12.34 is stored as 12.3, and the
                // maximum is 9999999.9.
                b.Property<decimal?>("Env_PBT_BCF_Value")
                    .HasColumnType("decimal(8, 1)");

                b.Property<int?>("Env_PBT_Degradability")
                    .HasColumnType("int");

                b.Property<int?>("Env_PBT_Halflife")
                    .HasColumnType("int");

                // The int Env_PBT_Halflife_Value can't hold fractions. A value such as 12.5 fits
                // only the decimal(6,2) Env_PBT_Halflife_ValueDec below, whose maximum is 9999.99.
                b.Property<int?>("Env_PBT_Halflife_Value")
                    .HasColumnType("int");

                b.Property<decimal?>("Env_PBT_Halflife_ValueDec")
                    .HasColumnType("decimal(6, 2)");

                b.Property<decimal?>("Env_PBT_LogKow_Value")
                    .HasColumnType("decimal(5, 2)");

                b.Property<int?>("Env_PBT_Properties")
                    .HasColumnType("int");

                // decimal(8,4) gives four decimal places with at most 4 integer digits, so the
                // maximum is 9999.9999.
                b.Property<decimal?>("Env_PBT_Toxicity_Value")
                    .HasColumnType("decimal(8, 4)");

                b.Property<int?>("Env_PMT_Properties")
                    .HasColumnType("int");

                // The Evaluation columns on Substance are all nullable int. The model places no
                // range or relation between a group value such as Evaluation_Env and its parts
                // such as Evaluation_Env_AquaTox.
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

                b.Property<int?>("Evaluation_Env_PBT")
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

                b.Property<int?>("Evaluation_Substitution")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Availability")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Characteristics")
                    .HasColumnType("int");

                b.Property<int?>("Evaluation_Substitution_Regulatory")
                    .HasColumnType("int");

                // The Expo_Amount columns are nullable int. UseCase declares several with the same
                // names, but this model places no link between them.
                b.Property<int?>("Expo_AmountConsumer")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentFormulation")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentProcessing")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentProcessingConsumerProduct")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentUse")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentUseEmissionReduction")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountWorkingPlace")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountWorkingPlaceFormulation")
                    .HasColumnType("int");

                b.Property<int?>("Expo_ConcentrationMixture")
                    .HasColumnType("int");

                b.Property<int?>("Expo_ConcentrationProduct")
                    .HasColumnType("int");

                b.Property<int?>("Expo_Dustiness")
                    .HasColumnType("int");

                b.Property<int?>("Expo_EnvironmentStabilityAir")
                    .HasColumnType("int");

                b.Property<int?>("Expo_GasRelease")
                    .HasColumnType("int");

                b.Property<int?>("Expo_VapourPressure")
                    .HasColumnType("int");

                b.Property<int?>("Expo_WaterSolubility")
                    .HasColumnType("int");

                b.Property<int?>("HH_Endokrin_Properties")
                    .HasColumnType("int");

                b.Property<bool>("IsChanged")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("IsGas")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("IsSelected")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("IsSolid")
                    .HasColumnType("tinyint(1)");

                // This is the column Up adds. It is declared here as a non-nullable bool, so the
                // model after this migration matches the altered Substance table.
                b.Property<bool>("KmrList")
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

                // decimal(10,3) allows values up to 9999999.999. A fourth decimal place is rounded
                // away, so 1.2345 is stored as 1.235 in MySQL's decimal rounding.
                b.Property<decimal?>("Ress_EnergyConsumption_Value")
                    .HasColumnType("decimal(10, 3)");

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

                // decimal(13,3) allows values up to 9999999999.999, the widest range of the
                // Substance decimals.
                b.Property<decimal?>("Ress_WaterConsumption_Value")
                    .HasColumnType("decimal(13, 3)");

                // Nullable here, unlike the required RoleId on Mixture, so a substance may have no
                // role value.
                b.Property<int?>("RoleId")
                    .HasColumnType("int");

                // RowVersion is an optimistic concurrency token. EF includes its original value in
                // the WHERE clause of each UPDATE and DELETE of a Substance. If another write
                // changed it in between, no row matches and SaveChanges throws
                // DbUpdateConcurrencyException. Because the value is generated on add and update,
                // EF reads the new timestamp back after each save. timestamp(6) keeps microsecond
                // precision.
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

                b.Property<int?>("Substitution_ComplexityDispensability")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_ComplexityPurpose")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_ComplexityPurposeMixture")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Integration")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_NumberOfSubstances")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Reason")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Regulatory")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Requirement")
                    .HasColumnType("int");

                b.Property<int?>("Substitution_Specific")
                    .HasColumnType("int");

                // SupplierId is nullable, indexed below and used as the foreign key of the
                // optional Supplier relationship configured at the end of the model.
                b.Property<Guid?>("SupplierId")
                    .HasColumnType("char(36)");

                // UseCaseId is a nullable Guid with no relationship in this model, so the database
                // doesn't check it against the UseCases table.
                b.Property<Guid?>("UseCaseId")
                    .HasColumnType("char(36)");

                b.Property<Guid>("UserId")
                    .HasColumnType("char(36)");

                b.Property<bool>("VPVB")
                    .HasColumnType("tinyint(1)");

                b.HasKey("Id");

                b.HasIndex("SupplierId");

                b.ToTable("Substance", (string)null);
            });

        // This link table has the same shape as Mixture_HPhrase, with an AUTO_INCREMENT int key, a
        // nullable HPhraseId and a required owner Id.
        modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                // Id is assigned by MySQL AUTO_INCREMENT on insert and read back by EF after
                // saving.
                MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                b.Property<string>("HPhraseId")
                    .HasColumnType("varchar(10)");

                b.Property<Guid>("SubstanceId")
                    .HasColumnType("char(36)");

                b.HasKey("Id");

                b.HasIndex("HPhraseId");

                b.HasIndex("SubstanceId");

                b.ToTable("Substance_HPhrase", (string)null);
            });

        // Supplier has no collection of substances in the model. Substance points to it through
        // SupplierId, and the relationship below uses WithMany() without a navigation name.
        modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("char(36)");

                // The three Responsibility ints are non-nullable, so a supplier saved without them
                // stores 0.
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

        // This entity maps to the table "UseCases", the only plural table name in the model. Raw
        // SQL against it must use that name.
        modelBuilder.Entity("ChemSelectLib.DbModel.UseCase", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("char(36)");

                b.Property<int?>("Expo_AmountConsumer")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentFormulation")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentProcessing")
                    .HasColumnType("int");

                b.Property<int?>("Expo_AmountEnvironmentUse")
                    .HasColumnType("int");

                // Expo_AmountReachRegistration is declared only on UseCase, not on Substance.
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

                // The Expo_Env columns are nullable bools, so each has three states (NULL, 0 or
                // 1). The Expo_Formulation and Expo_Relevance bools further down are non-nullable
                // and have only two.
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

                b.Property<bool?>("Expo_Env_2011_ReleaseAir")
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

                // This is a non-nullable bool, so every UseCase row stores 0 or 1 here.
                b.Property<bool>("Expo_Formulation")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("Expo_Processing")
                    .HasColumnType("tinyint(1)");

                b.Property<bool>("Expo_Relevance_1_Formulation")
                    .HasColumnType("tinyint(1)");

                // Nullable int. Only the _21_ and _22_ details and the CommercialConsumer
                // relevance are ints, while the other Expo_Relevance members are required bools.
                b.Property<int?>("Expo_Relevance_21_Details")
                    .HasColumnType("int");

                b.Property<int?>("Expo_Relevance_22_Details")
                    .HasColumnType("int");

                b.Property<bool>("Expo_Relevance_2_IsProcessAid")
                    .HasColumnType("tinyint(1)");

                b.Property<int?>("Expo_Relevance_CommercialConsumer")
                    .HasColumnType("int");

                b.Property<bool>("Expo_Relevance_NoProcessing")
                    .HasColumnType("tinyint(1)");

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

                // The Expo_Worker columns are all nullable int. They are grouped by step
                // (Formulation, Processing, UsageWithIntegration, Usage, Waste) and within each
                // step by the same five suffixes.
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

                // UseCaseName is longtext with no length cap, unlike SubstanceName and
                // MixtureName, which are varchar(500).
                b.Property<string>("UseCaseName")
                    .HasColumnType("longtext");

                b.Property<Guid>("UserId")
                    .HasColumnType("char(36)");

                b.HasKey("Id");

                b.ToTable("UseCases", (string)null);
            });

        // A second Entity call for a type already declared adds its relationships to the same
        // entity type. Properties and relationships are set up in two passes.
        modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
            {
                // This is a required relationship with cascade delete. Deleting a Mixture deletes
                // its MixtureSubstance rows, both in the database through ON DELETE CASCADE and
                // for tracked entities in EF. The name "MixtureSubstances" pairs with the
                // collection declared on Mixture at the end.
                b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                    .WithMany("MixtureSubstances")
                    .HasForeignKey("MixtureId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Deleting a Substance also removes every MixtureSubstance row that refers to it.
                // WithMany() without a name means Substance has no collection of these links.
                b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                    .WithMany()
                    .HasForeignKey("SubstanceId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Declares the reference navigations on the link entity that the two HasOne calls
                // above introduced.
                b.Navigation("Mixture");

                b.Navigation("Substance");
            });

        modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
            {
                // An optional relationship with no OnDelete given gets EF Core's ClientSetNull
                // default. The database foreign key doesn't cascade, so deleting an HPhrase that
                // link rows still reference fails in the database. EF only sets HPhraseId to null
                // on link rows it is tracking.
                b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                    .WithMany()
                    .HasForeignKey("HPhraseId");

                // This is required and cascades, so deleting a Mixture removes its Mixture_HPhrase
                // rows. The HPhrase rows themselves stay.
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
                // Optional with the ClientSetNull default. A Supplier that substances still
                // reference can't be deleted in the database until their SupplierId is cleared,
                // and EF does that only for tracked substances.
                b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                    .WithMany()
                    .HasForeignKey("SupplierId");

                b.Navigation("Supplier");
            });

        modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
            {
                // This is the same optional HPhrase link as for mixtures, so a Substance_HPhrase
                // row may have a NULL HPhraseId.
                b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                    .WithMany()
                    .HasForeignKey("HPhraseId");

                // This is required and cascades, so deleting a Substance removes its
                // Substance_HPhrase rows along with the MixtureSubstance rows above.
                b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                    .WithMany("Substance_HPhrases")
                    .HasForeignKey("SubstanceId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("HPhrase");

                b.Navigation("Substance");
            });

        // Declares the collection navigations on Mixture whose names the WithMany calls above
        // refer to. Renaming one side without the other breaks the pairing.
        modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
            {
                b.Navigation("MixtureSubstances");

                b.Navigation("Mixture_HPhrases");
            });

        // Substance_HPhrases is the only collection declared on Substance. Its MixtureSubstance
        // links were configured without an inverse navigation.
        modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
            {
                b.Navigation("Substance_HPhrases");
            });
#pragma warning restore 612, 618
    }
}
