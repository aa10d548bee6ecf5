/*
 * Labelled select button with an optional fill bar. Init sets the localized name and forwards
 * clicks as OnPressed; the check mark and the show and hide calls work by activating and
 * deactivating objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using Sirenix.OdinInspector;
using UnityEngine.Localization.Components;

namespace ElleLia.VF.Technology.Presentation {
  internal class TechnologySelectButton : SerializedMonoBehaviour {
    [SerializeField]
    private Button _button;

    [SerializeField]
    private LocalizeStringEvent _name;

    [SerializeField]
    private Image _selectMark;

    [SerializeField]
    private bool _hasProgressBar;

    [SerializeField]
    private Image _progress;

    public event Action OnPressed;

    public void Init(LocalizedString p_name) {
      _name.StringReference = p_name;
      _name.RefreshString();

      // Each extra Init call adds another listener, making OnPressed fire once more per click.
      _button.onClick.AddListener(() => {
        OnPressed?.Invoke();
      });

      if (_hasProgressBar) {
        _progress.fillAmount = 0;
        SetProgress(0);
      }
    }

    /// <summary>
    /// Writes fillAmount, which is a 0–1 fraction: 0.5 fills half the bar, and Unity clamps values
    /// outside that range.
    /// </summary>
    public void SetProgress(float p_percent) {
      if (!_hasProgressBar) {
        Debug.LogError($"Failed to set progress - object \"{gameObject.name}\" doesnt have progress bar");
        return;
      }

      _progress.fillAmount = p_percent;
    }

    public void Check() {
      _selectMark.gameObject.SetActive(true);
    }

    public void Uncheck() {
      _selectMark.gameObject.SetActive(false);
    }

    public void Hide() {
      gameObject.SetActive(false);
    }

    public void Show() {
      gameObject.SetActive(true);
    }
  }
}
