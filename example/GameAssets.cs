using System.Collections.Generic;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Crafting.Data;
using ElleLia.VF.Crafting.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Rune.Data;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Data;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Technology.Presentation;
using ElleLia.VF.Trade.Logic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Zenject;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// The game's assets as the editor makes them: items, blueprints, an aett, the research schemes,
    /// a small tree using every requirement and unlocker kind, the string tables and the installers.
    /// </summary>
    internal class GameAssets
    {
        public readonly ItemSchemeSO Coin = Item(1, "Coin");
        public readonly ItemSchemeSO Plank = Item(2, "Plank");
        public readonly ItemSchemeSO Chair = Item(3, "Chair");
        public readonly CraftingBlueprintSO ChairBlueprint;
        public readonly ConstructionBlueprintSO Sawmill = Asset<ConstructionBlueprintSO>("Sawmill");
        public readonly StageElementBlueprintSO SawmillRoof = Asset<StageElementBlueprintSO>("Sawmill roof");
        public readonly RunesAettSchemeSO FreyrAett = Asset<RunesAettSchemeSO>("Freyr_Aett_SO", ("_name", "Freyr's aett"));

        public readonly TechnologyData Foraging;
        public readonly TechnologyData Carpentry;
        public readonly TechnologyData Masonry;
        public readonly TechnologyData Runecraft;
        public readonly TechnologiesCategoriesDatabaseSO Database;

        public readonly TechnologyQuestNode ResearchMasonry;
        public readonly TechnologyPanelControllerSchemeSO PanelScheme;
        public readonly InventoryInstaller PlayerInstaller;
        public readonly ScriptableObjectInstaller[] SceneInstallers;

        public GameAssets(string p_saveFilePath)
        {
            var strings = LocalizationSettings.StringDatabase;
            strings.AddTable("Quests", new Dictionary<string, string> { ["research_technology"] = "Research {0}" });
            strings.AddTable("UI", new Dictionary<string, string> { ["unlock"] = "Unlock", ["cost"] = "Cost" });
            strings.AddTable("Technologies", new Dictionary<string, string>
            {
                ["carpentry"] = "Carpentry", ["carpentry_desc"] = "Planks, chairs and tables.",
                ["masonry"] = "Masonry", ["masonry_desc"] = "Stone walls and a sawmill.",
                ["runecraft"] = "Runecraft", ["runecraft_desc"] = "Runes carved for traders.", ["coins_desc"] = "Coins: {1}/{0}",
            });

            ChairBlueprint = Asset<CraftingBlueprintSO>("Chair_Blueprint",
                ("_craftedItemProductionScheme", Data<ItemProductionScheme>(("_itemScheme", Chair))));

            var coins = Asset<CoinsRequirementSchemeSO>("Player_Coins_SO", ("_coinScheme", Coin), ("DescFormat", Desc(null, "coins_desc")));
            var technology = Asset<OtherTechnologyRequirementSchemeSO>("Technology_SO", ("DescFormat", Desc("Requires {0}")));
            var aett = Asset<RuneAettRequirementSchemeSO>("Runes_Aett_SO", ("DescFormat", Desc("Requires {0} completed")));
            var settlers = Asset<SettlersCountRequirementSchemeSO>("Settlers_Count_SO", ("DescFormat", Desc("Requires {0} settlers")));
            var items = Asset<ItemUnlockerSchemeSO>("Item_Unlocker_SO", ("DescFormat", Desc("Unlocks items: {0}")));
            var crafting = Asset<CraftingUnlockerSchemeSO>("Crafting_Unlocker_SO", ("DescFormat", Desc("Unlocks crafting of {0}")));
            var construction = Asset<ConstructionUnlockerSchemeSO>("Construction_Unlocker_SO", ("DescFormat", Desc("Unlocks the {0}")));
            var upgrade = Asset<ConstructionUpgradeUnlockerSchemeSO>("Construction_Upgrade_Unlocker_SO", ("DescFormat", Desc("Unlocks the upgrade {0}")));
            var trading = Asset<TradingLevelUnlockerSchemeSO>("Trading_Level_Unlocker_SO", ("DescFormat", Desc("Trade level {0}")));
            var debug = Asset<DebugUnlockerSchemeSO>("Debug_Unlocker_SO", ("DescFormat", Desc("-")), ("_sharedMessage", "research done"));

            Foraging = Entry("Foraging", null, true, true);
            Foraging.Unlockers.Add(Unlocker(debug, Data<DebugUnlockerData>(("_message", "the colony forages"))));

            Carpentry = Entry("Carpentry", "carpentry", false, false);
            Carpentry.Requirements.Add(Requirement(coins, Data<CoinRequirementData>(("_amount", 50))));
            Carpentry.Requirements.Add(Requirement(technology, Data<OtherTechnologyRequirementData>(("_ref", Reference(Foraging)))));
            Carpentry.Unlockers.Add(Unlocker(items, Data<ItemUnlockerData>(("_itemSchemes", new[] { Plank, Chair }))));
            Carpentry.Unlockers.Add(Unlocker(crafting, Data<CraftingUnlockerData>(("_blueprint", ChairBlueprint))));
            Carpentry.Unlockers.Add(Unlocker(debug, Data<DebugUnlockerData>(("_message", "the colony builds chairs"))));

            Masonry = Entry("Masonry", "masonry", false, false);
            Masonry.Requirements.Add(Requirement(settlers, Data<SettlersCountRequirementData>(("_count", 3))));
            Masonry.Requirements.Add(Requirement(technology, Data<OtherTechnologyRequirementData>(("_ref", Reference(Carpentry)))));
            Masonry.Unlockers.Add(Unlocker(construction, Data<ConstructionUnlockerData>(("_blueprint", Sawmill))));
            Masonry.Unlockers.Add(Unlocker(upgrade, Data<ConstructionUpgradeUnlockerData>(("_blueprint", SawmillRoof))));

            Runecraft = Entry("Runecraft", "runecraft", false, false);
            Runecraft.Requirements.Add(Requirement(aett, Data<RuneAettRequirementData>(("_scheme", FreyrAett))));
            Runecraft.Requirements.Add(Requirement(coins, Data<CoinRequirementData>(("_amount", 30))));
            Runecraft.Unlockers.Add(Unlocker(trading, Data<TradingLevelUnlockerData>(("_level", 3))));

            var category = Asset<TechnologiesCategoryConfigSO>("Colony_SO",
                ("_technologies", new List<TechnologyData> { Foraging, Carpentry, Masonry, Runecraft }));
            Database = Asset<TechnologiesCategoriesDatabaseSO>("Technologies_Database");
            Database.Elements = new[] { category };

            ResearchMasonry = Asset<TechnologyQuestNode>("Research_Masonry", ("_technologyRef", Reference(Masonry)));
            PanelScheme = Asset<TechnologyPanelControllerSchemeSO>("Technology_Panel",
                ("_unlockTechnologyText", new LocalizedString("UI", "unlock")),
                ("_unlockCostText", new LocalizedString("UI", "cost")),
                ("_sfxCollection", Data<TechnologyPanelSFXCollection>(
                    ("TechnologyButtonSFX", Data<AK.Wwise.Event>(("Name", "Play_Technology_Button"))),
                    ("UnlockButtonSFX", Data<AK.Wwise.Event>(("Name", "Play_Unlock"))),
                    ("DeselectButtonSFX", Data<AK.Wwise.Event>(("Name", "Play_Deselect"))))));

            PlayerInstaller = Asset<InventoryInstaller>("Inventory_Installer", ("_currency", Coin));
            SceneInstallers = new ScriptableObjectInstaller[]
            {
                Asset<SaveSceneInstaller>("Save_Installer", ("_filePath", p_saveFilePath)),
                Asset<TradeSceneInstaller>("Trade_Installer"),
                Asset<SettlementSceneInstaller>("Settlement_Installer"),
                Asset<CraftingSceneInstaller>("Crafting_Installer"),
                Asset<ConstructionSceneInstaller>("Construction_Installer"),
                Asset<RunesSceneInstaller>("Runes_Installer"),
                Asset<TechnologySceneInstaller>("Technology_Installer", ("_saveRef", Asset<SaveContainerElementRefSO>("Technologies_Save"))),
                Asset<QuestSceneInstaller>("Quest_Installer", ("_nodes", new List<QuestNode> { ResearchMasonry })),
                Asset<AchievementsSceneInstaller>("Achievements_Installer", ("_achievements", new List<ElleLia.VF.Achievements.Data.AchievementSchemeSO>
                {
                    Asset<UnlockAllTechnologiesAchievementsSchemeSO>("Unlock all technologies"),
                })),
                Asset<UISceneInstaller>("UI_Installer"),
            };
        }

        public IEnumerable<TechnologyData> Technologies => new[] { Foraging, Carpentry, Masonry, Runecraft };

        private static ItemSchemeSO Item(ulong p_id, string p_name)
        {
            return Asset<ItemSchemeSO>(p_name, ("_elementID", p_id),
                ("_data", Data<ItemData>(("_name", p_name), ("_icon", new Sprite { name = p_name + " icon" }))));
        }

        private static DescFormat Desc(string p_debugText, string p_key = null)
        {
            return Data<DescFormat>(("_debugDescInfo", p_debugText), ("_descInfo", new LocalizedString("Technologies", p_key)));
        }

        private static TechnologyData Entry(string p_debugName, string p_key, bool p_unlockOnInit, bool p_isUnavailable)
        {
            return Data<TechnologyData>(("_debugName", p_debugName), ("_icon", new Sprite { name = p_debugName + " icon" }),
                ("_localizedName", new LocalizedString("Technologies", p_key)),
                ("_description", new LocalizedString("Technologies", p_key == null ? null : p_key + "_desc")),
                ("_unlockOnInit", p_unlockOnInit), ("_isUnavailable", p_isUnavailable));
        }

        private static TechnologyReference Reference(TechnologyData p_technology)
        {
            return Data<TechnologyReference>(("_technologyGuid", p_technology.Guid.ToString()));
        }

        private static TechnologyData.RequirementData Requirement(TechnologyRequirementSchemeSO p_scheme, TechnologyRequirementData p_data)
        {
            return Data<TechnologyData.RequirementData>(("_scheme", p_scheme), ("_data", p_data));
        }

        private static TechnologyData.UnlockerData Unlocker(TechnologyUnlockerSchemeSO p_scheme, TechnologyUnlockerData p_data)
        {
            return Data<TechnologyData.UnlockerData>(("_scheme", p_scheme), ("_data", p_data));
        }
    }
}
