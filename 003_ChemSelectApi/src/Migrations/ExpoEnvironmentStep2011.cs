/*
 * Adds one nullable boolean column, Expo_Env_2011_ReleaseAir, to the UseCases table, and removes
 * it again on rollback. EF Core runs Up when the migration is applied and Down when the database
 * is taken back past it, so the two must stay exact inverses. BuildTargetModel describes the whole
 * model as it stands once Up has run. EF compares against that description, not the current entity
 * classes, to know what state this migration leaves behind. The identifier in the Migration
 * attribute fixes where this step falls in the ordered list EF applies, and the DbContext
 * attribute ties it to ChemSelectContext.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using ChemSelectAPI.Database;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20240904211642_ExpoEnvironmentStep2011")]
    public class ExpoEnvironmentStep2011 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing UseCases rows need no default and simply hold
            // NULL, which reads back as null in the bool? property declared for it in
            // BuildTargetModel. tinyint(1) is how MySQL stores a boolean, with 0 and 1 mapping to
            // false and true. Changing nullable here without changing that bool? entry would leave
            // the model description out of step with the table.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2011_ReleaseAir",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it. The name and table must match
            // Up exactly; otherwise the rollback targets a column Up never created and the drop
            // fails.
            migrationBuilder.DropColumn(
                name: "Expo_Env_2011_ReleaseAir",
                table: "UseCases");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.8")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Sets the MySQL provider's model-wide default so that integer keys marked as
            // generated on add become AUTO_INCREMENT columns; the int keys of Mixture_HPhrase and
            // Substance_HPhrase depend on it.
            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            // HPhrase's key is a string that is not generated on add, so the application must
            // supply each Id before insert, and a duplicate Id violates the primary key.
            // Mixture_HPhrase and Substance_HPhrase point at this key through HPhraseId columns of
            // the same varchar(10) type.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The risk columns here are int? and map to nullable int columns, so a row may
                    // leave any of them unset.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // Values longer than the declared varchar length are rejected or cut off by
                    // MySQL, depending on its SQL mode, because the limit lives only in the column
                    // type.
                    b.Property<string>("HSatz")
                        .HasColumnType("varchar(10)");

                    // HSatzText allows up to 160 characters and HSatzTextId up to 20, under the
                    // same length rule.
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

                    // Serie holds at most three characters.
                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    // Id alone is the key. Nothing here makes HSatz unique, so two rows may carry
                    // the same HSatz under different Ids.
                    b.HasKey("Id");

                    b.ToTable("HPhrase");
                });

            // Mixture uses a Guid key marked as generated on add, so EF assigns a Guid when a new
            // Mixture is added. char(36) holds the Guid's text form: 32 hex digits plus four
            // hyphens.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // longtext has no length cap here, unlike the varchar columns, and MySQL
                    // cannot index it in full.
                    b.Property<string>("ArticleNumber")
                        .HasColumnType("longtext");

                    // The Evaluation_* columns are nullable ints, so a mixture row can exist
                    // before any evaluation is stored.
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

                    // IsChanged and IsSelected are non-nullable, so every row holds a value, and a
                    // new entity left unset saves false.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
                        .HasColumnType("tinyint(1)");

                    // MixtureName allows up to 500 characters.
                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    // RoleId is a required int on Mixture but an int? on Substance, so a Substance
                    // row may have no role while a Mixture row always has one.
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    // The Substitution_* columns are nullable ints, like the Evaluation_* columns.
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

                    // SupplierId on Mixture is a plain nullable column. Unlike
                    // Substance.SupplierId, no relationship or index is declared for it below, so
                    // the database does not check it against Supplier.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UserId is required but tied to no entity in this model, so it is stored as
                    // given, without a foreign key.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture");
                });

            // MixtureSubstance links a Mixture to a Substance under its own Guid key rather than a
            // composite key of the two ids.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) keeps six digits after the point and three before it, so the
                    // largest value is 999.999999. For example, 100.5 is stored as 100.500000,
                    // while 1000 is out of range. ConcentrationMax and ConcentrationMin below use
                    // the same type.
                    b.Property<decimal?>("Concentration")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMax")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMin")
                        .HasColumnType("decimal(9,6)");

                    // Both foreign keys are non-nullable Guids. Together with IsRequired in the
                    // relationships below, every link row must name an existing Mixture and an
                    // existing Substance.
                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // The two indexes are non-unique and serve lookups from either side. They do
                    // not stop the same Mixture and Substance pair from being linked twice.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            // Mixture_HPhrase uses an int key numbered by the database rather than a Guid.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // Marks Id as an AUTO_INCREMENT column: MySQL assigns the number on insert,
                    // and EF reads it back into the entity after SaveChanges.
                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    // HPhraseId is a nullable string, and the relationship below is not marked
                    // required, so a row may exist without an HPhrase.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    // MixtureId is required and cascades from Mixture, as configured further down.
                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("MixtureId");

                    b.ToTable("Mixture_HPhrase");
                });

            // Substance is the widest entity in the model. Many of its columns are nullable ints
            // or decimals, while its boolean flags and Circ_* scores are required.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // Twelve characters fit the longest CAS number form, up to ten digits plus two
                    // hyphens; 7732-18-5, for example, takes nine.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    // The list and property flags are non-nullable, so each Substance row stores
                    // true or false for every one of them.
                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // The Circ_* scores are required ints, unlike the nullable Evaluation_*
                    // values, so a new Substance saves 0 for any score left unset.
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

                    b.Property<bool>("Circ_Recycling_NotPossible")
                        .HasColumnType("tinyint(1)");

                    // Each Climate_* score has a matching _Value decimal. decimal(8, 2) allows up
                    // to 999999.99.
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

                    // decimal(9, 5) keeps five decimal places, so the range tops out at
                    // 9999.99999, and a value such as 0.00012 keeps all its digits.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    // An EC number is written as groups of 3, 3 and 1 digits joined by two
                    // hyphens, nine characters in all, as in 200-001-8.
                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12, 7) gives five integer digits and seven decimals, up to
                    // 99999.9999999.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5, 2) caps the value at 999.99. The same type is used for
                    // Env_Mobility_LogKoc and Env_PBT_LogKow_Value below.
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_Mobility_LogKoc")
                        .HasColumnType("decimal(5, 2)");

                    // decimal(8, 1) stores one decimal place, up to 9999999.9.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    // Both an int and a decimal(6, 2) half-life value exist. The decimal one
                    // reaches 9999.99, and a third decimal place cannot be kept.
                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_Halflife_ValueDec")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8, 4) allows four decimals and values up to 9999.9999.
                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    // The Evaluation_* results on Substance are nullable ints, so a substance may
                    // lack any of them.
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

                    // Several Expo_* names here, such as Expo_AmountConsumer, also appear on
                    // UseCase. The two tables store them separately, and no relationship between
                    // them is declared in this model.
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

                    // IsChanged, IsGas, IsSelected, IsSolid and the list flags that follow are
                    // non-nullable booleans.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsGas")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSolid")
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

                    // decimal(10, 3) stores up to 9999999.999.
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

                    // decimal(13, 3) stores up to 9999999999.999, ten integer digits.
                    b.Property<decimal?>("Ress_WaterConsumption_Value")
                        .HasColumnType("decimal(13, 3)");

                    b.Property<int?>("RoleId")
                        .HasColumnType("int");

                    // RowVersion is the only concurrency token in this model. Because it is
                    // generated on add and on update, EF never sends a value for it and reads the
                    // new one back after each save. On update, EF adds the value it originally
                    // loaded to the WHERE clause. If another writer changed the row first, no row
                    // matches and SaveChanges throws DbUpdateConcurrencyException. timestamp(6)
                    // keeps microseconds.
                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    b.Property<bool>("SinList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("StrukturverwandtList")
                        .HasColumnType("tinyint(1)");

                    // SubstanceName allows up to 500 characters.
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

                    // SupplierId is the optional foreign key to Supplier configured below, and it
                    // is indexed.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UseCaseId is a nullable Guid with no relationship or index declared in this
                    // model, so the database does not check it against UseCases.
                    b.Property<Guid?>("UseCaseId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    // Besides the key, SupplierId gets an index. MySQL needs one on a foreign key
                    // column, and it also serves lookups by supplier.
                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            // Substance_HPhrase has the same shape as Mixture_HPhrase, with SubstanceId in place
            // of MixtureId.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // Id gets the same AUTO_INCREMENT handling as Mixture_HPhrase.Id.
                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    // This nullable HPhraseId matches the optional HPhrase relationship declared
                    // below.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("Substance_HPhrase");
                });

            // Supplier has a Guid key generated on add and three required int responsibility
            // scores.
            modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The responsibility scores are non-nullable, so each saves 0 when left unset.
                    b.Property<int>("ResponsibilityEnvironment")
                        .HasColumnType("int");

                    b.Property<int>("ResponsibilitySocial")
                        .HasColumnType("int");

                    b.Property<int>("ResponsibilityWorker")
                        .HasColumnType("int");

                    // SupplierName allows up to 500 characters.
                    b.Property<string>("SupplierName")
                        .HasColumnType("varchar(500)");

                    // UserId is required but linked to no entity here.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Supplier");
                });

            // UseCase maps to the table UseCases, plural unlike the other tables. Up and Down name
            // this table directly, so renaming it would mean changing both.
            modelBuilder.Entity("ChemSelectLib.DbModel.UseCase", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The Expo_Amount* inputs are nullable ints.
                    b.Property<int?>("Expo_AmountConsumer")
                        .HasColumnType("int");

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

                    // The Expo_Env_* answers are all bool? mapped to nullable tinyint(1), so each
                    // can be true, false or unset.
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

                    // This is the property for the column Up adds. It must stay bool? with
                    // tinyint(1); otherwise the next migration EF derives would try to alter the
                    // column.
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

                    // Expo_EnvironmentStabilityAir is a nullable int here, as it is on Substance.
                    b.Property<int?>("Expo_EnvironmentStabilityAir")
                        .HasColumnType("int");

                    // Expo_Formulation through Expo_Waste, and the boolean Expo_Relevance_* flags,
                    // are required, unlike the Expo_Env_* answers, so a row without an explicit
                    // value stores false.
                    b.Property<bool>("Expo_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Processing")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Relevance_1_Formulation")
                        .HasColumnType("tinyint(1)");

                    // The Expo_Relevance_*_Details and CommercialConsumer values are nullable
                    // ints, so they may stay unset while the related flag is false.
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

                    // Usage frequency is a nullable int, like the consumer frequency above.
                    b.Property<int?>("Expo_WorkerFrequencyOfUsage")
                        .HasColumnType("int");

                    // The Expo_Worker_* scores follow a stage name and then one of Aerosol,
                    // ClosedProcess, Manual, Mechanical or Temperature, and all are nullable ints.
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

                    // The Service and Laboratory fields sit outside that pattern but are nullable
                    // ints too.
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

                    // UseCaseName is longtext with no length cap, unlike the varchar(500) names of
                    // the other entities.
                    b.Property<string>("UseCaseName")
                        .HasColumnType("longtext");

                    // UserId is required and, as elsewhere, has no relationship.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("UseCases");
                });

            // A second Entity call for a type already described adds the relationships to the
            // properties declared above rather than replacing them.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // The required cascade means deleting a Mixture makes the database delete its
                    // MixtureSubstance rows. MixtureSubstances is the collection on Mixture that
                    // lists them.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() has no name, so Substance has no collection of these link rows.
                    // Deleting a Substance still cascades and removes every MixtureSubstance row
                    // that uses it.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany()
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the Mixture and Substance reference properties, which EF fills
                    // when related data is loaded.
                    b.Navigation("Mixture");

                    b.Navigation("Substance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    // This link is optional and has no OnDelete, so EF's default for optional
                    // links applies: the database foreign key does not cascade. Deleting an
                    // HPhrase that rows still reference therefore fails, unless EF has those rows
                    // loaded and sets their HPhraseId to null first.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Mixture cascades to its Mixture_HPhrase rows. The collection name
                    // matches the Mixture_HPhrases navigation declared on Mixture at the end of
                    // this method.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("Mixture_HPhrases")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers both reference navigations so the linked HPhrase and Mixture can
                    // be loaded with a row.
                    b.Navigation("HPhrase");

                    b.Navigation("Mixture");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    // The Supplier link is optional with the same default delete behaviour.
                    // Removing a Supplier that Substances still point at fails in the database,
                    // unless those Substances are loaded and EF clears their SupplierId.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // This is the same optional HPhrase link as for Mixture_HPhrase, with no
                    // cascade from HPhrase.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance cascades to its Substance_HPhrase rows through the
                    // Substance_HPhrases collection.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the HPhrase and Substance reference navigations on each link row.
                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Declares the collection navigations on Mixture named in the WithMany calls above;
            // the names here must match those given there.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");

                    b.Navigation("Mixture_HPhrases");
                });

            // Substance_HPhrases matches the WithMany name in the Substance_HPhrase relationship,
            // giving Substance its one collection of link rows.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
