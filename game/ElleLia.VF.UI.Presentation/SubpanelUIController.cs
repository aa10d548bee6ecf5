/*
 * Base for panels nested in the game's UI: the constructor copies the scene container and panel
 * references out of the shared base data, and the activation hooks toggle the referenced
 * GameObject's active flag.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;

namespace ElleLia.VF.UI.Presentation
{
    /// <summary>
    /// A panel shown inside the game's UI: shown on activation, hidden on deactivation.
    /// </summary>
    public abstract class SubpanelUIController : PanelController
    {
        protected SubpanelUIController(ref PanelControllerBaseData p_baseData)
        {
            SceneContainer = p_baseData.SceneContainer;
            PanelReferences = p_baseData.PanelReferences;
        }

        protected ISceneContainer SceneContainer { get; }

        protected PanelReferences PanelReferences { get; }

        public override void PreActivationLogic()
        {
            PanelReferences.gameObject.SetActive(true);
        }

        public override void DeactivationLogic()
        {
            PanelReferences.gameObject.SetActive(false);
        }
    }
}
