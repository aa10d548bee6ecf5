/*
 * Asset that builds the technology panel controller. It passes the shared base data by reference,
 * along with two localized strings and a set of Wwise sound events chosen in the inspector.
 */
using UnityEngine;
using UnityEngine.Localization;
using ElleLia.Core.UI.Logic;

namespace ElleLia.VF.Technology.Presentation {
  [CreateAssetMenu(menuName = "UI/Technology/Technology Panel Controller")]
  public class TechnologyPanelControllerSchemeSO : PanelControllerSchemeSO {
    [SerializeField]
    private LocalizedString _unlockTechnologyText;

    [SerializeField]
    private LocalizedString _unlockCostText;

    [SerializeField]
    private TechnologyPanelSFXCollection _sfxCollection;

    public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData) {
      return new TechnologyPanelController(
        ref p_baseData,
        _unlockTechnologyText,
        _unlockCostText,
        _sfxCollection
      );
    }
  }

  /// <summary>
  /// Serializable, so the three Wwise event fields show and save inside the scheme asset.
  /// </summary>
  [System.Serializable]
  public class TechnologyPanelSFXCollection {
    public AK.Wwise.Event TechnologyButtonSFX;
    public AK.Wwise.Event UnlockButtonSFX;
    public AK.Wwise.Event DeselectButtonSFX;
  }
}
