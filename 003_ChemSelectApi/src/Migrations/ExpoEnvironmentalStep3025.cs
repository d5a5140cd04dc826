/*
 * Adds one nullable boolean column, Expo_Env_3025_WasteWater, to the UseCases table when the
 * schema moves forward, and drops it again when the schema is rolled back. EF Core runs Up when
 * applying the migration and Down when reverting past it. The attributes bind it to
 * ChemSelectContext and give the identifier that orders it among the other migrations.
 * BuildTargetModel does not touch the database. It describes the entity model as it stands once
 * the column exists: each table's columns and MySQL types, keys, indexes and relationships for
 * HPhrase, Mixture, the two phrase link tables, MixtureSubstance, Substance, Supplier and UseCase.
 * The column name has to match in all three methods, or the schema and the recorded model
 * disagree.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20250908111437_ExpoEnvironmentalStep3025")]
    public class ExpoEnvironmentalStep3025 : Migration
    {
        /// <summary>
        /// Because the column is nullable, MySQL can add it to a table that already holds rows
        /// without needing a default value. Every existing UseCases row then reads NULL, which the
        /// bool? property maps to null rather than false. The tinyint(1) type is the same storage
        /// the other boolean columns of this table use.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The name and table here must stay identical to the UseCase property in
            // BuildTargetModel and to the DropColumn call in Down. Renaming only one of them
            // leaves the model describing a column the database does not have.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_3025_WasteWater",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by removing the single column. Any values written to it since Up ran are
        /// lost. Running Up again recreates the column with NULL in every row and does not restore
        /// them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only this column is dropped. The other UseCases columns and their data stay as they
            // are.
            migrationBuilder.DropColumn(
                name: "Expo_Env_3025_WasteWater",
                table: "UseCases");
        }

        /// <summary>
        /// Describes the full model after Up has run, for EF Core's migration machinery to read.
        /// Nothing in this method executes DDL, so editing it changes no table. It only changes
        /// what EF believes the schema looks like at this migration.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 64 matches MySQL's limit on the length of table, column, index
            // and key names. EF shortens any name it generates that would exceed 64 characters.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.8")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // This Pomelo extension makes auto-increment the default value-generation strategy for
            // integer key columns. The Guid keys below are not affected by it.
            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            // H-phrase lookup rows use a natural string key that is never generated, so whoever
            // inserts a row must supply its Id. Mixture_HPhrase and Substance_HPhrase point to
            // this table through their HPhraseId columns.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    // The key is limited to 10 characters. The HPhraseId columns in both link
                    // tables use the same varchar(10) width, so any stored key fits in them.
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The risk columns are int?, giving nullable columns. A row can therefore
                    // carry no rating at all in a category, which is distinct from a rating of
                    // zero.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // The string columns are nullable because the file disables nullable reference
                    // types and none is marked required. Their widths cap what fits: 10 characters
                    // for HSatz, 160 for HSatzText and 20 for HSatzTextId.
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

                    // Serie holds at most 3 characters.
                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    b.HasKey("Id");

                    b.ToTable("HPhrase");
                });

            // The Guid key is generated when the entity is added. char(36) stores it in the
            // hyphenated text form, which is 32 hex digits plus 4 hyphens.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // longtext has no declared length limit, unlike the varchar columns here.
                    // MySQL cannot index such a column in full without a prefix length.
                    b.Property<string>("ArticleNumber")
                        .HasColumnType("longtext");

                    // The Evaluation_ and Substitution_ columns are nullable ints, so a mixture
                    // can be stored before any of these ratings is filled in.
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

                    // Non-nullable bool properties become NOT NULL columns. When an entity leaves
                    // them unset, EF writes false.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
                        .HasColumnType("tinyint(1)");

                    // The name allows up to 500 characters and the remarks up to 1200.
                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    b.Property<string>("Remarks")
                        .HasColumnType("varchar(1200)");

                    // RoleId is NOT NULL on Mixture, while Substance declares its RoleId as
                    // nullable.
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

                    // Mixture carries a nullable SupplierId, but no relationship to Supplier is
                    // configured for Mixture in this model. The column therefore gets no foreign
                    // key constraint and no index from it.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UserId is a plain required Guid column. No relationship in this model ties
                    // it to another table.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture");
                });

            // Link rows between Mixture and Substance have their own Guid key. Nothing in this
            // model declares the MixtureId and SubstanceId pair unique.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) keeps six digits after the point and three before it, so the
                    // largest value is 999.999999. For example, 12.5 is stored as 12.500000. A
                    // value of 1000 or more does not fit, and digits beyond the sixth decimal are
                    // not kept. The same range applies to ConcentrationMin and ConcentrationMax.
                    b.Property<decimal?>("Concentration")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMax")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMin")
                        .HasColumnType("decimal(9,6)");

                    // Both foreign key columns are required Guids, matching the IsRequired
                    // relationships configured further down.
                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // Each foreign key column gets its own index, which MySQL's InnoDB engine
                    // needs in order to enforce the foreign key constraints.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            // The H-phrase link table for mixtures uses an integer surrogate key instead of a
            // Guid.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // Marks the int key as a MySQL AUTO_INCREMENT column, so the database assigns
                    // Id on insert and EF reads it back afterwards.
                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    // HPhraseId is a nullable string, so a link row can exist without a phrase.
                    // This matches the optional HPhrase relationship configured later.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("MixtureId");

                    b.ToTable("Mixture_HPhrase");
                });

            // Substance is the widest table. Its columns fall into list flags, circularity,
            // climate, environment, evaluation, exposure, resource and substitution groups, each
            // identified by its name prefix.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    // RowVersion is an optimistic concurrency token. EF puts the value it last
                    // read into the WHERE clause of each UPDATE and DELETE. If another writer
                    // changed the row in between, zero rows match and SaveChanges throws
                    // DbUpdateConcurrencyException. ValueGeneratedOnAddOrUpdate means EF expects
                    // the database to supply the value and reads it back after each insert or
                    // update. timestamp(6) gives microsecond precision.
                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    // The Guid key is generated on add and stored as 36-character text, the same
                    // as on Mixture and Supplier.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // CAS allows 12 characters and EC 9. Longer identifiers do not fit these
                    // columns.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // Unlike the nullable Evaluation_ columns, the Circ_ ratings are non-nullable
                    // ints, so each Substance row must hold a number for every one of them. A
                    // rating left unset is written as 0.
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

                    // Circ_Recycling_NotPossible is a NOT NULL flag that is stored as false unless
                    // it is set.
                    b.Property<bool>("Circ_Recycling_NotPossible")
                        .HasColumnType("tinyint(1)");

                    // Each climate aspect pairs an int? category with a separately stored decimal
                    // value.
                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // decimal(8,2) holds at most 999999.99. For example, 1234.567 keeps only two
                    // decimals.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // decimal(9,5) gives five decimals and four integer digits, so the largest
                    // value is 9999.99999.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    // EndocrineList is a NOT NULL int, unlike the boolean list flags around it
                    // such as ClpList and Endokrin.
                    b.Property<int>("EndocrineList")
                        .HasColumnType("int");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12,7) holds up to 99999.9999999. Its seven decimals keep small
                    // figures such as 0.0000123 exactly.
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5,2) allows three integer digits, so the largest value is 999.99.
                    // The log Koc and log Kow columns share this range.
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_Mobility_LogKoc")
                        .HasColumnType("decimal(5, 2)");

                    // decimal(8,1) allows up to 9999999.9 with a single decimal.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    // The half-life exists both as an int and as a decimal(6,2) column. A value
                    // such as 12.75 fits only the decimal one, whose largest value is 9999.99.
                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_Halflife_ValueDec")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8,4) allows up to 9999.9999.
                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    // All Evaluation_ columns on Substance are nullable ints, so a rating can be
                    // absent independently of the others.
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

                    // Several Expo_ columns here, such as Expo_AmountConsumer and
                    // Expo_AmountWorkingPlace, also exist on UseCase under the same names. They
                    // are separate columns in two tables, and no relationship in this model links
                    // the two.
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

                    // The state and list flags from here on are NOT NULL tinyint(1) columns.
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

                    b.Property<string>("Remarks")
                        .HasColumnType("varchar(1200)");

                    b.Property<int?>("Ress_CultivationConcurrency")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_CultivationStandards")
                        .HasColumnType("int");

                    b.Property<int?>("Ress_EnergyConsumption")
                        .HasColumnType("int");

                    // decimal(10,3) allows up to 9999999.999.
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

                    // decimal(13,3) allows up to 9999999999.999, three integer digits more than
                    // the energy value above.
                    b.Property<decimal?>("Ress_WaterConsumption_Value")
                        .HasColumnType("decimal(13, 3)");

                    // RoleId is nullable on Substance but required on Mixture.
                    b.Property<int?>("RoleId")
                        .HasColumnType("int");

                    b.Property<bool>("SinList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("StrukturverwandtList")
                        .HasColumnType("tinyint(1)");

                    // The substance name is capped at 500 characters, the same width as the
                    // mixture and supplier names.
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

                    // SupplierId is optional. It is the only foreign key column Substance declares
                    // a relationship for, which is configured further down.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // UseCaseId is a nullable Guid with no relationship to UseCase configured in
                    // this model. It therefore gets neither a foreign key constraint nor an index.
                    b.Property<Guid?>("UseCaseId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("VPVM")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("Id");

                    // This index backs the optional Supplier relationship on SupplierId.
                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            // The H-phrase link table for substances follows the same shape as Mixture_HPhrase: an
            // auto-increment int key, a nullable phrase key and a required Guid owner key.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // The int key is an AUTO_INCREMENT column, so its value comes from the
                    // database on insert.
                    MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("Substance_HPhrase");
                });

            // Supplier rows have a generated Guid key. Substance refers to them through its
            // optional SupplierId.
            modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The three responsibility ratings are NOT NULL ints, so each supplier row
                    // stores a number for each of them, defaulting to 0 when left unset.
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

            // The table name is the plural UseCases, unlike the other tables. Up and Down address
            // the table by exactly this name.
            modelBuilder.Entity("ChemSelectLib.DbModel.UseCase", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // The exposure amount and frequency columns are nullable ints, so a use case
                    // can leave any of them empty.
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

                    // The Expo_Env_ columns are nullable booleans, which gives three states: null
                    // when not answered, true and false.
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

                    // This is the property added by Up. Its CLR type bool?, column type tinyint(1)
                    // and nullability here must match the AddColumn call.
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

                    // Expo_EnvironmentStabilityAir is a nullable int, stored separately from the
                    // column of the same name on Substance.
                    b.Property<int?>("Expo_EnvironmentStabilityAir")
                        .HasColumnType("int");

                    // The Expo_ stage and relevance flags declared as bool are NOT NULL, unlike
                    // the nullable Expo_Env_ answers above them.
                    b.Property<bool>("Expo_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Processing")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Relevance_1_Formulation")
                        .HasColumnType("tinyint(1)");

                    // The relevance detail fields are nullable ints, so a use case can flag a
                    // relevance while leaving its details unset.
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

                    // All Expo_Worker_ columns are nullable ints, one per stage and handling
                    // combination, so each can be left unanswered.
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

                    // UseCaseName is longtext with no length cap, unlike the varchar names on the
                    // other entities.
                    b.Property<string>("UseCaseName")
                        .HasColumnType("longtext");

                    // UserId is a required Guid with no relationship configured to another table
                    // in this model.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("UseCases");
                });

            // A second Entity call for an entity already configured above adds to that same
            // entity. Here it contributes the relationships, after every entity's properties have
            // been declared.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // Deleting a Mixture cascades to its MixtureSubstance rows. IsRequired keeps
                    // MixtureId NOT NULL, so a link row cannot outlive its mixture.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // WithMany() without a name gives Substance no collection back to these rows.
                    // Deleting a Substance also cascades here, so a link row disappears when
                    // either side is deleted.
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
                    // The phrase side is optional, matching the nullable HPhraseId. No delete
                    // behavior is given here, so EF's default for an optional relationship
                    // applies.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Mixture cascades to its H-phrase link rows, which are reached
                    // from Mixture through Mixture_HPhrases.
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
                    // A Substance may have no Supplier because SupplierId is nullable. No delete
                    // behavior is set here, so EF's default for an optional relationship applies.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // As with mixtures, the phrase reference is optional and its delete behavior
                    // is left at EF's default.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Deleting a Substance cascades to its Substance_HPhrase rows, which Substance
                    // reaches through its Substance_HPhrases collection.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Declares the two collection navigations on Mixture that pair with the
            // MixtureSubstance and Mixture_HPhrase relationships configured above.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");

                    b.Navigation("Mixture_HPhrases");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    // Substance exposes only its H-phrase links as a collection. The
                    // MixtureSubstance relationship was configured without an inverse collection.
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
