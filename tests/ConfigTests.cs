/*
 * Loads every shipped config table through its loader and spot-checks the static maps they fill.
 * The second test then points Application.dataPath at an empty temporary folder. There it checks
 * that a failed load leaves the map untouched, and writes a small tips file to see how rows are
 * parsed. A finally block restores dataPath so later tests read the shipped files again.
 */
using System.IO;
using UnityEngine;
using Valsania.Manager;
using Xunit;

/// <summary>The config loaders read the shipped TSV files through Resources.</summary>
public class ConfigTests
{
    [Fact]
    public void EachLoaderFillsItsMapFromTheShippedFiles()
    {
        Assert.True(new TranslateConfigLoader().loadConfigData());
        Assert.True(new CharacterInfoConfigLoader().loadConfigData());
        Assert.True(new CharacterPropertyConfigLoader().loadConfigData());
        Assert.True(new EnemyLevelProperyConfigLoader().loadConfigData());
        Assert.True(new GameLevelConfigLoader().loadConfigData());
        Assert.True(new LevelDropConfigLoader().loadConfigData());
        Assert.True(new ShopArticleConfigLoader().loadConfigData());
        Assert.True(new StrategyTipsConfigLoader().loadConfigData());

        LanguageManager.Language = LanguageType.english;
        Assert.NotEqual(string.Empty, TranslateConfig.GetLValue(2));
        Assert.Equal(11, CharacterInfoConfig.characterInfoMap.Count);
        Assert.True(CharacterInfoConfig.characterInfoMap[100].isDefault);
        Assert.True(CharacterInfoConfig.characterInfoMap[102].unlockLevel < 0);
        Assert.True(CharacterLevelPropertyConfig.characterPropertyDic[200][2].hp > CharacterLevelPropertyConfig.characterPropertyDic[200][1].hp);
        Assert.Equal(3, EnemyLevelPropertyConfig.propertyDic[3].type);
        // The check runs on every map value, so each list must hold 12 levels, not only the first
        // one.
        Assert.All(GameLevelConfig.dataMap.Values, levels => Assert.Equal(12, levels.Count));
        Assert.True(LevelDropConfig.dataMap.ContainsKey(12));
        Assert.Contains(ShopArticleConfig.dataMap.Values, c => c.type == 5);
        Assert.NotEmpty(StrategyTipsConfig.dataList);
    }

    [Fact]
    public void MissingFileReturnsFalseAndKeepsTheMapAndARowWithoutKeyIsSkipped()
    {
        // Loads the shipped file first, so the map holds its 11 entries before the failing load.
        Assert.True(new CharacterInfoConfigLoader().loadConfigData());
        string shipped = Application.dataPath;
        string assets = Path.Combine(Path.GetTempPath(), "game-test-config-" + System.Guid.NewGuid().ToString("N"));
        Application.dataPath = assets;
        try
        {
            Assert.False(new CharacterInfoConfigLoader().loadConfigData());
            // A failed load leaves the static map as it was: still 11 entries, not emptied.
            Assert.Equal(11, CharacterInfoConfig.characterInfoMap.Count);

            Directory.CreateDirectory(Path.Combine(assets, "Resources", "config"));
            // The file has two header lines, then key 9001, a row holding only a tab, and 9002.
            // The blank row adds nothing, so the list reads 9001, 9002 in file order.
            File.WriteAllText(Path.Combine(assets, "Resources", "config", "strategy_tips.txt"), "tips\ncontentid\n9001\n\t\n9002");
            Assert.True(new StrategyTipsConfigLoader().loadConfigData());
            Assert.Equal(new[] { 9001, 9002 }, StrategyTipsConfig.dataList.ConvertAll(c => c.contentid));
        }
        finally
        {
            Application.dataPath = shipped;
        }
    }
}
