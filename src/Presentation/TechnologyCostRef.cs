/*
 * Cost entry that sets its text and icon, then widens its own rect to fit both.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Technology.Presentation {
  internal class TechnologyCostRef : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI _text;

    [SerializeField]
    private Image _icon;

    public void Setup(string p_text, Sprite p_icon) {
      _text.SetText(p_text);
      _icon.sprite = p_icon;

      // Rebuilding first makes the sizes read below reflect the new text; a 120-wide text and a
      // 32-wide icon give width 152, with height unchanged.
      LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
      float width = ((RectTransform)_text.transform).sizeDelta.x;
      width += ((RectTransform)_icon.transform).sizeDelta.x;

      ((RectTransform)transform).sizeDelta =
        new Vector2(width, ((RectTransform)transform).sizeDelta.y);
    }
  }
}
