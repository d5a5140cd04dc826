/*
 * Renumbers the Expo_Env columns of the UseCases table, drops two of them, and adds a MySQL
 * value-generation annotation to Substance.RowVersion. The Designer half of this partial class
 * holds the model that results, and its DbContext attribute ties it to ChemSelectContext. Up runs
 * a long series of RenameColumn calls on UseCases, then two DropColumn calls, then one AlterColumn
 * on Substance. Down renames each column back, re-creates the two dropped columns as nullable
 * tinyint(1), and removes the annotation again. No rename target in Up equals a rename source in
 * Up, so the renames cannot collide in whatever order they run; the same holds for Down.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ChemSelectAPI.Migrations
{
    /// <inheritdoc />
    public partial class UseCases3_RenameFields : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The first two renames spread 1901 and 1902 out to 1910 and 1920. The word after the
            // number stays the same, and a rename keeps the stored values under the new name.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_1901_Water",
                table: "UseCases",
                newName: "Expo_Env_1910_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_1902_Water",
                table: "UseCases",
                newName: "Expo_Env_1920_Water");

            // 2003_WasteWater becomes 2010_WasteWater. A later call renames 2010_ClosedProcess,
            // but that is a different full name, so the two never meet as one column.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2003_WasteWater",
                table: "UseCases",
                newName: "Expo_Env_2010_WasteWater");

            // 2001_Environment takes the number 2000. The column still named
            // Expo_Env_2000_ProcessHelper has a different full name, and the next call drops it.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2001_Environment",
                table: "UseCases",
                newName: "Expo_Env_2000_Environment");

            // Dropping the column removes it together with all its values. Down can only re-create
            // an empty nullable column of this name.
            migrationBuilder.DropColumn(
                name: "Expo_Env_2000_ProcessHelper",
                table: "UseCases");

            // The data is lost here as well. Down adds Expo_Env_2002_Consumer back with null in
            // every row.
            migrationBuilder.DropColumn(
                name: "Expo_Env_2002_Consumer",
                table: "UseCases");

            // From here down to 2005_Environment, the renames follow the old numbers in descending
            // order. The old 208x names move into the 6xxx block: 2080 becomes 6002, and 2081,
            // 2085, 2086, 2087 and 2088 become 6010 through 6050 in steps of ten. For example,
            // this call turns Expo_Env_2088_GlasMetal into Expo_Env_6050_GlasMetal.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2088_GlasMetal",
                table: "UseCases",
                newName: "Expo_Env_6050_GlasMetal");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2087_Paper",
                table: "UseCases",
                newName: "Expo_Env_6040_Paper");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2086_DisposalChannel",
                table: "UseCases",
                newName: "Expo_Env_6030_DisposalChannel");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2085_Recycling",
                table: "UseCases",
                newName: "Expo_Env_6020_Recycling");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2081_DangerousWaste",
                table: "UseCases",
                newName: "Expo_Env_6010_DangerousWaste");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2080_Reuse",
                table: "UseCases",
                newName: "Expo_Env_6002_Reuse");

            // The old 206x names move into the 5xxx block the same way. 2060 becomes 5002, and
            // 2061 through 2066 become 5010 through 5060, so 2063_WaterIntensive ends up as
            // 5030_WaterIntensive.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2066_WaterIntensive",
                table: "UseCases",
                newName: "Expo_Env_5060_WaterIntensive");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2065_Bound",
                table: "UseCases",
                newName: "Expo_Env_5050_Bound");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2064_WaterTemporarily",
                table: "UseCases",
                newName: "Expo_Env_5040_WaterTemporarily");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2063_WaterIntensive",
                table: "UseCases",
                newName: "Expo_Env_5030_WaterIntensive");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2062_Bound",
                table: "UseCases",
                newName: "Expo_Env_5020_Bound");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2061_Interior",
                table: "UseCases",
                newName: "Expo_Env_5010_Interior");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2060_Environment",
                table: "UseCases",
                newName: "Expo_Env_5002_Environment");

            // The old 204x names go to the 4xxx block: 2040 to 4002, 2041 to 4010, 2042 to 4020,
            // 2044 to 4030, 2045 to 4040 and 2046 to 4050.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2046_DustTemperature",
                table: "UseCases",
                newName: "Expo_Env_4050_DustTemperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2045_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_4040_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2044_Water",
                table: "UseCases",
                newName: "Expo_Env_4030_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2042_Temperature",
                table: "UseCases",
                newName: "Expo_Env_4020_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2041_Water",
                table: "UseCases",
                newName: "Expo_Env_4010_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2040_ProfessionalUse",
                table: "UseCases",
                newName: "Expo_Env_4002_ProfessionalUse");

            // The old names from 2021 to 2032 go to 3010 through 3100 in steps of ten, in the
            // order 2021, 2022, 2023, 2025, 2026, 2027, 2028, 2030, 2031, 2032. This call maps the
            // last of them, 2032_Temperature, to 3100_Temperature.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2032_Temperature",
                table: "UseCases",
                newName: "Expo_Env_3100_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2031_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_3090_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2030_Water",
                table: "UseCases",
                newName: "Expo_Env_3080_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2028_Temperature",
                table: "UseCases",
                newName: "Expo_Env_3070_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2027_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_3060_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2026_Water",
                table: "UseCases",
                newName: "Expo_Env_3050_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2025_ProfessionalUser",
                table: "UseCases",
                newName: "Expo_Env_3040_ProfessionalUser");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2023_Environment",
                table: "UseCases",
                newName: "Expo_Env_3030_Environment");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2022_Water",
                table: "UseCases",
                newName: "Expo_Env_3020_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2021_Inside",
                table: "UseCases",
                newName: "Expo_Env_3010_Inside");

            // 2020_Consumer becomes 3002_Consumer. Further down, 2005_Environment is renamed to
            // 2020_Environment. The words after the number differ, so the two names never match
            // and this order is not required.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2020_Consumer",
                table: "UseCases",
                newName: "Expo_Env_3002_Consumer");

            // The last block spreads 2005 through 2010 over 2020 through 2070 in steps of ten.
            // 2005 goes to 2020, 2006 to 2030, 2007 to 2040, 2008 to 2050, 2009 to 2060, and this
            // call maps 2010_ClosedProcess to 2070_ClosedProcess.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2010_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2070_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2009_Water",
                table: "UseCases",
                newName: "Expo_Env_2060_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2008_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2050_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2007_Water",
                table: "UseCases",
                newName: "Expo_Env_2040_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2006_ProfessionalUser",
                table: "UseCases",
                newName: "Expo_Env_2030_ProfessionalUser");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2005_Environment",
                table: "UseCases",
                newName: "Expo_Env_2020_Environment");

            // The type, nullability and row-version flag are identical before and after. The only
            // change is the annotation that sets the MySQL value-generation strategy to
            // ComputedColumn for this concurrency token, which the target model marks as
            // ValueGeneratedOnAddOrUpdate.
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
            // Down starts with the inverse of the 6xxx block, here turning 6050_GlasMetal back
            // into 2088_GlasMetal. Each call swaps name and newName of its counterpart in Up.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_6050_GlasMetal",
                table: "UseCases",
                newName: "Expo_Env_2088_GlasMetal");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_6040_Paper",
                table: "UseCases",
                newName: "Expo_Env_2087_Paper");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_6030_DisposalChannel",
                table: "UseCases",
                newName: "Expo_Env_2086_DisposalChannel");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_6020_Recycling",
                table: "UseCases",
                newName: "Expo_Env_2085_Recycling");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_6010_DangerousWaste",
                table: "UseCases",
                newName: "Expo_Env_2081_DangerousWaste");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_6002_Reuse",
                table: "UseCases",
                newName: "Expo_Env_2080_Reuse");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5060_WaterIntensive",
                table: "UseCases",
                newName: "Expo_Env_2066_WaterIntensive");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5050_Bound",
                table: "UseCases",
                newName: "Expo_Env_2065_Bound");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5040_WaterTemporarily",
                table: "UseCases",
                newName: "Expo_Env_2064_WaterTemporarily");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5030_WaterIntensive",
                table: "UseCases",
                newName: "Expo_Env_2063_WaterIntensive");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5020_Bound",
                table: "UseCases",
                newName: "Expo_Env_2062_Bound");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5010_Interior",
                table: "UseCases",
                newName: "Expo_Env_2061_Interior");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_5002_Environment",
                table: "UseCases",
                newName: "Expo_Env_2060_Environment");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4050_DustTemperature",
                table: "UseCases",
                newName: "Expo_Env_2046_DustTemperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4040_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2045_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4030_Water",
                table: "UseCases",
                newName: "Expo_Env_2044_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4020_Temperature",
                table: "UseCases",
                newName: "Expo_Env_2042_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4010_Water",
                table: "UseCases",
                newName: "Expo_Env_2041_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_4002_ProfessionalUse",
                table: "UseCases",
                newName: "Expo_Env_2040_ProfessionalUse");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3100_Temperature",
                table: "UseCases",
                newName: "Expo_Env_2032_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3090_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2031_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3080_Water",
                table: "UseCases",
                newName: "Expo_Env_2030_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3070_Temperature",
                table: "UseCases",
                newName: "Expo_Env_2028_Temperature");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3060_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2027_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3050_Water",
                table: "UseCases",
                newName: "Expo_Env_2026_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3040_ProfessionalUser",
                table: "UseCases",
                newName: "Expo_Env_2025_ProfessionalUser");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3030_Environment",
                table: "UseCases",
                newName: "Expo_Env_2023_Environment");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3020_Water",
                table: "UseCases",
                newName: "Expo_Env_2022_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3010_Inside",
                table: "UseCases",
                newName: "Expo_Env_2021_Inside");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_3002_Consumer",
                table: "UseCases",
                newName: "Expo_Env_2020_Consumer");

            // The columns numbered 2020 through 2070 return to 2005 through 2010. This runs after
            // 3002_Consumer has already gone back to 2020_Consumer above. As in Up, the full names
            // differ, so the order does not matter.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2070_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2010_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2060_Water",
                table: "UseCases",
                newName: "Expo_Env_2009_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2050_ClosedProcess",
                table: "UseCases",
                newName: "Expo_Env_2008_ClosedProcess");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2040_Water",
                table: "UseCases",
                newName: "Expo_Env_2007_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2030_ProfessionalUser",
                table: "UseCases",
                newName: "Expo_Env_2006_ProfessionalUser");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_2020_Environment",
                table: "UseCases",
                newName: "Expo_Env_2005_Environment");

            // The remaining columns go back to the names they came from in Up.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2010_WasteWater",
                table: "UseCases",
                newName: "Expo_Env_2003_WasteWater");

            // The rename back to 2001_Environment runs before AddColumn re-creates
            // Expo_Env_2000_ProcessHelper. The two names differ, so either order would work.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_2000_Environment",
                table: "UseCases",
                newName: "Expo_Env_2001_Environment");

            // 1920 and 1910 return to 1902 and 1901, the exact inverse of the first two calls in
            // Up.
            migrationBuilder.RenameColumn(
                name: "Expo_Env_1920_Water",
                table: "UseCases",
                newName: "Expo_Env_1902_Water");

            migrationBuilder.RenameColumn(
                name: "Expo_Env_1910_Water",
                table: "UseCases",
                newName: "Expo_Env_1901_Water");

            // The column is created as a bool of type tinyint(1) with nullable set and no default
            // value passed. Every existing row therefore starts with null in it.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2002_Consumer",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // Expo_Env_2000_ProcessHelper comes back the same way. After Down, every existing row
            // holds null here, not the value it held before Up.
            migrationBuilder.AddColumn<bool>(
                name: "Expo_Env_2000_ProcessHelper",
                table: "UseCases",
                type: "tinyint(1)",
                nullable: true);

            // This reverses the AlterColumn in Up. OldAnnotation records the ComputedColumn
            // strategy as the state being left, and since no new annotation is given, the column
            // ends up without it. The type, nullability and row-version flag stay as they are.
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
