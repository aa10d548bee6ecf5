/*
 * Declares the state of the technology panel controller, whose behaviour lives in other parts of
 * the partial class. The readonly fields can be set only at construction: the two managers, the
 * two localized strings, the sound collection, the camera and the button list. The UI references
 * below them stay assignable later, and the last three fields track the current selection.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Technology.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Technology.Presentation
{
    internal partial class TechnologyPanelController
    {
        /// <summary>
        /// Unlock button opacity while the selected entry cannot be unlocked.
        /// </summary>
        private const float DISABLED_ALPHA = 0.4f;

        private readonly TechnologySceneManager _technologyManager;
        private readonly IRunesSceneManager _runesManager;
        private readonly LocalizedString _unlockTechnologyText;
        private readonly LocalizedString _unlockCostText;
        private readonly TechnologyPanelSFXCollection _sfxCollection;
        private readonly Camera _currentCamera;
        /// <summary>
        /// Readonly fixes only the list reference; buttons can still be added to or removed from
        /// the list.
        /// </summary>
        private readonly List<TechnologyButtonController> _technologyButtons;

        private Button _backgroundButton;
        private Transform _popupPositionLimiter;
        private PanelElement _unlockPopup;
        private TextMeshProUGUI _technologyCostText;
        private TextMeshProUGUI _technologyTitle;
        private TextMeshProUGUI _technologyDesc;
        private Image _technologyIcon;
        private CanvasGroup _requirementsCanvasGroup;
        private TextMeshProUGUI _settlersAmount;
        private CanvasGroup _settlersAmountGroup;
        private TechnologyPanelListRef _listReferences;
        private TechnologyBlockerController _aettIBlocker;
        private TechnologyBlockerController _aettIIBlocker;
        private TechnologyBlockerController _aettIIIBlocker;
        private TextMeshProUGUI _buttonText;
        private Button _unlockbutton;
        private CanvasGroup _unlockButtonCanvasGroup;
        private TextMeshProUGUI _unavailableButtonText;

        private TechnologyController _selectedTechnology;
        private TechnologyButtonController _selectedTechnologyButtonController;
        private Vector2 _currentTechnologyPosition;
    }
}
