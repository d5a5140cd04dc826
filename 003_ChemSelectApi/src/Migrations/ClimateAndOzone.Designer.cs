using System;
using ChemSelectAPI.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    [DbContext(typeof(ChemSelectContext))]
    [Migration("20230913124113_ClimateAndOzone")]
    partial class ClimateAndOzone
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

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

                    b.ToTable("HPhrase", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Mixture", b =>
                {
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

                    b.HasIndex("MixtureId");

                    b.HasIndex("SubstanceId");

                    b.ToTable("MixtureSubstance", (string)null);
                });

            modelBuilder.Entity("ChemSelectLib.DbModel.Substance", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<string>("CAS")
                        .HasColumnType("varchar(12)");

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

                    b.Property<string>("EC")
                        .HasColumnType("varchar(9)");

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

                    b.Property<decimal?>("Env_PBT_Toxicity_Value")
                        .HasColumnType("decimal(8, 4)");

                    b.Property<int?>("Env_PMT_Properties")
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

                    b.Property<DateTime?>("RowVersion")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("timestamp(6)");

                    b.Property<string>("SubstanceName")
                        .HasColumnType("varchar(500)");

                    b.Property<Guid?>("SupplierId")
                        .HasColumnType("char(36)");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)");

                    b.HasKey("Id");

                    b.HasIndex("SupplierId");

                    b.ToTable("Substance", (string)null);
                });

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

            modelBuilder.Entity("ChemSelectLib.DbModel.MixtureSubstance", b =>
                {
                    b.HasOne("ChemSelectLib.DbModel.Mixture", "Mixture")
                        .WithMany("MixtureSubstances")
                        .HasForeignKey("MixtureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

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

                    b.HasOne("ChemSelectLib.DbModel.Substance", "Substance")
                        .WithMany("Substance_HPhrases")
                        .HasForeignKey("SubstanceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("HPhrase");

                    b.Navigation("Substance");
                });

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
