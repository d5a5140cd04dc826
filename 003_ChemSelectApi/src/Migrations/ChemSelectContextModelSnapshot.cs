/*
 * Records the schema the MySQL database for ChemSelectContext is expected to have: eight entity
 * types, with their column store types, keys, indexes and the foreign keys between them.
 * BuildModel first sets model-wide annotations. It then declares each entity's scalar columns in
 * one block per type. Only afterwards, in a second series of blocks, does it wire the
 * relationships and navigations, so every type a relationship names is already defined. Entity
 * types are named by strings rather than CLR types, so the snapshot does not depend on the current
 * shape of the model classes. When a migration is scaffolded, the tooling compares this model with
 * the one built from the context's current configuration and turns the differences into migration
 * operations.
 */
using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace ChemSelectAPI.Migrations
{
	/// <summary>
	/// Binds the snapshot to ChemSelectContext. The migrations tooling finds the snapshot that
	/// belongs to a context through this attribute, so if the context type is renamed or moved,
	/// this reference has to follow it.
	/// </summary>
	[DbContext(typeof(ChemSelectContext))]
	class ChemSelectContextModelSnapshot : ModelSnapshot
	{
		/// <summary>
		/// The tooling calls this, not application code, to rebuild the last recorded model, and no
		/// database is touched here. Each modelBuilder.Entity call with the same name string
		/// reopens the same entity type, so later blocks add to the definitions made earlier
		/// instead of replacing them. Editing this by hand changes what the next scaffolded
		/// migration contains, because the tooling diffs the current model against it.
		/// </summary>
		protected override void BuildModel(ModelBuilder modelBuilder)
		{
			// The identifier-length annotation matches MySQL's limit of 64 characters on table,
			// column, index and constraint names. EF Core shortens any generated index or foreign
			// key name that would be longer. ProductVersion only records the tooling version
			// string and plays no part in the schema.
			modelBuilder.HasAnnotation("ProductVersion", "8.0.8").HasAnnotation("Relational:MaxIdentifierLength", (object)64);
			// Pomelo's AutoIncrementColumns makes identity (AUTO_INCREMENT) the default
			// value-generation strategy for integer keys. The int keys of Mixture_HPhrase and
			// Substance_HPhrase are filled in by the database on that basis.
			MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);
			// HPhrase is keyed by a varchar(10) string with no value generation, so the
			// application must set each row's Id before it is inserted. Both link tables refer to
			// it through varchar(10) HPhraseId columns of the same type, and MySQL needs matching
			// types before it will create those foreign keys.
			modelBuilder.Entity("ChemSelectLib.DbModel.HPhrase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("Id"), "varchar(10)");
				// All the risk ratings on HPhrase are nullable int columns, so a phrase can be
				// stored with none of them set. Code reading them must handle null separately from
				// every numeric rating.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("EnvRisk_AquaToxAndOzone"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("EnvRisk_Hormone"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("EnvRisk_PBTAndLongRangeTransport"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("EnvRisk_PMT"), "int");
				// With #nullable disable and no IsRequired call, these string columns accept NULL.
				// Varchar lengths count characters, so HSatzText holds at most 160. A longer value
				// is either rejected or truncated by MySQL, depending on the server's SQL mode.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("HSatz"), "varchar(10)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("HSatzText"), "varchar(160)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("HSatzTextId"), "varchar(20)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("HumanRisk_CMR"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("HumanRisk_Dermal"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("HumanRisk_Hormone"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("HumanRisk_Other"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("PcRisk"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("Serie"), "varchar(3)");
				b.HasKey(new[] { "Id" });
				// ToTable sets the table name explicitly. Most tables take the singular entity
				// name, but UseCase maps to UseCases, so table names cannot be read off the class
				// names.
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "HPhrase");
			}));
			// Mixture holds substitution inputs and evaluation results as nullable ints, together
			// with selection flags and ownership columns. It is keyed by a Guid stored as text.
			modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				// char(36) is Pomelo's text form for a Guid: 32 hex digits plus 4 hyphens.
				// ValueGeneratedOnAdd marks the key as generated when the entity is added. For
				// Guid keys, EF Core creates the value on the client, so the id is known before
				// SaveChanges and dependents can reference it within the same save.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("Id").ValueGeneratedOnAdd(), "char(36)");
				// longtext carries no length limit because the property declares no maximum.
				// Unlike the varchar columns, MySQL cannot index it without a prefix length.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("ArticleNumber"), "longtext");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_PC"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_PriorityLists"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Availability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Characteristics"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Regulatory"), "int");
				// Pomelo maps bool to tinyint(1). These flags are non-nullable, so each row stores
				// 0 or 1, and an entity that never sets them is saved with 0.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsChanged"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsSelected"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("MixtureName"), "varchar(500)");
				// Remarks is capped at 1200 characters, the same limit as Substance.Remarks.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("Remarks"), "varchar(1200)");
				// RoleId is a non-nullable int here, while Substance.RoleId allows NULL. Copying a
				// role from a substance to a mixture therefore needs a number even when the
				// substance has none.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("RoleId"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Availability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ChemicalProperties"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ComplexityDispensability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ComplexityPurpose"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Integration"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_NumberOfSubstances"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Regulatory"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Requirement"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Specific"), "int");
				// Mixture declares no relationship and no index for SupplierId. The database does
				// not check it against Supplier rows, whereas Substance.SupplierId is a real
				// foreign key.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid?>(b.Property<Guid?>("SupplierId"), "char(36)");
				// UserId is required but is not a foreign key to any table in this model. Rows are
				// tied to a user only by the stored value.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("UserId"), "char(36)");
				b.HasKey(new[] { "Id" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "Mixture");
			}));
			// MixtureSubstance joins Mixture and Substance and carries concentration data for each
			// pairing. It has its own Guid key and no unique constraint on MixtureId and
			// SubstanceId together, so the same substance can appear in one mixture more than
			// once.
			modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("Id").ValueGeneratedOnAdd(), "char(36)");
				// decimal(9,6) keeps six digits after the point and three before. The largest
				// storable value is 999.999999, and 12.5 is stored as 12.500000. Extra decimal
				// places are rounded by MySQL to six.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Concentration"), "decimal(9,6)");
				// Concentration, ConcentrationMin and ConcentrationMax are each nullable on their
				// own, so a row may hold one value, a range, both or none. Nothing in the schema
				// requires ConcentrationMin to be no greater than ConcentrationMax.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("ConcentrationMax"), "decimal(9,6)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("ConcentrationMin"), "decimal(9,6)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("MixtureId"), "char(36)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("SubstanceId"), "char(36)");
				b.HasKey(new[] { "Id" });
				// These single-column indexes back the two foreign keys declared further down,
				// since MySQL requires an index on a foreign key column. They also serve lookups
				// of all substances in one mixture, or all mixtures that use one substance.
				b.HasIndex(new[] { "MixtureId" });
				b.HasIndex(new[] { "SubstanceId" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "MixtureSubstance");
			}));
			// Mixture_HPhrase links Mixture rows to HPhrase rows. Its key is a database-assigned
			// int rather than a Guid.
			modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Id").ValueGeneratedOnAdd(), "int");
				// UseMySqlIdentityColumn makes Id AUTO_INCREMENT. EF Core leaves it out of the
				// INSERT and reads the assigned number back during SaveChanges; until then, a
				// newly added entity holds a temporary value.
				Microsoft.EntityFrameworkCore.MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn<int>(b.Property<int>("Id"));
				// HPhraseId has no IsRequired, so both the column and the relationship to HPhrase
				// are optional. A link row may exist with a NULL phrase reference.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("HPhraseId"), "varchar(10)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("MixtureId"), "char(36)");
				b.HasKey(new[] { "Id" });
				// Each foreign key column gets its own index. Listing the phrases of one mixture
				// uses the MixtureId index, and finding the mixtures that carry one phrase uses
				// the HPhraseId index.
				b.HasIndex(new[] { "HPhraseId" });
				b.HasIndex(new[] { "MixtureId" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "Mixture_HPhrase");
			}));
			// Substance is the widest table. It holds identification columns, list-membership
			// flags and per-topic input values, followed by the Evaluation_* results. It also
			// carries the only concurrency token in this model.
			modelBuilder.Entity("ChemSelectLib.DbModel.Substance", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("Id").ValueGeneratedOnAdd(), "char(36)");
				// varchar(12) fits the longest CAS Registry Number form, up to ten digits and two
				// hyphens: 1234567-89-5 has 12 characters. varchar(9) on EC below fits the fixed
				// EC number form of seven digits and two hyphens, such as 123-456-7.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("CAS"), "varchar(12)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("CMR"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("CandidateList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("CandidateListUser"), "tinyint(1)");
				// The Circ_* values are non-nullable ints, unlike most other scores on this
				// entity. Every row stores a number for each, and an entity that never sets one is
				// saved with 0.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_Ceramic"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_Coating"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_FibersTextilesContamination"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_FibersTextilesRecycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_Glass"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_GlassContamination"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_Materials"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_MetalContamination"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PaperContamination"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PaperRecycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PlasticContaminationBinding"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PlasticContaminationSpecificRecycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PlasticRecycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_Integrated_PolymerRubber"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_ProcessAid_MixedWithOtherSubstances"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_ProcessAid_Recycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Circ_ProcessAid_Separation"), "int");
				// Circ_Recycling_NotPossible is a non-nullable flag, so it always holds 0 or 1.
				// The schema does not relate it to the Circ_* scores around it.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Circ_Recycling_NotPossible"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Climate_CO2"), "int");
				// decimal(8, 2) allows six integer digits and two decimals, up to 999999.99.
				// Climate_OzoneDepletion_Value below uses decimal(9, 5) instead, trading range for
				// precision, up to 9999.99999.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Climate_CO2_Value"), "decimal(8, 2)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Climate_Greenhouse"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Climate_Greenhouse_Value"), "decimal(8, 2)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Climate_OzoneDepletion"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Climate_OzoneDepletion_Value"), "decimal(9, 5)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("ClpList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("EC"), "varchar(9)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("EndocrineList"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Endokrin"), "tinyint(1)");
				// decimal(12, 7) gives five integer digits and seven decimals. A value such as
				// 0.0000125 is kept exactly, and the maximum is 99999.9999999.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_Aquatox_Acute_Value"), "decimal(12, 7)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_Aquatox_Chronic_Value"), "decimal(12, 7)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_Endokrin"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Env_IsAnorganic"), "tinyint(1)");
				// decimal(5, 2) tops out at 999.99 and keeps two decimals. Env_Mobility_LogKoc and
				// Env_PBT_LogKow_Value use the same type.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_LongRangeTransport_Halflife_Value"), "decimal(5, 2)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_LongRangeTransport_Proof_Model"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_Mobility_LogKoc"), "decimal(5, 2)");
				// decimal(8, 1) allows seven integer digits and one decimal, up to 9999999.9.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_PBT_BCF_Value"), "decimal(8, 1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_PBT_Degradability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_PBT_Halflife"), "int");
				// Env_PBT_Halflife_Value stores whole numbers, while Env_PBT_Halflife_ValueDec
				// uses decimal(6, 2), up to 9999.99. They are separate columns, and the schema
				// does not link their values.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_PBT_Halflife_Value"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_PBT_Halflife_ValueDec"), "decimal(6, 2)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_PBT_LogKow_Value"), "decimal(5, 2)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_PBT_Properties"), "int");
				// decimal(8, 4) keeps four decimals and allows up to 9999.9999.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Env_PBT_Toxicity_Value"), "decimal(8, 4)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Env_PMT_Properties"), "int");
				// Every Evaluation_* column is nullable, so a row can exist before any evaluation
				// is stored, and null is distinct from any score.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Circ"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Circ_Contamination"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Circ_Recycling"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Climate"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Climate_CO2"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Climate_Greenhouse"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Climate_OzoneDepletion"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env_AquaTox"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env_Endokrin"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env_PBT"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env_PBT_Fern"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Env_PMT"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Expo_Consumer"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Expo_Environment"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Expo_Worker"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_HH"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_HH_CMR"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_HH_Dermal"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_HH_Endokrin"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_HH_OtherRisks"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_PC"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_PriorityLists"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Ress"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Ress_Energy"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Ress_RawMaterial"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Ress_Water"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Availability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Characteristics"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Evaluation_Substitution_Regulatory"), "int");
				// These Expo_* inputs on Substance are nullable ints. Several share their names
				// with UseCase columns, but no relationship or constraint ties the two tables
				// together.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountConsumer"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentFormulation"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentProcessing"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentProcessingConsumerProduct"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentUse"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentUseEmissionReduction"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountWorkingPlace"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountWorkingPlaceFormulation"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_ConcentrationMixture"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_ConcentrationProduct"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Dustiness"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_EnvironmentStabilityAir"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_GasRelease"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_VapourPressure"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_WaterSolubility"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("HH_Endokrin_Properties"), "int");
				// IsChanged, IsGas, IsSelected and IsSolid are non-nullable flags, so every row
				// holds 0 or 1 for each.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsChanged"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsGas"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsSelected"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("IsSolid"), "tinyint(1)");
				// The *List flags record list membership as non-nullable tinyint(1) values.
				// EndocrineList, declared earlier, is an int rather than a flag.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("KmrList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("KyotoList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("MontrealList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("PBT"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("PMT"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("PopList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("ReachAnnex17List"), "tinyint(1)");
				// Remarks allows 1200 characters, the same as Mixture.Remarks.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("Remarks"), "varchar(1200)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_CultivationConcurrency"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_CultivationStandards"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_EnergyConsumption"), "int");
				// decimal(10, 3) allows up to 9999999.999. Ress_WaterConsumption_Value below uses
				// decimal(13, 3), up to 9999999999.999.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Ress_EnergyConsumption_Value"), "decimal(10, 3)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_RawMaterial_Critical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_RawMaterial_SocialEcological"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_Renewable_Choice"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_SignificantAreas"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Ress_WaterConsumption"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal?>(b.Property<decimal?>("Ress_WaterConsumption_Value"), "decimal(13, 3)");
				// RoleId is nullable here, unlike on Mixture.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("RoleId"), "int");
				// RowVersion is the optimistic-concurrency token. EF Core adds its original value
				// to the WHERE clause of every UPDATE and DELETE of a Substance. If no row matches
				// because another writer changed the row since it was read, SaveChanges throws
				// DbUpdateConcurrencyException. ValueGeneratedOnAddOrUpdate tells EF Core the
				// database supplies the value on insert and update, so it is read back after each
				// save. timestamp(6) keeps microseconds.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<DateTime?>(b.Property<DateTime?>("RowVersion").IsConcurrencyToken().ValueGeneratedOnAddOrUpdate(), "timestamp(6)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("SinList"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("StrukturverwandtList"), "tinyint(1)");
				// SubstanceName allows up to 500 characters, the same limit used for MixtureName
				// and SupplierName.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("SubstanceName"), "varchar(500)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Availability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ChemicalProperties"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ComplexityDispensability"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ComplexityPurpose"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_ComplexityPurposeMixture"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Integration"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_NumberOfSubstances"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Reason"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Regulatory"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Requirement"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Substitution_Specific"), "int");
				// SupplierId is the nullable foreign key to Supplier that is configured further
				// down. A NULL value means the substance has no supplier.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid?>(b.Property<Guid?>("SupplierId"), "char(36)");
				// UseCaseId is a nullable Guid with no relationship or index declared. The
				// database does not check it against UseCases rows.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid?>(b.Property<Guid?>("UseCaseId"), "char(36)");
				// UserId is required on every substance but, as on the other tables, is not a
				// foreign key here.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("UserId"), "char(36)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("VPVB"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("VPVM"), "tinyint(1)");
				b.HasKey(new[] { "Id" });
				// SupplierId is the only indexed column on Substance besides the key. The index
				// backs the optional foreign key to Supplier.
				b.HasIndex(new[] { "SupplierId" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "Substance");
			}));
			// Substance_HPhrase mirrors Mixture_HPhrase for substances. It has an auto-increment
			// int key, an optional varchar(10) reference to HPhrase and a required Guid reference
			// to Substance, and each reference column is indexed.
			modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("Id").ValueGeneratedOnAdd(), "int");
				// Id is AUTO_INCREMENT, so it is assigned by the database on insert and read back
				// during SaveChanges, just as in Mixture_HPhrase.
				Microsoft.EntityFrameworkCore.MySqlPropertyBuilderExtensions.UseMySqlIdentityColumn<int>(b.Property<int>("Id"));
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("HPhraseId"), "varchar(10)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("SubstanceId"), "char(36)");
				b.HasKey(new[] { "Id" });
				b.HasIndex(new[] { "HPhraseId" });
				b.HasIndex(new[] { "SubstanceId" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "Substance_HPhrase");
			}));
			// Supplier holds a name, an owner id and three non-nullable int ratings. It has no
			// collection of substances, because the relationship to it below is declared with an
			// empty WithMany.
			modelBuilder.Entity("ChemSelectLib.DbModel.Supplier", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("Id").ValueGeneratedOnAdd(), "char(36)");
				// The three Responsibility ratings cannot be NULL. An entity that never sets them
				// is saved with 0.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("ResponsibilityEnvironment"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("ResponsibilitySocial"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>("ResponsibilityWorker"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("SupplierName"), "varchar(500)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("UserId"), "char(36)");
				b.HasKey(new[] { "Id" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "Supplier");
			}));
			// UseCase is a flat record of exposure inputs and takes part in no relationship in
			// this model. It maps to the plural table name UseCases.
			modelBuilder.Entity("ChemSelectLib.DbModel.UseCase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("Id").ValueGeneratedOnAdd(), "char(36)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountConsumer"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentFormulation"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentProcessing"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountEnvironmentUse"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountReachRegistration"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountWorkingPlace"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_AmountWorkingPlaceFormulation"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_ConsumerFrequencyOfUsage"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Consumer_Service_Properties"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Consumer_UsageWithIntegration_Properties"), "int");
				// The Expo_Env_* flags are nullable tinyint(1), so each holds NULL, 0 or 1. Code
				// reading them as bool must decide how to treat null.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_1900_Professional"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_1910_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_1920_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2000_Environment"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2010_WasteWater"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2011_ReleaseAir"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2020_Environment"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2030_ProfessionalUser"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2040_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2050_ClosedProcess"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2060_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_2070_ClosedProcess"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3002_Consumer"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3010_Inside"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3020_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3025_WasteWater"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3030_Environment"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3040_ProfessionalUser"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3050_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3060_ClosedProcess"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3070_Temperature"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3080_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3090_ClosedProcess"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_3100_Temperature"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4002_ProfessionalUse"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4010_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4020_Temperature"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4030_Water"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4040_ClosedProcess"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_4050_DustTemperature"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5002_Environment"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5010_Interior"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5020_Bound"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5030_WaterIntensive"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5040_WaterTemporarily"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5050_Bound"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_5060_WaterIntensive"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6002_Reuse"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6010_DangerousWaste"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6020_Recycling"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6030_DisposalChannel"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6040_Paper"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool?>(b.Property<bool?>("Expo_Env_6050_GlasMetal"), "tinyint(1)");
				// Expo_EnvironmentStabilityAir is a nullable int here, with the same name and type
				// as the Substance column.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_EnvironmentStabilityAir"), "int");
				// These scope flags, unlike the Expo_Env_* flags, are non-nullable and always hold
				// 0 or 1.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Formulation"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Processing"), "tinyint(1)");
				// Expo_Relevance_1_Formulation and the other Expo_Relevance_* flags are
				// non-nullable here, while the _21_ and _22_ detail values are nullable ints.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Relevance_1_Formulation"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Relevance_21_Details"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Relevance_22_Details"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Relevance_2_IsProcessAid"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Relevance_CommercialConsumer"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Relevance_NoProcessing"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Service"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Use"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_UseIntegration"), "tinyint(1)");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>("Expo_Waste"), "tinyint(1)");
				// The Expo_Worker_* values are nullable ints grouped by suffix. The schema does
				// not enforce any dependency between them and the scope flags above.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_WorkerFrequencyOfUsage"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Formulation_Aerosol"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Formulation_ClosedProcess"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Formulation_Manual"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Formulation_Mechanical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Formulation_Temperature"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Laboratory"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Processing_Aerosol"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Processing_ClosedProcess"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Processing_Manual"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Processing_Mechanical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Processing_Temperature"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Service_Szenario"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Service_UseAsConsumer"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_UsageWithIntegration_Aerosol"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_UsageWithIntegration_ClosedProcess"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_UsageWithIntegration_Manual"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_UsageWithIntegration_Mechanical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_UsageWithIntegration_Temperature"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Usage_Aerosol"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Usage_ClosedProcess"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Usage_Manual"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Usage_Mechanical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Usage_Temperature"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Waste_Aerosol"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Waste_ClosedProcess"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Waste_Manual"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Waste_Mechanical"), "int");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>("Expo_Worker_Waste_Temperature"), "int");
				// UseCaseName is longtext, with no length limit and no index.
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>("UseCaseName"), "longtext");
				Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<Guid>(b.Property<Guid>("UserId"), "char(36)");
				b.HasKey(new[] { "Id" });
				Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, "UseCases");
			}));
			// From here on, each block reopens an entity already defined above and adds only
			// relationships and navigations. Placing them after all the column blocks means both
			// ends of each relationship exist before HasOne names them.
			modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				// Every MixtureSubstance must belong to a Mixture. The foreign key is required and
				// cascades, so deleting a Mixture removes its MixtureSubstance rows, both in the
				// database and for entities EF Core is tracking. WithMany names
				// Mixture.MixtureSubstances as the collection holding them.
				b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture").WithMany("MixtureSubstances").HasForeignKey(new[] { "MixtureId" })
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
				// Substance is also a required, cascading principal, but WithMany() declares no
				// inverse collection, so a Substance entity cannot navigate to its mixtures.
				// Deleting a Substance still removes every MixtureSubstance row that references
				// it, which changes the substance list of each affected mixture.
				b.HasOne("ChemSelectLib.DbModel.Substance", "Substance").WithMany().HasForeignKey(new[] { "SubstanceId" })
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
				// Navigation registers the reference properties as navigations. The names must
				// match properties on the entity classes.
				b.Navigation("Mixture");
				b.Navigation("Substance");
			}));
			modelBuilder.Entity("ChemSelectLib.DbModel.Mixture_HPhrase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				// The HPhrase link is optional and declares no OnDelete, so EF Core's default for
				// optional relationships applies. The database foreign key takes no cascading
				// action, and EF Core nulls HPhraseId only on link rows it is tracking when a
				// phrase is deleted. Deleting an HPhrase still referenced by untracked rows is
				// refused by the database.
				b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase").WithMany().HasForeignKey(new[] { "HPhraseId" });
				// A Mixture_HPhrase row requires its Mixture and is deleted with it. The rows are
				// reachable from Mixture through Mixture_HPhrases.
				b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture").WithMany("Mixture_HPhrases").HasForeignKey(new[] { "MixtureId" })
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
				b.Navigation("HPhrase");
				b.Navigation("Mixture");
			}));
			modelBuilder.Entity("ChemSelectLib.DbModel.Substance", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				// Supplier is an optional principal of Substance through SupplierId. As with
				// HPhrase, the default delete behaviour nulls SupplierId on tracked substances;
				// otherwise the database rejects deleting a supplier that is still referenced.
				b.HasOne("ChemSelectLib.DbModel.Supplier", "Supplier").WithMany().HasForeignKey(new[] { "SupplierId" });
				b.Navigation("Supplier");
			}));
			modelBuilder.Entity("ChemSelectLib.DbModel.Substance_HPhrase", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				// The optional phrase reference behaves as in Mixture_HPhrase: deleting an HPhrase
				// does not cascade to Substance_HPhrase rows.
				b.HasOne("ChemSelectLib.DbModel.HPhrase", "HPhrase").WithMany().HasForeignKey(new[] { "HPhraseId" });
				// Deleting a Substance cascades to its Substance_HPhrase rows, which Substance
				// exposes as Substance_HPhrases.
				b.HasOne("ChemSelectLib.DbModel.Substance", "Substance").WithMany("Substance_HPhrases").HasForeignKey(new[] { "SubstanceId" })
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
				b.Navigation("HPhrase");
				b.Navigation("Substance");
			}));
			// Registers Mixture's two collection navigations, the inverse ends named in the
			// WithMany calls above.
			modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				b.Navigation("MixtureSubstances");
				b.Navigation("Mixture_HPhrases");
			}));
			// Registers Substance.Substance_HPhrases, the only collection navigation on Substance.
			// Its MixtureSubstance and Supplier relationships have no inverse collection on this
			// side.
			modelBuilder.Entity("ChemSelectLib.DbModel.Substance", (System.Action<Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder>)(b =>
			{
				b.Navigation("Substance_HPhrases");
			}));
		}
	}
}
