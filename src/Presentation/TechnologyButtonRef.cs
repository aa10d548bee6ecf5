/*
 * Inspector-wired parts of a technology button: the technology reference, the button, its label
 * and its two frames. It also raises an OnMouseHovered event fed by the EventSystem's pointer
 * enter and exit callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.EventSystems;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Presentation {
  internal class TechnologyButtonRef : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField]
    private TechnologyReference _ref;

    [SerializeField]
    private Button _button;

    [SerializeField]
    private TextMeshProUGUI _label;

    [SerializeField]
    private Image _normalFrame;

    [SerializeField]
    private Image _unlockedFrame;

    [SerializeField]
    private LocalizeStringEvent _localizeEvent;

    public TechnologyReference TechnologyReference {
      get {
        return _ref;
      }
    }

    public Button Button {
      get {
        return _button;
      }
    }

    public TextMeshProUGUI Label {
      get {
        return _label;
      }
    }

    public Image NormalFrame {
      get {
        return _normalFrame;
      }
    }

    public Image UnlockedFrame {
      get {
        return _unlockedFrame;
      }
    }

    /// <summary>
    /// Carries true on pointer enter and false on exit; Unity calls these only when an EventSystem
    /// is present and the object can receive raycasts.
    /// </summary>
    public event Action<bool> OnMouseHovered;

    public void OnPointerEnter(PointerEventData _) {
      OnMouseHovered?.Invoke(true);
    }

    public void OnPointerExit(PointerEventData _) {
      OnMouseHovered?.Invoke(false);
    }

    private void AssignTechnologyName() {

    }
  }
}
