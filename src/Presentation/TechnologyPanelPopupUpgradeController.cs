/*
 * Upgrade entry in a popup that shows a name, a description and a buy button. It draws its state
 * by setting alpha on stacked canvas groups: a normal or highlighted frame and icon while
 * interactable, and a dimmed disabled frame otherwise. Pointer enter and exit toggle the
 * highlight, and a purchased entry keeps whatever look it had.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ElleLia.VF.Technology.Presentation {
  public class TechnologyPanelPopupUpgradeController
    : MonoBehaviour,
      IPointerEnterHandler,
      IPointerExitHandler {

    /// <summary>
    /// Content opacity for a non-interactable entry: 0.4 shows it at 40 percent.
    /// </summary>
    private const float DISABLED_ALPHA = 0.4f;

    [SerializeField]
    private CanvasGroup _normalFrame;

    [SerializeField]
    private CanvasGroup _selectedFrame;

    [SerializeField]
    private CanvasGroup _disabledFrame;

    [SerializeField]
    private CanvasGroup _normalIcon;

    [SerializeField]
    private CanvasGroup _selectedIcon;

    [SerializeField]
    private CanvasGroup _contentCanvasGroup;

    [SerializeField]
    private TextMeshProUGUI _upgradeNameLabel;

    [SerializeField]
    private TextMeshProUGUI _description;

    [SerializeField]
    private Button _upgradeButton;

    public bool IsPurchased {
      get; private set;
    }

    public void SetupElement(
      string p_name,
      string p_description,
      bool p_isButtonAvailable) {
      
      _upgradeNameLabel.text = p_name;
      _description.text = p_description;
      // Interactable is set before ShowSelection because that method picks the disabled look from
      // it; once IsPurchased is true, this call changes nothing.
      _upgradeButton.interactable = p_isButtonAvailable;
      ShowSelection(false);
    }

    /// <summary>
    /// The look is drawn before IsPurchased is set, because ShowSelection does nothing once an
    /// entry is purchased; a purchased entry keeps the highlighted look, any other the normal one.
    /// </summary>
    public void SetPurchaseState(bool p_isPurchased) {
      ShowSelection(p_isPurchased);
      IsPurchased = p_isPurchased;
    }

    public void OnPointerEnter(PointerEventData eventData) {
      ShowSelection(true);
    }

    public void OnPointerExit(PointerEventData eventData) {
      ShowSelection(false);
    }

    private void ShowSelection(bool p_isSelected) {
      if (IsPurchased) {
        return;
      }

      // The disabled look ignores p_isSelected, so hovering a non-interactable entry does not
      // highlight it.
      if (!_upgradeButton.interactable) {
        _contentCanvasGroup.alpha = DISABLED_ALPHA;
        _normalFrame.alpha = 0;
        _selectedFrame.alpha = 0;
        _disabledFrame.alpha = 1;
        _normalIcon.alpha = 1;
        _selectedIcon.alpha = 0;

        return;
      }

      _contentCanvasGroup.alpha = 1;
      _normalFrame.alpha = p_isSelected ? 0 : 1;
      _selectedFrame.alpha = p_isSelected ? 1 : 0;
      _disabledFrame.alpha = 0;
      _normalIcon.alpha = p_isSelected ? 0 : 1;
      _selectedIcon.alpha = p_isSelected ? 1 : 0;
    }
  }
}
