/*
 * Drives the technology panel through a TestGame and checks what the player sees: texts, button
 * state, popup placement, cost rows, hover frames, line colours and order, and aett blockers. It
 * also checks a few panel pieces built by hand. Clicks go through the stub button, which ignores
 * inactive or non-interactable buttons and those under a non-interactable canvas group, so a
 * refused click behaves as a player's would. Sounds and errors are checked through the test's log.
 */
using System;
using System.Linq;
using Example;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Technology.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using Xunit;
using static Example.Inspector;

namespace Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Passes the optional asset edit to TestGame, then opens the panel described by the
        /// assets' panel scheme.
        /// </summary>
        private static TestGame OpenPanel(Action<GameAssets> p_edit = null)
        {
            var test = new TestGame(p_edit);
            test.Game.Scene.GetElement<UISceneManager>().OpenPanel(test.Assets.PanelScheme);
            return test;
        }

        private static string Text(TestGame p_test, string p_name) => p_test.Game.Find<TextMeshProUGUI>(p_name).text;

        /// <summary>
        /// Usable means both the button and the group named Canvas_Group are interactable; the
        /// alpha is read from that group.
        /// </summary>
        private static (bool Interactable, float Alpha) UnlockButton(TestGame p_test)
        {
            var group = p_test.Game.Find<CanvasGroup>("Canvas_Group");
            return (p_test.Game.Find<Button>("Button").interactable && group.interactable, group.alpha);
        }

        /// <summary>
        /// Only active rows count, because GetComponentsInChildren skips objects inactive in the
        /// hierarchy; each row reports its first text, and a row's own texts come before its
        /// children's.
        /// </summary>
        private static string[] CostRows(TestGame p_test)
        {
            return p_test.Game.Find<PanelElement>("Cost_Rows").gameObject.GetComponentsInChildren<TechnologyCostRef>()
                .Select(p_row => p_row.GetComponentsInChildren<TextMeshProUGUI>()[0].text).ToArray();
        }

        [Fact]
        public void PlayerSelectsAndUnlocksAnEntryThroughThePanel()
        {
            using var test = OpenPanel();
            test.Game.EarnCoins(test.Assets, 50);

            test.Game.ClickTechnology(test.Assets.Carpentry);
            Assert.Equal(("Carpentry", "Planks, chairs and tables.", "Unlock"), (Text(test, "Title"), Text(test, "Description"), Text(test, "Text")));
            Assert.Equal("Carpentry icon", test.Game.Find<Image>("Icon").sprite.name);
            test.Game.Find<Button>("Button").OnPointerClick(null);

            Assert.True(test.Game.Technology(test.Assets.Carpentry).IsUnlocked);
            Assert.Equal(0, test.Game.Inventory.GetCurrencyAmount());
            Assert.Equal(0f, test.Game.Find<CanvasGroup>("Requirements").alpha);
            Assert.True(test.Game.Find<Image>("Unlocked_Frame").gameObject.activeSelf);
            // Replace drops carriage returns so the two log lines match under either newline
            // convention; the check also fixes their order, with the button sound right before the
            // unlock sound.
            Assert.Contains("(sound Play_Technology_Button posted on Main_Camera)\n(sound Play_Unlock posted", test.Log.ToString().Replace("\r", ""));
        }

        [Fact]
        public void UnlockButtonIsUsableOnlyForAnAvailableLockedEntryThatIsNotUnavailable()
        {
            using var test = OpenPanel(p_assets => Set(p_assets.Runecraft, ("_isUnavailable", true)));
            test.Game.Scene.GetElement<IRunesSceneManager>().GetAettController(test.Assets.FreyrAett).Replenish();

            test.Game.ClickTechnology(test.Assets.Carpentry);
            // With no coins earned, the button is expected dimmed to 0.4, the panel's
            // DISABLED_ALPHA, and not interactable.
            Assert.Equal((false, 0.4f), UnlockButton(test));

            test.Game.EarnCoins(test.Assets, 80);
            test.Game.ClickTechnology(test.Assets.Carpentry);
            // 80 coins cover Carpentry's cost of 50, so the same entry now gives a usable, fully
            // opaque button.
            Assert.Equal((true, 1f), UnlockButton(test));

            test.Game.ClickTechnology(test.Assets.Foraging);
            // For Foraging the button is expected hidden outright, with alpha 0 rather than
            // dimmed.
            Assert.Equal((false, 0f), UnlockButton(test));

            test.Game.ClickTechnology(test.Assets.Runecraft);
            Assert.False(UnlockButton(test).Interactable);
            Assert.True(test.Game.Find<TextMeshProUGUI>("Unavailable_Text").gameObject.activeSelf);
            test.Game.Find<Button>("Button").OnPointerClick(null);
            Assert.False(test.Game.Technology(test.Assets.Runecraft).IsUnlocked);
        }

        [Fact]
        public void PopupShowsOneCostRowPerCoinRequirementAndTheSettlersLineClampedByTheLimiter()
        {
            using var test = OpenPanel();
            test.Game.EarnCoins(test.Assets, 20);

            // Two clicks at the same x; the assertion below expects the second click's (1900,
            // 1000) to become (1500, 900), so the limiter caps both coordinates.
            test.Game.ClickTechnology(test.Assets.Carpentry, 1900f, 400f);
            test.Game.ClickTechnology(test.Assets.Carpentry, 1900f, 1000f);
            // 20 of 50 coins held gives one row, with the held amount wrapped in a grey colour
            // tag.
            Assert.Equal(new[] { "<color=grey>20</color>/50" }, CostRows(test));
            Assert.Equal(new Vector3(1500f, 900f, 0f), test.Game.Find<PanelElement>("Popup").transform.position);
            Assert.Equal("Coin icon", test.Game.Find<PanelElement>("Cost_Rows").gameObject.GetComponentsInChildren<Image>()[0].sprite.name);

            test.Game.EarnCoins(test.Assets, 30);
            test.Game.ClickTechnology(test.Assets.Carpentry);
            Assert.Equal(new[] { "50/50" }, CostRows(test));

            test.Game.ClickTechnology(test.Assets.Masonry);
            // Masonry has no coin row; its settlers line shows at full alpha, with 0 of 3 in grey.
            Assert.Empty(CostRows(test));
            Assert.Equal((1f, "<color=grey>0</color>/3"), (test.Game.Find<CanvasGroup>("Settlers_Group").alpha, Text(test, "Settlers")));
        }

        [Fact]
        public void BackgroundClickDeselectsAndClosesThePopup()
        {
            using var test = OpenPanel();
            test.Game.ClickTechnology(test.Assets.Carpentry);

            // A background click deselects: the popup is hidden, the cost rows are gone,
            // Carpentry's highlight frame is off and the deselect sound is posted.
            test.Game.Find<Button>("Background_Button").OnPointerClick(null);

            Assert.False(test.Game.Find<PanelElement>("Popup").gameObject.activeSelf);
            Assert.Empty(CostRows(test));
            Assert.False(test.Game.Find<TechnologyButtonRef>(test.Assets.Carpentry.Guid.ToString()).UnlockedFrame.gameObject.activeSelf);
            Assert.Contains("Play_Deselect", test.Log.ToString());
        }

        [Fact]
        public void HoverSwapsFramesOnlyOnALockedButtonThatIsNotSelected()
        {
            using var test = OpenPanel();
            var carpentry = test.Game.Find<TechnologyButtonRef>(test.Assets.Carpentry.Guid.ToString());
            var foraging = test.Game.Find<TechnologyButtonRef>(test.Assets.Foraging.Guid.ToString());

            // Hovering a locked, unselected button swaps its normal frame for the highlight frame,
            // and leaving swaps it back.
            carpentry.OnPointerEnter(null);
            Assert.Equal((false, true), (carpentry.NormalFrame.gameObject.activeSelf, carpentry.UnlockedFrame.gameObject.activeSelf));
            carpentry.OnPointerExit(null);
            Assert.Equal((true, false), (carpentry.NormalFrame.gameObject.activeSelf, carpentry.UnlockedFrame.gameObject.activeSelf));

            test.Game.ClickTechnology(test.Assets.Carpentry);
            // After Carpentry is selected, exits on Carpentry and on Foraging leave both highlight
            // frames on.
            carpentry.OnPointerExit(null);
            foraging.OnPointerExit(null);
            Assert.True(carpentry.UnlockedFrame.gameObject.activeSelf && foraging.UnlockedFrame.gameObject.activeSelf);
        }

        [Fact]
        public void LinesTurnAmberAndMoveOnTopOnceTheirEntryUnlocks()
        {
            using var test = OpenPanel();
            var line = test.Game.Find<LineToTechnologyController>("Line_Masonry");
            // Index of the last child under Line_Masonry's parent; in Unity's UI the last sibling
            // is drawn on top.
            var lastIndex = line.transform.parent.childCount - 1;

            Assert.Equal(lastIndex, test.Game.Find<LineToTechnologyController>("Line_Foraging").transform.GetSiblingIndex());
            // Locked lines are grey 138,138,138. Color32 converts by dividing each byte by 255,
            // about 0.541, and both sides use the same conversion, so exact equality holds.
            Assert.Equal((Color)new Color32(138, 138, 138, 255), line.GetComponent<Image>().color);

            test.Game.Technology(test.Assets.Masonry).Unlock();

            // After the unlock the line is amber 251,180,71 and has taken the last sibling index
            // from Line_Foraging.
            Assert.Equal((Color)new Color32(251, 180, 71, 255), line.GetComponent<Image>().color);
            Assert.Equal(lastIndex, line.transform.GetSiblingIndex());
        }

        [Fact]
        public void AettBlockerClearsWhenThePanelOpensAfterItsAettIsComplete()
        {
            using var test = OpenPanel();
            var ui = test.Game.Scene.GetElement<UISceneManager>();
            var blocker = test.Game.Find<CanvasGroup>("Aett_I_Blocker");

            test.Game.Scene.GetElement<IRunesSceneManager>().GetAettController(test.Assets.FreyrAett).Replenish();
            // Filling the aett alone leaves the open panel unchanged: the blocker still catches
            // clicks until the panel is closed and reopened.
            Assert.True(blocker.blocksRaycasts);
            ui.ClosePanel(test.Assets.PanelScheme);
            ui.OpenPanel(test.Assets.PanelScheme);

            Assert.Equal((0f, false), (blocker.alpha, blocker.blocksRaycasts));
            Assert.True(test.Game.Find<CanvasGroup>("Aett_II_Blocker").blocksRaycasts);
        }

        [Fact]
        public void SelectButtonIsNamedRaisesPressAndRefusesProgressWithoutABar()
        {
            using var test = new TestGame();
            var select = new GameObject("Select").AddComponent<TechnologySelectButton>();
            var localize = new GameObject("Name").AddComponent<LocalizeStringEvent>();
            string name = null;
            int presses = 0;
            localize.OnUpdateString.AddListener(p_text => name = p_text);
            var button = new GameObject("Button").AddComponent<Button>();
            var progress = new GameObject("Progress").AddComponent<Image>();
            Set(select, ("_button", button), ("_name", localize), ("_progress", progress), ("_selectMark", new GameObject("Mark").AddComponent<Image>()));
            select.OnPressed += () => presses++;

            // The expected name Masonry must come from a loaded Technologies table; if the entry
            // were missing, the stub database would return its no-translation message instead.
            select.Init(new LocalizedString("Technologies", "masonry"));
            button.OnPointerClick(null);
            select.SetProgress(0.5f);
            select.Hide();

            // The name arrived through OnUpdateString, the one click raised OnPressed once, and
            // fillAmount stayed at its default of 1 despite SetProgress(0.5f); Hide left the
            // object inactive.
            Assert.Equal(("Masonry", 1, 1f, false), (name, presses, progress.fillAmount, select.gameObject.activeSelf));
            Assert.Contains("doesnt have progress bar", test.Log.ToString());
        }

        [Fact]
        public void UpgradeShowsTheDisabledLookWhateverTheHoverAndKeepsItsLookOncePurchased()
        {
            var upgrade = new GameObject("Upgrade").AddComponent<TechnologyPanelPopupUpgradeController>();
            var groups = new[] { "_normalFrame", "_selectedFrame", "_disabledFrame", "_contentCanvasGroup" }
                .ToDictionary(p_field => p_field, p_field => new GameObject(p_field).AddComponent<CanvasGroup>());
            Set(upgrade, groups.Select(p_group => (p_group.Key, (object)p_group.Value)).ToArray());
            Set(upgrade, ("_normalIcon", new GameObject("Icon").AddComponent<CanvasGroup>()), ("_selectedIcon", new GameObject("Selected").AddComponent<CanvasGroup>()),
                ("_upgradeNameLabel", new GameObject("Name").AddComponent<TextMeshProUGUI>()),
                ("_description", new GameObject("Description").AddComponent<TextMeshProUGUI>()),
                ("_upgradeButton", new GameObject("Button").AddComponent<Button>()));

            upgrade.SetupElement("Roof", "A roof", false);
            upgrade.OnPointerEnter(null);
            // A disabled upgrade shows its disabled frame even while hovered, with the selected
            // frame off and the content dimmed to 0.4.
            Assert.Equal((1f, 0f, 0.4f), (groups["_disabledFrame"].alpha, groups["_selectedFrame"].alpha, groups["_contentCanvasGroup"].alpha));

            upgrade.SetupElement("Roof", "A roof", true);
            upgrade.SetPurchaseState(true);
            upgrade.OnPointerExit(null);
            // Once purchased, the upgrade keeps its selected frame on after the pointer leaves,
            // with the normal frame off and the content at full alpha.
            Assert.Equal((1f, 0f, 1f), (groups["_selectedFrame"].alpha, groups["_normalFrame"].alpha, groups["_contentCanvasGroup"].alpha));
        }

        [Fact]
        public void CostRowIsAsWideAsItsTextAndIcon()
        {
            var row = new GameObject("Row");
            var text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
            var icon = new GameObject("Icon").AddComponent<Image>();
            ((RectTransform)text.transform).sizeDelta = new Vector2(60f, 20f);
            ((RectTransform)icon.transform).sizeDelta = new Vector2(32f, 32f);
            ((RectTransform)row.transform).sizeDelta = new Vector2(0f, 40f);

            // No sprite is given; the row is expected to take width 60 + 32 = 92 from its text and
            // icon while keeping its height of 40.
            Set(row.AddComponent<TechnologyCostRef>(), ("_text", text), ("_icon", icon)).Setup("20/50", null);

            Assert.Equal(new Vector2(92f, 40f), ((RectTransform)row.transform).sizeDelta);
        }
    }
}
