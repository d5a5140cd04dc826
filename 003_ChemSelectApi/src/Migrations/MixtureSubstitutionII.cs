/*
 * Adds three nullable int columns to the Mixture table and re-issues the Substance RowVersion
 * column with a MySQL computed-column annotation. Down drops those columns and removes that
 * annotation, in reverse order. The DbContext and Migration attributes bind the class to
 * ChemSelectContext and give the id that EF Core sorts migrations by and records in its history
 * table once Up succeeds. BuildTargetModel never touches the database: it describes every entity,
 * column type, key, index and relationship as they stand after Up, and EF Core reads it as this
 * migration's target model. Up and Down must stay mirror images so a rollback restores the earlier
 * schema.
 */
using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20240521105444_MixtureSubstitutionII")]
    public class MixtureSubstitutionII : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The type, nullability and row-version flag are identical on the new and old side, so
            // the only change here is the ComputedColumn value-generation annotation. That
            // annotation tells the MySQL provider the database fills RowVersion itself, which
            // matches the ValueGeneratedOnAddOrUpdate setting on Substance.RowVersion in the
            // target model below. Stored values are not converted, since timestamp(6) is kept on
            // both sides.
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

            // Nullable with no default value, so existing Mixture rows simply receive NULL and the
            // ALTER needs no backfill. The column maps to the int? property declared for Mixture
            // in BuildTargetModel, so readers must treat NULL as "not set" rather than 0.
            migrationBuilder.AddColumn<int>(
                name: "Substitution_ComplexityDispensability",
                table: "Mixture",
                type: "int",
                nullable: true);

            // Same shape as the column above: nullable int, no default, existing rows get NULL.
            // Substance already carries a column with this exact name and type, so after Up both
            // tables hold a value of this kind.
            migrationBuilder.AddColumn<int>(
                name: "Substitution_ComplexityPurpose",
                table: "Mixture",
                type: "int",
                nullable: true);

            // Third and last Mixture column added by Up. Substance has a column with the same name
            // and type, but its Evaluation_Substitution_Regulatory column has no Mixture
            // counterpart in the target model.
            migrationBuilder.AddColumn<int>(
                name: "Substitution_Regulatory",
                table: "Mixture",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down runs Up's steps backwards: the three Mixture columns go first, then the
            // RowVersion annotation. Dropping a column discards whatever values it held, so a
            // rollback after data has been entered loses those values for good.
            migrationBuilder.DropColumn(
                name: "Substitution_ComplexityDispensability",
                table: "Mixture");

            // Drops the second added column. Its values are lost in the same way as the column
            // above.
            migrationBuilder.DropColumn(
                name: "Substitution_ComplexityPurpose",
                table: "Mixture");

            // Drops the last of the three columns Up added. After this, Mixture matches its shape
            // from before this migration.
            migrationBuilder.DropColumn(
                name: "Substitution_Regulatory",
                table: "Mixture");

            // Mirrors the RowVersion call in Up, but the ComputedColumn annotation now sits on the
            // old side only. The column therefore goes back to its state without that
            // value-generation annotation, while its type, nullability and row-version flag stay
            // unchanged.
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
            // MaxIdentifierLength 64 matches MySQL's limit on identifier length. EF Core shortens
            // any key, index or foreign-key name it derives beyond 64 characters so that the
            // generated DDL stays valid.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Entity types are named by their full CLR type name as a string, so this model is
            // built without referencing the entity classes. Each string must still equal the real
            // type name for EF Core to match the two.
            modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", b =>
                {
                    // The string key has no ValueGeneratedOnAdd, so callers must set Id before
                    // inserting. Both link tables reference it through HPhraseId columns declared
                    // with the same varchar(10) width.
                    b.Property<string>("Id")
                        .HasColumnType("varchar(10)");

                    // The risk columns on this entity are int?, so a phrase can store NULL in a
                    // category, which is distinct from a stored 0.
                    b.Property<int?>("EnvRisk_AquaToxAndOzone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_Hormone")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PBTAndLongRangeTransport")
                        .HasColumnType("int");

                    b.Property<int?>("EnvRisk_PMT")
                        .HasColumnType("int");

                    // MySQL enforces these varchar widths. A value longer than the declared
                    // length, for example 161 characters in HSatzText, is rejected in strict SQL
                    // mode and truncated otherwise.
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

                    // At most three characters.
                    b.Property<string>("Serie")
                        .HasColumnType("varchar(3)");

                    // Id is the only key. No index is declared on any other column of this table.
                    b.HasKey("Id");

                    b.ToTable("HPhrase");
                });

            // Mixture is the principal of two required, cascading relationships configured further
            // down, one with MixtureSubstance and one with Mixture_HPhrase.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    // Because of ValueGeneratedOnAdd, EF Core assigns a new Guid when an entity is
                    // added while Id is still Guid.Empty. char(36) holds its text form: 32 hex
                    // digits plus 4 hyphens = 36 characters.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // longtext has no practical length limit, unlike the varchar(500) used for
                    // MixtureName.
                    b.Property<string>("ArticleNumber")
                        .HasColumnType("longtext");

                    // The evaluation columns are nullable ints, so a mixture that has not been
                    // rated keeps NULL here.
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

                    // These are non-nullable bools stored as tinyint(1) with values 0 or 1. A new
                    // entity therefore starts as false.
                    b.Property<bool>("IsChanged")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsSelected")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("MixtureName")
                        .HasColumnType("varchar(500)");

                    // Non-nullable here, while the RoleId on Substance is int?. Every Mixture row
                    // needs a value, and an unset CLR int arrives as 0.
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_ChemicalProperties")
                        .HasColumnType("int");

                    // One of the three columns added by Up. Listing it here keeps the target model
                    // in agreement with the schema once Up has run.
                    b.Property<int?>("Substitution_ComplexityDispensability")
                        .HasColumnType("int");

                    // Second column added by Up.
                    b.Property<int?>("Substitution_ComplexityPurpose")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Integration")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_NumberOfSubstances")
                        .HasColumnType("int");

                    // Third column added by Up.
                    b.Property<int?>("Substitution_Regulatory")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Requirement")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_Specific")
                        .HasColumnType("int");

                    // No relationship is configured for Mixture.SupplierId in this model. Unlike
                    // Substance.SupplierId, it therefore gets no foreign key and no index.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // Plain Guid column with no relationship or index declared, so the database
                    // does not check it against any other table.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.ToTable("Mixture");
                });

            // Link entity between Mixture and Substance. Both foreign keys are required, and each
            // one cascades on delete.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // decimal(9,6) allows 3 digits before the point and 6 after, so the largest
                    // value is 999.999999. For example, 12.5 is stored as 12.500000, and any extra
                    // decimal places are rounded to six.
                    b.Property<decimal?>("Concentration")
                        .HasColumnType("decimal(9,6)");

                    // The three concentration columns are independent nullable values, so a row
                    // can hold one value, a minimum and maximum, all three, or none.
                    b.Property<decimal?>("ConcentrationMax")
                        .HasColumnType("decimal(9,6)");

                    b.Property<decimal?>("ConcentrationMin")
                        .HasColumnType("decimal(9,6)");

                    // Non-nullable Guid, so every row must point at an existing Mixture through
                    // the required relationship below.
                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // Both indexes back the foreign keys declared further down. MySQL needs an
                    // index on each foreign-key column, and the index also speeds up lookups by
                    // mixture or substance.
                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    // An int key with ValueGeneratedOnAdd becomes an auto-increment column in
                    // MySQL. Callers leave Id at 0 and read the database-assigned value back after
                    // SaveChanges.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // A nullable string with no IsRequired, so a link row may exist with no
                    // phrase. Its relationship to HPhrase is optional.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    // Required Guid tying each row to its owning Mixture.
                    b.Property<Guid>("MixtureId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("MixtureId");

                    b.ToTable("Mixture_HPhrase");
                });

            // The widest entity in the model. Apart from navigations, it relates only to Supplier
            // and to its own Substance_HPhrase rows.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // Fixed upper widths: 12 characters here and 9 for EC. Longer input fails in
                    // strict SQL mode.
                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

                    b.Property<bool>("CMR")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("CandidateListUser")
                        .HasColumnType("tinyint(1)");

                    // Unlike most rating columns, the Circ_* ints are non-nullable. An unset value
                    // is stored as 0 rather than NULL.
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

                    // The climate data comes in pairs: a nullable int rating plus a decimal
                    // measured value, and the two can be null independently.
                    b.Property<int?>("Climate_CO2")
                        .HasColumnType("int");

                    // decimal(8,2) allows 6 integer and 2 fractional digits, so the largest value
                    // is 999999.99.
                    b.Property<decimal?>("Climate_CO2_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_Greenhouse")
                        .HasColumnType("int");

                    b.Property<decimal?>("Climate_Greenhouse_Value")
                        .HasColumnType("decimal(8, 2)");

                    b.Property<int?>("Climate_OzoneDepletion")
                        .HasColumnType("int");

                    // decimal(9,5) allows 4 integer and 5 fractional digits, so the largest value
                    // is 9999.99999.
                    b.Property<decimal?>("Climate_OzoneDepletion_Value")
                        .HasColumnType("decimal(9, 5)");

                    b.Property<bool>("ClpList")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

                    b.Property<bool>("Endokrin")
                        .HasColumnType("tinyint(1)");

                    // decimal(12,7) allows 5 integer and 7 fractional digits, so the largest value
                    // is 99999.9999999 (the same as the chronic value below).
                    b.Property<decimal?>("Env_Aquatox_Acute_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<decimal?>("Env_Aquatox_Chronic_Value")
                        .HasColumnType("decimal(12, 7)");

                    b.Property<int?>("Env_Endokrin")
                        .HasColumnType("int");

                    b.Property<bool>("Env_IsAnorganic")
                        .HasColumnType("tinyint(1)");

                    // decimal(5,2) allows only 3 integer digits, so the largest value is 999.99
                    // (the same as Env_Mobility_LogKoc and Env_PBT_LogKow_Value).
                    b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_LongRangeTransport_Proof_Model")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_Mobility_LogKoc")
                        .HasColumnType("decimal(5, 2)");

                    // decimal(8,1) allows 7 integer digits and 1 fractional digit, so the largest
                    // value is 9999999.9.
                    b.Property<decimal?>("Env_PBT_BCF_Value")
                        .HasColumnType("decimal(8, 1)");

                    b.Property<int?>("Env_PBT_Degradability")
                        .HasColumnType("int");

                    b.Property<int?>("Env_PBT_Halflife")
                        .HasColumnType("int");

                    // Two half-life value columns exist side by side: this whole-number int, and a
                    // decimal(6,2) one below whose largest value is 9999.99. Each is nullable and
                    // set on its own.
                    b.Property<int?>("Env_PBT_Halflife_Value")
                        .HasColumnType("int");

                    b.Property<decimal?>("Env_PBT_Halflife_ValueDec")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<decimal?>("Env_PBT_LogKow_Value")
                        .HasColumnType("decimal(5, 2)");

                    b.Property<int?>("Env_PBT_Properties")
                        .HasColumnType("int");

                    // decimal(8,4) allows 4 integer and 4 fractional digits, so the largest value
                    // is 9999.9999.
                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
                        .HasColumnType("int");

                    // The Evaluation_* columns are nullable ratings, so NULL and 0 remain distinct
                    // states.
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

                    b.Property<int?>("Evaluation_Substitution")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Evaluation_Substitution_Characteristics")
                        .HasColumnType("int");

                    // Present on Substance only. Mixture has no column of this name, even after
                    // Up.
                    b.Property<int?>("Evaluation_Substitution_Regulatory")
                        .HasColumnType("int");

                    // Many of these Expo_* names also appear as columns on UseCase, so the two
                    // tables hold values of the same names separately.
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

                    // Non-nullable flags stored as tinyint(1). They default to false on a new
                    // entity.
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

                    // decimal(10,3) allows 7 integer and 3 fractional digits, so the largest value
                    // is 9999999.999.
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

                    // decimal(13,3) allows 10 integer and 3 fractional digits, so the largest
                    // value is 9999999999.999.
                    b.Property<decimal?>("Ress_WaterConsumption_Value")
                        .HasColumnType("decimal(13, 3)");

                    // Nullable here, while Mixture.RoleId is non-nullable.
                    b.Property<int?>("RoleId")
                        .HasColumnType("int");

                    // A concurrency token that the database generates on add or update. EF Core
                    // sends no value for it on insert or update, reads the stored value back, and
                    // puts the original value in the WHERE clause of each UPDATE and DELETE. If no
                    // row matches, SaveChanges throws DbUpdateConcurrencyException.
                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    b.Property<bool>("SinList")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("StrukturverwandtList")
                        .HasColumnType("tinyint(1)");

                    // Limited to 500 characters, the same width as MixtureName and SupplierName.
                    b.Property<string>("SubstanceName")
                        .HasColumnType("varchar(500)");

                    b.Property<int?>("Substitution_Availability")
                        .HasColumnType("int");

                    b.Property<int?>("Substitution_ChemicalProperties")
                        .HasColumnType("int");

                    // The same name and type as the column Up adds to Mixture.
                    // Substitution_ComplexityPurposeMixture and Substitution_Reason below have no
                    // Mixture counterpart.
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

                    // The optional foreign key to Supplier configured further down, backed by the
                    // SupplierId index declared below.
                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    // No relationship to UseCase is configured in this model, so this column
                    // carries neither a foreign key nor an index.
                    b.Property<Guid?>("UseCaseId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.Property<bool>("VPVB")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("Id");

                    // The only secondary index on Substance. It serves the Supplier foreign key.
                    b.HasIndex("SupplierId");

                    b.ToTable("Substance");
                });

            // Link entity from Substance to HPhrase, with the same shape as Mixture_HPhrase: an
            // auto-increment int key, an optional phrase and a required owner.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // A nullable varchar(10) that matches the width of HPhrase.Id, so any phrase
                    // key fits. Leaving it NULL leaves the link row without a phrase.
                    b.Property<string>("HPhraseId")
                        .HasColumnType("varchar(10)");

                    b.Property<Guid>("SubstanceId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("HPhraseId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("Substance_HPhrase");
                });

            // Substance.SupplierId points at this entity. Mixture's SupplierId column has no
            // relationship to it in this model.
            modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    // These Responsibility ints are non-nullable, so an unset value is stored as
                    // 0.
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

            // Holds per-use-case exposure answers. This model configures no relationship from
            // UseCase to any other entity.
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

                    // Present on UseCase only. Substance has no column of this name.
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

                    // The Expo_Env_* flags are bool?, so each has three states: true, false, and
                    // NULL when no answer has been stored.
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

                    // Unlike the Expo_Env_* flags, these Expo_* switches are non-nullable and
                    // default to false.
                    b.Property<bool>("Expo_Formulation")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Processing")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Expo_Relevance_1_Formulation")
                        .HasColumnType("tinyint(1)");

                    // Nullable int details beside the boolean relevance flags. A NULL here is
                    // independent of the flag's value.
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

                    // The Expo_Worker_* values are nullable ints, so each scenario can stay unset
                    // without using 0.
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

                    // longtext, with no width limit.
                    b.Property<string>("UseCaseName")
                        .HasColumnType("longtext");

                    // A plain Guid with no foreign key, in line with the other UserId columns in
                    // this model.
                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    // The table name is plural, unlike every other table here, so raw SQL must use
                    // UseCases.
                    b.ToTable("UseCases");
                });

            // Relationships are declared only after every entity's properties, because each
            // foreign key refers to properties and principal types defined above.
            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    // Required and cascading: deleting a Mixture makes the database delete its
                    // MixtureSubstance rows. The string MixtureSubstances must match the
                    // collection navigation registered on Mixture at the end of the model.
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required and cascading with no inverse collection on Substance. Deleting a
                    // Substance also deletes every MixtureSubstance row that references it,
                    // whichever mixture that row belongs to.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany()
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the reference navigations on the link entity so EF Core can load
                    // Mixture and Substance through it.
                    b.Navigation("Mixture");

                    b.Navigation("Substance");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", b =>
                {
                    // Optional, with no OnDelete given, so EF Core's ClientSetNull default
                    // applies. The database foreign key does not cascade: EF Core nulls HPhraseId
                    // only on tracked rows, and deleting a phrase still referenced by untracked
                    // rows fails in the database.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Required and cascading: removing a Mixture also removes its phrase links.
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
                    // Optional with the default ClientSetNull behaviour. Deleting a Supplier
                    // succeeds only if no stored Substance still references it, or if those
                    // substances are tracked so that EF Core can null their SupplierId first.
                    b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier")
                        .WithMany()
                        .HasForeignKey("SupplierId");

                    b.Navigation("Supplier");
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", b =>
                {
                    // The same optional, non-cascading link to HPhrase as on Mixture_HPhrase.
                    b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase")
                        .WithMany()
                        .HasForeignKey("HPhraseId");

                    // Required and cascading: deleting a Substance removes its phrase links.
                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

            // Principal-side collection navigations come last. Their names must equal the strings
            // passed to WithMany above, or EF Core cannot pair them with those relationships.
            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
                    b.Navigation("MixtureSubstances");

                    b.Navigation("Mixture_HPhrases");
                });

            // Substance_HPhrases is the only collection navigation on Substance. The cascade from
            // Substance to MixtureSubstance has no inverse collection.
            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Navigation("Substance_HPhrases");
                });
#pragma warning restore 612, 618
        }
    }
}
