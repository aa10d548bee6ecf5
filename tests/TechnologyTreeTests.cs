/*
 * Exercises the technology tree end to end on the example assets: lookup in the scene, the
 * controllers built at initialization, availability events, requirement thresholds, the effects of
 * unlocking, formatted descriptions, and saving and loading. The coin figures trace through the
 * tests: Carpentry costs 50 and Runecraft 30, so earning 80 and unlocking everything leaves 0.
 * Settlers are added and killed by name through the concrete SettlersSceneManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using ElleLia.Core.Save.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Crafting.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Trade.Logic;
using Xunit;

namespace Tests
{
    public class TechnologyTreeTests
    {
        [Fact]
        public void SceneBuildsTheTreeAndFindsEntriesByGuidAndReference()
        {
            using var test = new TestGame();
            var technologies = test.Game.Technologies;
            var masonry = technologies.GetTechnology(test.Assets.Masonry.Guid);

            // The controllers are kept in the same order as the asset list, and each controller
            // wraps the matching data.
            Assert.Equal(test.Assets.Technologies, technologies.GetElements<TechnologyController>().Select(p_technology => p_technology.Data));
            // A TechnologyReference resolves to the same controller instance as a lookup by Guid.
            Assert.Same(masonry, technologies.GetTechnology(TestGame.Reference(test.Assets.Masonry)));
            // Adding a controller that is already present returns false and must not create a
            // duplicate.
            Assert.False(technologies.AddElement(masonry));
            Assert.Single(technologies.GetElements<TechnologyController>(), masonry);
            // An unknown Guid returns null and writes a "does not exist!" message to the log.
            Assert.Null(technologies.GetTechnology(Guid.NewGuid()));
            Assert.Contains("does not exist!", test.Log.ToString());
        }

        [Fact]
        public void InitializeMakesControllersLocksContentAndUnlocksOnInitEntries()
        {
            using var test = new TestGame();
            var carpentry = test.Game.Technology(test.Assets.Carpentry);
            var scene = test.Game.Scene;

            Assert.IsType<CoinsRequirementController>(carpentry.Requirements[0]);
            Assert.IsType<OtherTechnologyRequirementController>(carpentry.Requirements[1]);
            Assert.IsType<ItemUnlockerController>(carpentry.Unlockers[0]);
            Assert.IsType<CraftingUnlockerController>(carpentry.Unlockers[1]);
            Assert.NotNull(test.Assets.Carpentry.Requirements[0].Data.DescFormat);
            // Initialization registers the content of every locked technology as locked in the
            // trade, work station, crafting and construction managers.
            Assert.Equal(new[] { test.Assets.Plank, test.Assets.Chair }, scene.GetElement<ITradeSceneManager>().LockedItems);
            Assert.Equal(new[] { test.Assets.Plank, test.Assets.Chair }, scene.GetElement<IWorkStationsSceneManager>().LockedItems);
            Assert.Equal(new[] { test.Assets.ChairBlueprint }, scene.GetElement<ICraftingSceneManager>().LockedBlueprints);
            Assert.Equal(new object[] { test.Assets.Sawmill, test.Assets.SawmillRoof }, scene.GetElement<IConstructionSceneManager>().LockedBlueprints);
            // Foraging is unlocked during initialization, and its unlock message appears in the
            // log.
            Assert.True(test.Game.Technology(test.Assets.Foraging).IsUnlocked);
            Assert.False(carpentry.IsUnlocked);
            Assert.Contains("Private Message the colony forages", test.Log.ToString());
        }

        [Fact]
        public void AvailabilityChangesAreRaisedForEveryKindOfRequirement()
        {
            using var test = new TestGame();
            var changes = new List<(string, bool)>();
            foreach (var technology in test.Game.Technologies.GetElements<TechnologyController>())
            {
                technology.OnChangeAvailable += (p_technology, p_available) => changes.Add((p_technology.Data.Name, p_available));
            }

            // 50 coins reaches Carpentry's coin threshold, so Carpentry reports that it is
            // available.
            test.Game.EarnCoins(test.Assets, 50);
            Assert.Contains(("Carpentry", true), changes);

            changes.Clear();
            test.Game.Technology(test.Assets.Carpentry).Unlock();
            // Unlocking Carpentry meets Masonry's other-technology requirement, but 0 settlers is
            // short of 3, so Masonry reports false.
            Assert.Contains(("Masonry", false), changes);

            changes.Clear();
            var settlers = (SettlersSceneManager)test.Game.Scene.GetElement<ISettlersSceneManager>();
            settlers.AddSettler("Astrid");
            settlers.AddSettler("Bjorn");
            settlers.AddSettler("Sigrid");
            // Each new settler raises an event; only the third reaches the threshold of 3 and
            // turns the event to true.
            Assert.Equal(new[] { ("Masonry", false), ("Masonry", false), ("Masonry", true) }, changes);

            changes.Clear();
            test.Game.Scene.GetElement<IRunesSceneManager>().GetAettController(test.Assets.FreyrAett).Replenish();
            // The aett is complete, but Carpentry spent all 50 coins, so Runecraft's 30-coin
            // requirement keeps it unavailable.
            Assert.Equal(new[] { ("Runecraft", false) }, changes);
        }

        [Fact]
        public void RequirementsAreMetFromTheirThresholdOn()
        {
            using var test = new TestGame();
            var coins = test.Game.Technology(test.Assets.Carpentry).Requirements[0];
            var settlersCount = test.Game.Technology(test.Assets.Masonry).Requirements[0];
            var otherTechnology = test.Game.Technology(test.Assets.Masonry).Requirements[1];
            var aett = test.Game.Technology(test.Assets.Runecraft).Requirements[0];
            var settlers = (SettlersSceneManager)test.Game.Scene.GetElement<ISettlersSceneManager>();

            test.Game.EarnCoins(test.Assets, 49);
            settlers.AddSettler("Astrid");
            settlers.AddSettler("Bjorn");
            // Each requirement sits one step short: 49 of 50 coins, 2 of 3 settlers, Carpentry
            // locked and the aett not replenished.
            Assert.False(coins.CheckRequirement() || settlersCount.CheckRequirement() || otherTechnology.CheckRequirement() || aett.CheckRequirement());

            test.Game.EarnCoins(test.Assets, 1);
            settlers.AddSettler("Sigrid");
            test.Game.Technology(test.Assets.Carpentry).Unlock();
            test.Game.Scene.GetElement<IRunesSceneManager>().GetAettController(test.Assets.FreyrAett).Replenish();
            Assert.True(settlersCount.CheckRequirement() && otherTechnology.CheckRequirement() && aett.CheckRequirement());
            // Unlocking Carpentry spent the 50 coins, so the coin requirement fails again after
            // being met.
            Assert.False(coins.CheckRequirement());

            // Killing a settler drops the count to 2, below the threshold again.
            settlers.KillSettler("Bjorn");
            Assert.False(settlersCount.CheckRequirement());
        }

        [Fact]
        public void UnlockSpendsCoinsAppliesEveryUnlockerAndRaisesEvents()
        {
            using var test = new TestGame();
            var manager = test.Game.Scene.GetElement<TechnologySceneManager>();
            var unlocked = new List<TechnologyController>();
            manager.OnTechnologyUnlocked += unlocked.Add;
            // 80 covers exactly the two coin costs, 50 for Carpentry and 30 for Runecraft.
            test.Game.EarnCoins(test.Assets, 80);

            // Each technology is unlocked after the ones it requires, and the event list asserted
            // below must follow this order.
            foreach (var technology in new[] { test.Assets.Carpentry, test.Assets.Masonry, test.Assets.Runecraft })
            {
                test.Game.Technology(technology).Unlock();
            }

            Assert.Equal(0, test.Game.Inventory.GetCurrencyAmount());
            Assert.Empty(test.Game.Scene.GetElement<ITradeSceneManager>().LockedItems);
            Assert.Empty(test.Game.Scene.GetElement<IWorkStationsSceneManager>().LockedItems);
            Assert.Empty(test.Game.Scene.GetElement<ICraftingSceneManager>().LockedBlueprints);
            Assert.Empty(test.Game.Scene.GetElement<IConstructionSceneManager>().LockedBlueprints);
            // Runecraft's unlocker raises the trade level to 2.
            Assert.Equal(2, test.Game.Scene.GetElement<ITradeSceneManager>().TradeLevel);
            Assert.Contains("Shared Message research done, Private Message the colony builds chairs", test.Log.ToString());
            Assert.Equal(new[] { "Carpentry", "Masonry", "Runecraft" }, unlocked.Select(p_technology => p_technology.Data.Name));
        }

        [Fact]
        public void DescriptionsFormatTheSchemesLocalizedOrDebugText()
        {
            using var test = new TestGame();
            // With 20 coins, the coin texts read 20/50 for Carpentry and 20/30 for Runecraft.
            test.Game.EarnCoins(test.Assets, 20);

            // For each technology in tree order, the requirement texts come first and the unlocker
            // texts follow; the empty strings are entries that format to nothing.
            var texts = test.Game.Technologies.GetElements<TechnologyController>().SelectMany(p_technology =>
                p_technology.Requirements.Select(p_requirement => p_requirement.GetFormattedInfo())
                    .Concat(p_technology.Unlockers.Select(p_unlocker => p_unlocker.GetFormattedInfo())));

            Assert.Equal(new[]
            {
                "", "Coins: 20/50", "Requires Foraging", "Unlocks items: Plank, Chair", "Unlocks crafting of Chair", "",
                "Requires 3 settlers", "Requires Carpentry", "Unlocks the Sawmill", "Unlocks the upgrade Sawmill roof",
                "Requires Freyr's aett completed", "Coins: 20/30", "Trade level 2",
            }, texts);
        }

        [Fact]
        public void UnlockedEntriesAreSavedAndLoadedIntoANewScene()
        {
            using var test = new TestGame();
            test.Game.EarnCoins(test.Assets, 50);
            test.Game.Technology(test.Assets.Carpentry).Unlock();
            // Save writes to the path held by the assets, and the new GameScene built from the
            // same assets reads that file back.
            test.Game.Scene.GetElement<ISaveSceneManager>().Save();
            test.Game.Scene.Dispose();

            var loaded = new GameScene(test.Assets);

            Assert.True(loaded.Technology(test.Assets.Carpentry).IsUnlocked);
            Assert.False(loaded.Technology(test.Assets.Masonry).IsUnlocked);
            Assert.Empty(loaded.Scene.GetElement<ITradeSceneManager>().LockedItems);
            // The 50 coins earned were spent on Carpentry before saving, so the loaded inventory
            // shows 0.
            Assert.Equal(0, loaded.Inventory.GetCurrencyAmount());

            // A manager that is created and then disposed without ever being initialized must not
            // throw.
            new TechnologySceneManager(loaded.Scene, Inspector.Asset<SaveContainerElementRefSO>("Technologies_Save")).DisposeElement();
        }

        [Fact]
        public void SaveRegistersLoadOnReadOrAtOnceWhenSubscribedLate()
        {
            var path = Path.Combine(Path.GetTempPath(), $"technology-test-{Guid.NewGuid()}.json");
            // The scene argument is null, so these managers are tested on their own against a
            // private temporary file.
            var saving = new SaveSceneManager(null, path);
            saving.InitializeElement();
            // This manager was initialized before the file existed, so the throwing load callback
            // passes only if load is never invoked.
            saving.SubscribeRegister(new("a"), p_register => p_register.SetValue(0, 5), _ => throw new InvalidOperationException("no file yet"));
            saving.Save();

            int early = 0, late = 0;
            bool unsaved = false;
            var loading = new SaveSceneManager(null, path);
            loading.SubscribeRegister(new("a"), _ => { }, p_register => early = p_register.GetValue<int>(0));
            // A register subscribed before InitializeElement is not loaded until initialization
            // reads the file.
            Assert.Equal(0, early);
            loading.InitializeElement();
            // Key "b" was never saved, so its load callback must not run.
            loading.SubscribeRegister(new("b"), _ => { }, _ => unsaved = true);
            var lateLoading = new SaveSceneManager(null, path);
            lateLoading.InitializeElement();
            // Subscribing after initialization loads at once, from the file that was already read.
            lateLoading.SubscribeRegister(new("a"), _ => { }, p_register => late = p_register.GetValue<int>(0));
            File.Delete(path);

            Assert.Equal((5, 5, false), (early, late, unsaved));
        }
    }
}
