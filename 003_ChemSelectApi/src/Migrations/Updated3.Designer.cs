using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    [DbContext(typeof(Database.ChemSelectContext))]
    [Migration("20240826051532_Updated3")]
    partial class Updated3
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This is the target model after Updated3. It is the baseline the following migration
            // is diffed against.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // This keeps the AUTO_INCREMENT convention for the int keys of the link tables.
            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            // HPhrase is reshaped in this model: risk ratings become nullable, environmental risk
            // columns are added, and phrase text moves to the HSatz columns.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The EnvRisk_* columns are nullable, so a phrase may carry no environmental
                    // rating.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // HSatz is limited to 10 characters, the same length as the Id.
                    b.Property<string>("HSatz")
                        .HasColumnType("varchar(10)");

                    // HSatzText holds at most 160 characters.
                    b.Property<string>("HSatzText")
                        .HasColumnType("varchar(160)");

                    // HSatzTextId is a separate string of up to 20 characters and is not declared
                    // as a key or foreign key.
                    b.Property<string>("HSatzTextId")
                        .HasColumnType("varchar(20)");

                    // HumanRisk_* are nullable from this model onwards. Readers must handle null
                    // instead of assuming 0.
                    b.Property<int?>("HumanRisk_CMR")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Dermal")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("HumanRisk_Other")
                        .HasColumnType("int");

                    // PcRisk is a nullable int, so the risk class is stored as a number rather
                    // than as text.
                    b.Property<int?>("PcRisk")
                        .HasColumnType("int");

                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    b.HasKey("Id");

                    b.ToTable("HPhrase", (string)null);
                });

            // Mixture now carries its own substitution evaluation and availability values, as
            // Substance does.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("ArticleNumber")
                        .HasColumnType("longtext");

                    b.Property<int?>("Evaluation_PC")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_PriorityLists")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution")
                        .HasColumnType("int");

                    // These three evaluation sub-results are nullable, so any of them can be
                    // missing while Evaluation_Substitution is set, or the other way round.
                    b.Property<int?>("Evaluation_Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Characteristics")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Regulatory")
                        .HasColumnType("int");

                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    // Remarks is widened to 1200 characters here. The same limit is used on
                    // Substance so text can move between them without truncation.
                    b.Property<string>("Remarks")
                        .HasColumnType("varchar(1200)");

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

                    // Substitution_NumberOfSubstances is stored as an input. It is not computed
                    // from the MixtureSubstance rows by the database.
                    b.Property<int?>("Substitution_NumberOfSubstances")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Regulatory")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Requirement")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Specific")
                        .HasColumnType("int");

                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture", (string)null);
                });

            // MixtureSubstance links substances to mixtures and carries the concentration of each
            // substance in a mixture.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // The Guid key makes each link row distinct. No unique index prevents the same
                    // substance from being added twice to one mixture.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) holds up to 999.999999 with six decimals. A percentage of 100
                    // fits, and so does 0.000001.
                    b.Property<decimal?>("Concentration")
                        .HasColumnType("decimal(9,6)");

                    // The Min and Max bounds are nullable and separate from Concentration. The
                    // schema does not check that Min ≤ Concentration ≤ Max.
                    b.Property<decimal?>("ConcentrationMax")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMin")
                        .HasColumnType("decimal(9,6)");

                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // Both foreign keys are indexed, so listing the substances of a mixture or the
                    // mixtures using a substance does not scan the table.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    // HPhraseId is no longer required, so a mixture link row may hold a null
                    // phrase id.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("MixtureId");

                    b.ToTable("Mixture_HPhrase", (string)null);
                });

            // The Substance columns match the earlier model except for the wider Remarks and the
            // new Substitution_NumberOfSubstances.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // varchar(12) fits the longest CAS number with its two hyphens.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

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

                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // decimal(8, 2) holds up to 999999.99.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // decimal(9, 5) holds up to 9999.99999.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    // varchar(9) fits an EC number of seven digits and two hyphens.
                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<int>("EndocrineList")
                        .HasColumnType("int");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12, 7) keeps seven decimals, up to 99999.9999999.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_Mobility_LogKoc")
                        .HasColumnType("decimal(5, 2)");

                    // decimal(8, 1) holds up to 9999999.9.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    // The decimal half-life sits next to the int one and holds up to 9999.99.
                    b.Property<decimal?>("Env_PBT_Halflife_ValueDec")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8, 4) holds up to 9999.9999.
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

                    b.Property<bool>("KmrList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("KyotoList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("MontrealList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("PBT")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("PMT")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("PopList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("ReachAnnex17List")
                        .HasColumnType("tinyint(1)");

                    // Remarks matches the 1200-character limit on Mixture.
                    b.Property<string>("Remarks")
                        .HasColumnType("varchar(1200)");

                    b.Property<int?>("Ress_CultivationConcurrency")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_CultivationStandards")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_EnergyConsumption")
                        .HasColumnType("int");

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

                    // decimal(13, 3) holds up to 9999999999.999.
                    b.Property<decimal?>("Ress_WaterConsumption_Value")
                        .HasColumnType("decimal(13, 3)");

                    b.Property<int?>("RoleId")
                        .HasColumnType("int");

                    // RowVersion remains the concurrency token. A save based on a stale copy of
                    // the row affects 0 rows and EF raises a concurrency exception.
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

                    // The substance-level count mirrors the Mixture column with the same name.
                    // Neither is derived from link rows in the schema.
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

                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UseCaseId still has no declared relationship, so the database does not check
                    // it against UseCases.
                    b.Property<Guid?>("UseCaseId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("VPVM")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    // Substance_HPhrase keeps HPhraseId required, unlike Mixture_HPhrase in this
                    // model.
                    b.Property<string>("HPhraseId")
                        .IsRequired()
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

            // UseCase is unchanged from the previous model.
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

                    // Null in an Expo_Env_* answer means unanswered, and the flag is read as a
                    // three-state value.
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

                    b.Property<bool?>("Expo_Env_3025_WasteWater")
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

                    b.Property<bool>("Expo_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Processing")
                        .HasColumnType("tinyint(1)");

                    // In this model, the Expo_Relevance_1 and _2 flags stay nullable.
                    b.Property<bool?>("Expo_Relevance_1_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_Relevance_21_Details")
                        .HasColumnType("int");

                    b.Property<int?>("Expo_Relevance_22_Details")
                        .HasColumnType("int");

                    b.Property<bool?>("Expo_Relevance_2_IsProcessAid")
                        .HasColumnType("tinyint(1)");

                    b.Property<int?>("Expo_Relevance_CommercialConsumer")
                        .HasColumnType("int");

                    b.Property<bool?>("Expo_Relevance_NoProcessing")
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

                    b.Property<string>("UseCaseName")
                        .HasColumnType("longtext");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("UseCases", (string)null);
                });

            // Two relationships make MixtureSubstance a many-to-many link with payload between
            // Mixture and Substance.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // Deleting a Mixture removes its MixtureSubstance rows, and the substances
                    // themselves remain.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Substance also cascades here, so it silently drops that substance
                    // from every mixture that uses it. WithMany() means Substance has no
                    // collection of these links.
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
                    // The phrase link is optional now that HPhraseId is nullable, and no delete
                    // behaviour is set, so EF's default for optional relationships applies.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Mixture still cascades to its phrase links.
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
                    // Supplier stays optional for substances. Removing a supplier that substances
                    // still reference is blocked by the database unless EF has already nulled the
                    // tracked dependents.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance cascades to its phrase links and, through the
                    // MixtureSubstance relationship above, to its mixture links.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Mixture now exposes both collections, MixtureSubstances and Mixture_HPhrases.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");

                    b.Navigation("Mixture_HPhrases");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
