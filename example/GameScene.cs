using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Technology.Data;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.Technology.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// Plays the engine's part for one session: builds the scene objects as the scene file holds
    /// them (the camera and the technology panel), creates the project and the scene, runs the
    /// installers and initializes the scene.
    /// </summary>
    internal class GameScene
    {
        public readonly ProjectContainer Project;
        public readonly SceneContainer Scene;
        public readonly PanelReferences Panel;

        public GameScene(GameAssets p_assets)
        {
            new GameObject("Main_Camera").AddComponent<Camera>();
            Panel = BuildPanel(p_assets);

            Project = new ProjectContainer(p_assets.Database);
            Project.Player.Install(new[] { p_assets.PlayerInstaller });
            Scene = new SceneContainer(Project);
            Scene.Install(p_assets.SceneInstallers, new object[] { new[] { Panel } });
            Project.Player.Initialize();
            Scene.Initialize();
        }

        public InventoryObjectManager Inventory => Project.Player.GetElement<InventoryObjectManager>();

        public TechnologiesContainer Technologies => Scene.GetElement<ITechnologyManager>().TechnologiesContainer;

        public TechnologyController Technology(TechnologyData p_data) => Technologies.GetTechnology(p_data.Guid);

        public void EarnCoins(GameAssets p_assets, int p_amount) => Inventory.Add(new UlongID(p_assets.Coin.ElementID.Value, 0u), "", p_amount);

        public T Find<T>(string p_name) where T : Component
        {
            return Panel.gameObject.GetComponentsInChildren<T>(true).First(p_component => p_component.gameObject.name == p_name);
        }

        /// <summary>
        /// The player clicks the technology's button in the tree, the pointer at the given spot.
        /// </summary>
        public void ClickTechnology(TechnologyData p_data, float p_x = 800f, float p_y = 400f)
        {
            UnityEngine.InputSystem.Mouse.current.WarpCursorPosition(new Vector2(p_x, p_y));
            Find<Button>(p_data.Guid + "_Button").OnPointerClick(null);
        }

        private static PanelReferences BuildPanel(GameAssets p_assets)
        {
            var root = new GameObject("Technology_Panel");
            var elements = new[] { "Header", "Frame", "List", "Popup", "Cost_Rows", "Unlock", "Background", "Popup_Bounds" }
                .Select(p_name => Add<PanelElement>(p_name, root.transform)).ToArray();

            var list = new GameObject("List_Panel");
            list.transform.SetParent(elements[2].transform);
            var buttons = p_assets.Technologies.Select(p_technology => BuildButton(p_technology, list.transform)).ToArray();
            BuildLine("Line_Foraging", list.transform, buttons[0]);
            BuildLine("Line_Masonry", list.transform, buttons[2]);
            BuildLine("Line_Runecraft", list.transform, buttons[3]);
            list.AddComponent<TechnologyPanelListRef>();
            BuildBlocker("Aett_I_Blocker", elements[2].transform, p_assets.Runecraft);
            BuildBlocker("Aett_II_Blocker", elements[2].transform, p_assets.Masonry);
            BuildBlocker("Aett_III_Blocker", elements[2].transform, p_assets.Carpentry);

            var popup = elements[3].transform;
            foreach (var text in new[] { "Cost", "Title", "Description" })
            {
                Add<TextMeshProUGUI>(text, popup);
            }

            Add<Image>("Icon", popup);
            Add<CanvasGroup>("Requirements", popup);
            Add<TextMeshProUGUI>("Settlers", Add<CanvasGroup>("Settlers_Group", popup).transform);

            var costRow = new GameObject("Cost_Row");
            Set(costRow.AddComponent<TechnologyCostRef>(), ("_text", Add<TextMeshProUGUI>("Amount", costRow.transform)),
                ("_icon", Add<Image>("Coin_Icon", costRow.transform)));
            ((RectTransform)costRow.transform.GetChild(1)).sizeDelta = new Vector2(32f, 32f);
            Set(elements[4], ("_runtimeElementPrefab", costRow));

            var unlockGroup = Add<CanvasGroup>("Canvas_Group", elements[5].transform).transform;
            Add<TextMeshProUGUI>("Text", Add<Button>("Button", unlockGroup).transform);
            Add<TextMeshProUGUI>("Unavailable_Text", unlockGroup).text = "Unavailable";
            Add<Button>("Background_Button", elements[6].transform);
            elements[7].transform.position = new Vector2(1500f, 900f);

            return Set(root.AddComponent<PanelReferences>(), ("_scheme", p_assets.PanelScheme), ("_panelElements", elements));
        }

        private static TechnologyButtonRef BuildButton(TechnologyData p_technology, Transform p_parent)
        {
            var button = new GameObject(p_technology.Guid.ToString());
            button.transform.SetParent(p_parent);
            return Set(button.AddComponent<TechnologyButtonRef>(),
                ("_ref", Data<TechnologyReference>(("_technologyGuid", p_technology.Guid.ToString()))),
                ("_button", Add<Button>(p_technology.Guid + "_Button", button.transform)),
                ("_label", Add<TextMeshProUGUI>("Label", button.transform)),
                ("_normalFrame", Add<Image>("Normal_Frame", button.transform)),
                ("_unlockedFrame", Add<Image>("Unlocked_Frame", button.transform)));
        }

        private static void BuildLine(string p_name, Transform p_parent, TechnologyButtonRef p_button)
        {
            var line = Add<LineToTechnologyController>(p_name, p_parent);
            Set(line, ("_technologyButtons", new System.Collections.Generic.List<TechnologyButtonRef> { p_button }),
                ("_image", line.gameObject.AddComponent<Image>()));
        }

        private static void BuildBlocker(string p_name, Transform p_parent, TechnologyData p_technology)
        {
            var blocker = Add<TechnologyBlockerController>(p_name, p_parent);
            Set(blocker, ("_technologyRef", Data<TechnologyReference>(("_technologyGuid", p_technology.Guid.ToString()))),
                ("_canvasGroup", blocker.gameObject.AddComponent<CanvasGroup>()));
        }

        private static T Add<T>(string p_name, Transform p_parent) where T : Component
        {
            var gameObject = new GameObject(p_name);
            gameObject.transform.SetParent(p_parent);
            return gameObject.AddComponent<T>();
        }
    }
}
