/*
 * Drives one technology button on the tree. It resolves the technology and shows its name, and it
 * swaps between the normal and highlighted frames on hover and selection. Once the technology is
 * unlocked, the button stays on the highlighted frame. Clicks are reported through OnClicked.
 */
using System;
using UnityEngine.Events;

namespace ElleLia.VF.Technology.Presentation {
  using TechnologyNS = Logic;

  internal class TechnologyButtonController {
    private readonly TechnologyButtonRef _buttonRef;
    private readonly TechnologyNS.TechnologyController _technology;
    private bool _isSelected;

    public TechnologyNS.TechnologyController Technology {
      get {
        return _technology;
      }
    }

    public TechnologyButtonRef ButtonRef {
      get {
        return _buttonRef;
      }
    }

    public event Action<TechnologyButtonController> OnClicked;

    public TechnologyButtonController(
      TechnologyNS.TechnologiesContainer p_container,
      TechnologyButtonRef p_ref) {
      _buttonRef = p_ref;
      // The click listener is the only hookup ChangeToUnlockedHandler leaves in place, so unlocked
      // buttons still report clicks.
      _buttonRef.Button.onClick.AddListener(OnClick);

      _technology = p_container.GetTechnology(_buttonRef.TechnologyReference);
      _technology.OnUnlocked += ChangeToUnlockedHandler;

      _buttonRef.NormalFrame.gameObject.SetActive(true);
      _buttonRef.UnlockedFrame.gameObject.SetActive(false);
      _buttonRef.Label.text = _technology.Data.Name;
      _buttonRef.OnMouseHovered += HoverHandler;

      // A technology that was already unlocked gets the unlocked look now, rather than waiting for
      // the event.
      if (_technology.IsUnlocked) {
        ChangeToUnlockedHandler(_technology);
      }
    }

    public void OnDestroy() {
      _technology.OnUnlocked -= ChangeToUnlockedHandler;
      _buttonRef.OnMouseHovered -= HoverHandler;
    }

    public void SetSelection(bool p_isSelected) {
      // Unlocked buttons keep the highlighted frame, so selection is ignored.
      if (_technology.IsUnlocked) {
        return;
      }

      _isSelected = p_isSelected;
      _buttonRef.NormalFrame.gameObject.SetActive(!p_isSelected);
      _buttonRef.UnlockedFrame.gameObject.SetActive(p_isSelected);
    }

    private void OnClick() {
      OnClicked?.Invoke(this);
    }

    private void HoverHandler(bool p_pointerEnter) {
      // Ignoring hover while selected stops a pointer exit from hiding the selection highlight.
      if (_technology.IsUnlocked || _isSelected) {
        return;
      }

      _buttonRef.NormalFrame.gameObject.SetActive(!p_pointerEnter);
      _buttonRef.UnlockedFrame.gameObject.SetActive(p_pointerEnter);
    }

    private void ChangeToUnlockedHandler(TechnologyNS.TechnologyController _) {
      _buttonRef.NormalFrame.gameObject.SetActive(false);
      _buttonRef.UnlockedFrame.gameObject.SetActive(true);

      // An unlock is final, so both handlers detach here; the removals in OnDestroy then have no
      // effect.
      _technology.OnUnlocked -= ChangeToUnlockedHandler;
      _buttonRef.OnMouseHovered -= HoverHandler;
    }
  }
}
