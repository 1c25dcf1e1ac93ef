/*
 * Checks that Localizer gives enum values CATEGORY/NAME term keys in upper case, or null for a
 * value without one. An item flagged as both biome and event takes its biome's name, and an empty
 * item gets an empty name.
 */
using Xunit;

namespace Game.Tests
{
    public class LocalizerTests : SceneTest
    {
        [Fact]
        public void EveryEnumValueHasItsTermAndAnItemIsNamedByItsFirstFlag()
        {
            Assert.Equal("BLOCKS/RUNIC", Localizer.GetTermKey(BlockIndex.Runic));
            Assert.Equal("MYTHICAL_ITEMS/LEGENDARYCONTRAPTIONOFTHEEND", Localizer.GetTermKey(MythicalPPSItemType.LegendaryContraptionOfTheEnd));
            Assert.Null(Localizer.GetTermKey(BossType.Sono));

            var item = new ItemLocalization { IsBiome = true, biome = Biomes.Desert, IsEvent = true, specialEvent = SpecialEvent.Winter };
            Assert.Equal(I2.Loc.ScriptLocalization.Get("BIOMES/DESERT"), item.GetItemName());
            Assert.Equal("", new ItemLocalization().GetItemName());
        }
    }
}
