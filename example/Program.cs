using System;
using System.IO;
using System.Linq;
using ElleLia.VF.Technology.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Crafting.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Technology.Presentation;
using ElleLia.VF.Trade.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// Starts the game as Unity would and plays a short session, printing what the game shows.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var savePath = Path.Combine(Path.GetTempPath(), "technology-example-save.json");
            File.Delete(savePath);
            var assets = new GameAssets(savePath);

            Step("The scene starts");
            var game = new GameScene(assets);
            foreach (var technology in game.Technologies.GetElements<TechnologyController>())
            {
                technology.OnChangeAvailable += (p_technology, p_available) => Console.WriteLine($"  {p_technology.Data.Name} is {(p_available ? "now" : "not")} available");
            }

            PrintTree(game);
            PrintContent(game);

            Step("The player opens the research panel with 20 coins");
            var ui = game.Scene.GetElement<UISceneManager>();
            ui.OpenPanel(assets.PanelScheme);
            game.EarnCoins(assets, 20);
            PrintPanel(game);
            game.ClickTechnology(assets.Carpentry, 1900f, 400f);
            PrintPopup(game);
            game.Find<Button>("Button").OnPointerClick(null);
            Console.WriteLine($"  Carpentry unlocked after a click on the disabled button: {game.Technology(assets.Carpentry).IsUnlocked}");

            Step("The player earns 60 coins and unlocks Carpentry");
            game.EarnCoins(assets, 60);
            game.ClickTechnology(assets.Carpentry);
            PrintPopup(game);
            game.Find<Button>("Button").OnPointerClick(null);
            PrintPopup(game);
            Console.WriteLine($"  Coins left: {game.Inventory.GetCurrencyAmount()}");
            PrintContent(game);

            Step("The player hovers Masonry, selects it, and three settlers arrive");
            var masonryButton = game.Find<TechnologyButtonRef>(assets.Masonry.Guid.ToString());
            masonryButton.OnPointerEnter(null);
            Console.WriteLine($"  Hovered: unlocked frame shown {masonryButton.UnlockedFrame.gameObject.activeSelf}");
            masonryButton.OnPointerExit(null);
            game.ClickTechnology(assets.Masonry);
            PrintPopup(game);
            var settlers = (SettlersSceneManager)game.Scene.GetElement<ISettlersSceneManager>();
            foreach (var name in new[] { "Astrid", "Bjorn", "Sigrid" })
            {
                settlers.AddSettler(name);
            }

            game.ClickTechnology(assets.Masonry);
            game.Find<Button>("Button").OnPointerClick(null);
            PrintContent(game);

            Step("The player replenishes Freyr's aett, reopens the panel and unlocks Runecraft");
            game.Scene.GetElement<IRunesSceneManager>().GetAettController(assets.FreyrAett).Replenish();
            ui.ClosePanel(assets.PanelScheme);
            ui.OpenPanel(assets.PanelScheme);
            PrintPanel(game);
            game.ClickTechnology(assets.Runecraft);
            game.Find<Button>("Button").OnPointerClick(null);
            PrintContent(game);

            Step("The player selects Foraging, then clicks the background");
            game.ClickTechnology(assets.Foraging);
            PrintPopup(game);
            game.Find<Button>("Background_Button").OnPointerClick(null);
            PrintPanel(game);
            PrintTree(game);

            Step("Quest and achievement");
            Console.WriteLine($"  Quest objective now: {game.Scene.GetElement<QuestSceneManager>().CurrentObjective ?? "(quest complete)"}");
            foreach (var achievement in game.Scene.GetElement<AchievementsSceneManager>().Achievements)
            {
                Console.WriteLine($"  {achievement.GetType().Name}: granted {achievement.IsUnlocked}");
            }

            Step("A reference to an unknown technology");
            var unknown = Data<TechnologyReference>(("_technologyGuid", Guid.NewGuid().ToString()));
            Console.WriteLine($"  Found: {game.Technologies.GetTechnology(unknown)?.Data.Name ?? "nothing"}");

            Step("Controls for other panels");
            PlayOtherControls();

            Step("The player saves; the scene is built anew and loads the save");
            game.Scene.GetElement<ISaveSceneManager>().Save();
            game.Scene.Dispose();
            var loaded = new GameScene(assets);
            PrintTree(loaded);
            PrintContent(loaded);
        }

        private static void PlayOtherControls()
        {
            var select = new GameObject("Select_Button").AddComponent<TechnologySelectButton>();
            var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
            var localize = new GameObject("Localize").AddComponent<LocalizeStringEvent>();
            localize.OnUpdateString.AddListener(p_text => label.text = p_text);
            var button = new GameObject("Button").AddComponent<Button>();
            var progress = new GameObject("Progress").AddComponent<Image>();
            Set(select, ("_button", button), ("_name", localize), ("_selectMark", new GameObject("Mark").AddComponent<Image>()),
                ("_hasProgressBar", true), ("_progress", progress));
            select.OnPressed += () => Console.WriteLine("  Select button pressed");
            select.Init(new LocalizedString("Technologies", "masonry"));
            select.SetProgress(0.5f);
            button.OnPointerClick(null);
            select.Check();
            select.Hide();
            Console.WriteLine($"  Select button \"{label.text}\", progress {progress.fillAmount}, hidden {!select.gameObject.activeSelf}");
            Set(select, ("_hasProgressBar", false)).SetProgress(1f);

            var upgrade = new GameObject("Upgrade").AddComponent<TechnologyPanelPopupUpgradeController>();
            var groups = new[] { "_normalFrame", "_selectedFrame", "_disabledFrame", "_normalIcon", "_selectedIcon", "_contentCanvasGroup" }
                .Select(p_field => (p_field, (object)new GameObject(p_field).AddComponent<CanvasGroup>())).ToArray();
            Set(upgrade, groups);
            Set(upgrade, ("_upgradeNameLabel", label), ("_description", new GameObject("Description").AddComponent<TextMeshProUGUI>()),
                ("_upgradeButton", new GameObject("Upgrade_Button").AddComponent<Button>()));
            upgrade.SetupElement("Stone walls", "Sturdier walls", true);
            upgrade.OnPointerEnter(null);
            Console.WriteLine($"  Upgrade hovered: selected frame alpha {((CanvasGroup)groups[1].Item2).alpha}");
            upgrade.SetPurchaseState(true);
            upgrade.OnPointerExit(null);
            Console.WriteLine($"  Upgrade purchased {upgrade.IsPurchased}, selected frame alpha {((CanvasGroup)groups[1].Item2).alpha}");
        }

        private static void Step(string p_title) => Console.WriteLine($"\n== {p_title}");

        private static void PrintTree(GameScene p_game)
        {
            foreach (var technology in p_game.Technologies.GetElements<TechnologyController>())
            {
                Console.WriteLine($"  {technology.Data.Name}: {(technology.IsUnlocked ? "unlocked" : technology.IsAvailable ? "available" : "locked")}");
                foreach (var info in technology.Requirements.Select(p_requirement => p_requirement.GetFormattedInfo())
                    .Concat(technology.Unlockers.Select(p_unlocker => p_unlocker.GetFormattedInfo())).Where(p_info => p_info != ""))
                {
                    Console.WriteLine($"    - {info}");
                }
            }
        }

        private static void PrintContent(GameScene p_game)
        {
            var trade = p_game.Scene.GetElement<ITradeSceneManager>();
            Console.WriteLine($"  Locked for trade: [{string.Join(", ", trade.LockedItems.Select(p_item => p_item.name))}], trade level {trade.TradeLevel}"
                + $"\n  Locked at work stations: [{string.Join(", ", p_game.Scene.GetElement<IWorkStationsSceneManager>().LockedItems.Select(p_item => p_item.name))}]"
                + $"\n  Locked crafting: [{string.Join(", ", p_game.Scene.GetElement<ICraftingSceneManager>().LockedBlueprints.Select(p_item => p_item.name))}]"
                + $"\n  Locked constructions: [{string.Join(", ", p_game.Scene.GetElement<IConstructionSceneManager>().LockedBlueprints.Select(p_item => p_item.name))}]");
        }

        private static void PrintPanel(GameScene p_game)
        {
            foreach (var button in p_game.Panel.gameObject.GetComponentsInChildren<TechnologyButtonRef>())
            {
                Console.WriteLine($"  [{button.Label.text}] {(button.UnlockedFrame.gameObject.activeSelf ? "unlocked frame" : "normal frame")}");
            }

            foreach (var line in p_game.Panel.gameObject.GetComponentsInChildren<LineToTechnologyController>())
            {
                var image = line.GetComponent<Image>();
                Console.WriteLine($"  {line.gameObject.name}: {(image.color.g < 0.6f ? "grey" : "amber")}, sibling {line.transform.GetSiblingIndex()}");
            }

            foreach (var blocker in p_game.Panel.gameObject.GetComponentsInChildren<TechnologyBlockerController>())
            {
                Console.WriteLine($"  {blocker.gameObject.name}: {(blocker.GetComponent<CanvasGroup>().blocksRaycasts ? "blocking" : "cleared")}");
            }

            Console.WriteLine($"  Popup open: {p_game.Find<PanelElement>("Popup").gameObject.activeSelf}");
        }

        private static void PrintPopup(GameScene p_game)
        {
            var popup = p_game.Find<PanelElement>("Popup");
            var unlock = p_game.Find<Button>("Button");
            var costs = p_game.Find<PanelElement>("Cost_Rows").gameObject.GetComponentsInChildren<TechnologyCostRef>()
                .Select(p_row => p_row.GetComponentsInChildren<TextMeshProUGUI>()[0].text);
            Console.WriteLine($"  Popup at {popup.transform.position}: \"{popup.GetReference<TextMeshProUGUI>("Title").text}\""
                + $" - {popup.GetReference<TextMeshProUGUI>("Description").text} (icon {popup.GetReference<Image>("Icon").sprite?.name})"
                + $"\n    {popup.GetReference<TextMeshProUGUI>("Cost").text}: [{string.Join(", ", costs)}]"
                + (popup.GetReference<CanvasGroup>("Settlers_Group").alpha > 0f ? $", settlers {popup.GetReference<TextMeshProUGUI>("Settlers").text}" : "")
                + $"\n    [{p_game.Find<TextMeshProUGUI>("Text").text}] usable {unlock.interactable && p_game.Find<CanvasGroup>("Canvas_Group").interactable}"
                + $", alpha {p_game.Find<CanvasGroup>("Canvas_Group").alpha}"
                + (p_game.Find<TextMeshProUGUI>("Unavailable_Text").gameObject.activeSelf ? ", marked unavailable" : ""));
        }
    }
}
