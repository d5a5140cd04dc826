/*
 * Brings a MySQL schema forward and back through Entity Framework Core migrations. Up adds
 * nullable int and bool columns, all prefixed Expo_, to the UseCases table. It then re-declares
 * the RowVersion column of Substance with a computed-column value generation annotation. Down
 * undoes both steps: it drops every column Up added and removes that annotation again. The two
 * methods share no state. The migrations runner calls Up when applying this migration and Down
 * when rolling back past it, so the column lists in the two methods have to stay in step.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class UseCases2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nullable: true lets MySQL add the column to a UseCases table that already holds rows
            // without supplying a default; existing rows read NULL until written. Declaring any of
            // these columns NOT NULL would require a defaultValue argument here, or the ALTER
            // fails on a non-empty table.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountConsumer",
                table: "UseCases",
                type: "int",
                nullable: true);

            // The name given here is the exact column name the UseCases mapping must point at;
            // renaming it here alone, without the model, leaves queries asking for a column that
            // does not exist.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountReachRegistration",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Each AddColumn call turns into its own ALTER TABLE on UseCases, run in the order
            // written, so a large table is altered once per call rather than once in total.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountWorkingPlace",
                table: "UseCases",
                type: "int",
                nullable: true);

            // The generic argument int is the CLR type EF Core uses for the value, while type:
            // "int" is the MySQL store type written into the DDL; both must describe the same kind
            // of value for reads and writes to round-trip.
            migrationBuilder.AddColumn<int>(
                name: "Expo_AmountWorkingPlaceFormulation",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Rows created before this migration come back with null here rather than zero, so
            // code that sums, averages or compares these frequency values has to treat null as a
            // separate case.
            migrationBuilder.AddColumn<int>(
                name: "Expo_ConsumerFrequencyOfUsage",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Like the other int columns, this one keeps no range check in the database: any
            // 32-bit signed value, from -2147483648 to 2147483647, or NULL, is accepted as stored.
            migrationBuilder.AddColumn<int>(
                name: "Expo_Consumer_Service_Properties",
                table: "UseCases",
                type: "int",
                nullable: true);

            // This is the last of the leading int columns; the block that follows switches to bool
            // flags with a different store type.
            migrationBuilder.AddColumn<int>(
                name: "Expo_Consumer_UsageWithIntegration_Properties",
                table: "UseCases",
                type: "int",
                nullable: true);

            // tinyint(1) is the MySQL store type used here for bool, holding 0 for false and 1 for
            // true; with nullable: true, NULL forms a third state, unset, that is distinct from
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_1900_Professional",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Several Expo_Env_ columns share a trailing word, as 1901_Water and 1902_Water do,
            // yet each is a separate flag; only the full name tells them apart, so a mapping that
            // keys on the word alone would merge them.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_1901_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_1902_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2000_ProcessHelper",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2001_Environment",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2002_Consumer",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2003_WasteWater",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Every bool column here is added in the same shape, differing only in name, so adding
            // or removing one means touching both Up and the matching DropColumn in Down.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2004_HighTemperature",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2005_Environment",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2006_ProfessionalUser",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2007_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2008_ClosedProcess",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2009_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2010_ClosedProcess",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // The numbers embedded in the names are not contiguous; nothing in the schema ties one
            // flag to another, and no check constraint limits which combinations may be true
            // together.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2020_Consumer",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2021_Inside",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2022_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2023_Environment",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2025_ProfessionalUser",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2026_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2027_ClosedProcess",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2028_Temperature",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2030_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2031_ClosedProcess",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2032_Temperature",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Each of these flags costs one byte per UseCases row plus null-tracking, so this
            // whole block adds a few dozen bytes to every row whether the flags are set or not.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2040_ProfessionalUse",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2041_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2042_Temperature",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2044_Water",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2045_ClosedProcess",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2046_DustTemperature",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Because all the flags start as NULL on existing rows, code reading them has to
            // decide whether NULL counts as false or as not yet answered; the database keeps the
            // two apart.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2060_Environment",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2061_Interior",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2062_Bound",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2063_WaterIntensive",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2064_WaterTemporarily",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2065_Bound",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2066_WaterIntensive",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // A flag name can appear twice with different numbers, as Bound and WaterIntensive do
            // in the names just above; each pairing is its own column.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2080_Reuse",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2081_DangerousWaste",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2085_Recycling",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2086_DisposalChannel",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2087_Paper",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Last bool column added; the remaining additions return to int columns with store
            // type int.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2088_GlasMetal",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // EnvironmentStabilityAir is stored as int rather than bool, so it can hold more than
            // two states; the migration itself sets no allowed range.
            migrationBuilder.AddColumn<int>(
                name: "Expo_EnvironmentStabilityAir",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Follows the same null handling as the consumer frequency column added earlier: older
            // rows read null until a value is saved.
            migrationBuilder.AddColumn<int>(
                name: "Expo_WorkerFrequencyOfUsage",
                table: "UseCases",
                type: "int",
                nullable: true);

            // The Expo_Worker_Processing_ columns are int columns, one per processing name, each
            // nullable and independent of the others.
            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Processing_Aerosol",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Processing_ClosedProcess",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Processing_Manual",
                table: "UseCases",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Processing_Mechanical",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Last column added to UseCases. Once a database has applied this migration, editing
            // this list does not change that database; further columns need a new migration.
            migrationBuilder.AddColumn<int>(
                name: "Expo_Worker_Processing_Temperature",
                table: "UseCases",
                type: "int",
                nullable: true);

            // Old and new type, nullability and rowVersion settings are identical, so the only
            // change is the annotation. ComputedColumn marks RowVersion as generated by the
            // database on insert and update, so EF Core reads the value back after saving instead
            // of sending one. rowVersion: true makes it a concurrency token: updates and deletes
            // include the original value in their WHERE clause, and zero affected rows raises a
            // concurrency exception. timestamp(6) keeps microseconds, so two writes in the same
            // second still differ unless they fall in the same microsecond.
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
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the columns in the same order Up added them, not in reverse. Up places no
            // index, key or constraint on any of them, so the order has no effect here. Dropping
            // discards every stored value, so after a rollback and a re-apply these columns start
            // again as NULL.
            migrationBuilder.DropColumn(
                name: "Expo_AmountConsumer",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_AmountReachRegistration",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_AmountWorkingPlace",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_AmountWorkingPlaceFormulation",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_ConsumerFrequencyOfUsage",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Consumer_Service_Properties",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Consumer_UsageWithIntegration_Properties",
                table: "UseCases");

            // The bool flag drops begin here and match the Up list name for name; a flag left out
            // here would survive a rollback as an orphan column.
            migrationBuilder.DropColumn(
                name: "Expo_Env_1900_Professional",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_1901_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_1902_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2000_ProcessHelper",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2001_Environment",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2002_Consumer",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2003_WasteWater",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2004_HighTemperature",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2005_Environment",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2006_ProfessionalUser",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2007_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2008_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2009_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2010_ClosedProcess",
                table: "UseCases");

            // Dropping a column that is not present makes MySQL fail the statement, so Down only
            // works on a schema that Up actually reached.
            migrationBuilder.DropColumn(
                name: "Expo_Env_2020_Consumer",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2021_Inside",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2022_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2023_Environment",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2025_ProfessionalUser",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2026_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2027_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2028_Temperature",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2030_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2031_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2032_Temperature",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2040_ProfessionalUse",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2041_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2042_Temperature",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2044_Water",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2045_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2046_DustTemperature",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2060_Environment",
                table: "UseCases");

            // As in Up, each DropColumn becomes a separate ALTER TABLE, so a rollback on a large
            // UseCases table alters it once per dropped column.
            migrationBuilder.DropColumn(
                name: "Expo_Env_2061_Interior",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2062_Bound",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2063_WaterIntensive",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2064_WaterTemporarily",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2065_Bound",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2066_WaterIntensive",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2080_Reuse",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2081_DangerousWaste",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2085_Recycling",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2086_DisposalChannel",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2087_Paper",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Env_2088_GlasMetal",
                table: "UseCases");

            // The int columns added at the end of Up are dropped here in the same sequence.
            migrationBuilder.DropColumn(
                name: "Expo_EnvironmentStabilityAir",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_WorkerFrequencyOfUsage",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Processing_Aerosol",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Processing_ClosedProcess",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Processing_Manual",
                table: "UseCases");

            migrationBuilder.DropColumn(
                name: "Expo_Worker_Processing_Mechanical",
                table: "UseCases");

            // Last drop; after this UseCases has the same column set it had before Up ran, apart
            // from values that cannot be recovered.
            migrationBuilder.DropColumn(
                name: "Expo_Worker_Processing_Temperature",
                table: "UseCases");

            // Mirrors the RowVersion change in Up. OldAnnotation records that the computed-column
            // strategy was present before this step, so rolling back removes it from the column
            // description. The store type timestamp(6), nullability and rowVersion flag stay the
            // same in both directions.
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
    }
}
