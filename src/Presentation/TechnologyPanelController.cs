/*
 * Drives the technology tree panel. OnStart resolves UI pieces by panel element index and name,
 * initializes the three aett blockers and the connector lines, and wraps each tree button in a
 * controller whose click calls SelectTechnology. Selecting a technology stores it together with
 * its button and the mouse position. UpdateInfo then fills and places the popup, and
 * UpdateUnlockButton sets the state of the unlock button, which calls Unlock and refreshes both. A
 * background click clears the selection through a listener that is added in PreActivationLogic and
 * removed in PreDeactivationLogic.
 */
using System.Collections.Generic;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Technology.Logic;
using ElleLia.VF.UI.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Technology.Presentation
{
    internal partial class TechnologyPanelController : SubpanelUIController
    {
        /// <summary>
        /// The labels and the sound set come from the caller, while the managers are looked up in
        /// the scene container; the main camera is cached once as the object that sounds are posted
        /// on.
        /// </summary>
        public TechnologyPanelController(ref Core.UI.Logic.PanelControllerBaseData p_baseData,
            LocalizedString p_unlockTechnologyText,
            LocalizedString p_unlockCostText,
            TechnologyPanelSFXCollection p_sfxCollection) : base(ref p_baseData)
        {
            _technologyManager = SceneContainer.GetElement<TechnologySceneManager>(true);
            _runesManager = SceneContainer.GetElement<IRunesSceneManager>(true);
            _unlockTechnologyText = p_unlockTechnologyText;
            _unlockCostText = p_unlockCostText;
            _sfxCollection = p_sfxCollection;
            _currentCamera = Camera.main;
            _technologyButtons = new List<TechnologyButtonController>();
        }

        public override void OnStart()
        {
            // Element indexes: 2 holds the tree list and blockers, 3 the popup with its title,
            // cost, icon, requirements and settlers, 4 the cost row container, 5 the unlock
            // button, 6 the background button, and 7 the transform whose position bounds the
            // popup.
            _backgroundButton = PanelReferences.PanelElements[6].GetReference<Button>("Background_Button");
            _popupPositionLimiter = PanelReferences.PanelElements[7].Transform;
            _unlockPopup = PanelReferences.PanelElements[3];
            _technologyCostText = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Cost");
            _technologyTitle = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Title");
            _technologyDesc = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Description");
            _technologyIcon = PanelReferences.PanelElements[3].GetReference<Image>("Icon");
            _requirementsCanvasGroup = PanelReferences.PanelElements[3].GetReference<CanvasGroup>("Requirements");
            _settlersAmount = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Settlers");
            _settlersAmountGroup = PanelReferences.PanelElements[3].GetReference<CanvasGroup>("Settlers_Group");
            _listReferences = PanelReferences.PanelElements[2].GetReference<TechnologyPanelListRef>("List_Panel");

            _aettIBlocker = PanelReferences.PanelElements[2]
                .GetReference<TechnologyBlockerController>("Aett_I_Blocker");

            _aettIIBlocker = PanelReferences.PanelElements[2]
                .GetReference<TechnologyBlockerController>("Aett_II_Blocker");

            _aettIIIBlocker = PanelReferences.PanelElements[2]
                .GetReference<TechnologyBlockerController>("Aett_III_Blocker");

            _buttonText = PanelReferences.PanelElements[5].GetReference<TextMeshProUGUI>("Text");
            _unlockbutton = PanelReferences.PanelElements[5].GetReference<Button>("Button");
            _unlockButtonCanvasGroup = PanelReferences.PanelElements[5].GetReference<CanvasGroup>("Canvas_Group");
            _unavailableButtonText = PanelReferences.PanelElements[5].GetReference<TextMeshProUGUI>("Unavailable_Text");

            _unlockPopup.Transform.gameObject.SetActive(false);
            _unlockbutton.onClick.AddListener(ButtonClickHandler);

            // The blockers receive the container once here, and their state is toggled again on
            // each activation.
            _aettIBlocker.Initialize(_technologyManager.TechnologiesContainer);
            _aettIIBlocker.Initialize(_technologyManager.TechnologiesContainer);
            _aettIIIBlocker.Initialize(_technologyManager.TechnologiesContainer);

            SetupElements();
        }

        public override void PreActivationLogic()
        {
            base.PreActivationLogic();

            // Each opening starts with nothing selected and plays no deselect sound.
            ResetSelectedTechnology(false);

            // This listener is added on every activation and cleared in PreDeactivationLogic, so
            // listeners do not pile up across openings.
            _backgroundButton.onClick.AddListener(() =>
            {
                ResetSelectedTechnology();
            });

            _aettIBlocker.ToggleBlocker();
            _aettIIBlocker.ToggleBlocker();
            _aettIIIBlocker.ToggleBlocker();
        }

        public override void PreDeactivationLogic()
        {
            base.PreDeactivationLogic();

            // Drops the background listener that PreActivationLogic added.
            _backgroundButton.onClick.RemoveAllListeners();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
        }

        private void SetupElements()
        {
            if (_listReferences != null)
            {
                foreach (LineToTechnologyController line in _listReferences.Lines)
                {
                    line.Initialize(_technologyManager.TechnologiesContainer);
                }
            }

            // One controller is created per button reference, and each click reports that
            // controller to SelectTechnology.
            foreach (TechnologyButtonRef buttonRef in _listReferences.TechnologiesButtons)
            {
                TechnologyButtonController technologyButtonController =
                    new TechnologyButtonController(_technologyManager.TechnologiesContainer, buttonRef);
                technologyButtonController.OnClicked += SelectTechnology;
                _technologyButtons.Add(technologyButtonController);
            }
        }

        private void SelectTechnology(TechnologyButtonController p_buttonController)
        {
            // The previous button is deselected before the new one is marked, so only one button
            // shows as selected.
            RemoveSelection();
            _sfxCollection.TechnologyButtonSFX?.Post(_currentCamera.gameObject);
            _selectedTechnology = p_buttonController.Technology;
            _selectedTechnologyButtonController = p_buttonController;
            // The cursor position at click time becomes the anchor that UpdateInfo uses to place
            // the popup.
            _currentTechnologyPosition = Mouse.current.position.ReadValue();
            p_buttonController.SetSelection(true);
            UpdateInfo();
            UpdateUnlockButton();
        }

        /// <summary>
        /// Clears the selection state, hides the popup and destroys the cost rows; p_playSFX is
        /// false when the panel opens.
        /// </summary>
        private void ResetSelectedTechnology(bool p_playSFX = true)
        {
            if (p_playSFX)
            {
                _sfxCollection.DeselectButtonSFX?.Post(_currentCamera.gameObject);
            }

            _selectedTechnology = null;
            RemoveSelection();
            _unlockPopup.Transform.gameObject.SetActive(false);
            PanelReferences.PanelElements[4].DestroyAllRuntimeElements();
        }

        private void RemoveSelection()
        {
            _selectedTechnologyButtonController?.SetSelection(false);
            _selectedTechnologyButtonController = null;
        }

        private void UpdateInfo()
        {
            _unlockPopup.Transform.gameObject.SetActive(true);

            // Each axis is clamped between 0 and the limiter's position. For example, a click at
            // (1500, 200) with the limiter at (1200, 900) places the popup at (1200, 200).
            _unlockPopup.Transform.position = new Vector2(
                Mathf.Clamp(_currentTechnologyPosition.x, 0f, _popupPositionLimiter.position.x),
                Mathf.Clamp(_currentTechnologyPosition.y, 0f, _popupPositionLimiter.position.y));

            // Rows from the previous selection are destroyed and the container is hidden, so the
            // container reappears only when a coin requirement adds a row; the settlers line
            // likewise stays invisible unless a settlers requirement is found.
            PanelReferences.PanelElements[4].DestroyAllRuntimeElements();
            PanelReferences.PanelElements[4].Transform.gameObject.SetActive(false);
            _settlersAmountGroup.alpha = 0f;

            // Requirements are listed only while the technology is locked, so an unlocked
            // technology shows no cost rows or settlers.
            if (!_selectedTechnology.IsUnlocked)
            {
                foreach (ITechnologyRequirementController requirementController in _selectedTechnology.Requirements)
                {
                    if (requirementController is CoinsRequirementController coinsRequirement)
                    {
                        // An amount the player lacks is wrapped in a grey rich-text tag: 40 of 100
                        // coins reads "<color=grey>40</color>/100", while 100 or more shows in
                        // plain text.
                        var coloredPlayerAmount = coinsRequirement.PlayerAmount >= coinsRequirement.RequireAmount
                            ? $"{coinsRequirement.PlayerAmount}"
                            : $"<color=grey>{coinsRequirement.PlayerAmount}</color>";

                        // Each coin requirement adds its own row with the amount text and the
                        // coin's icon.
                        var reference = PanelReferences.PanelElements[4].AddRuntimeElement();
                        var costRef = reference.GetComponent<TechnologyCostRef>();
                        costRef.Setup($"{coloredPlayerAmount}/{coinsRequirement.RequireAmount}",
                            coinsRequirement.Coin.Data.Icon);
                        PanelReferences.PanelElements[4].Transform.gameObject.SetActive(true);
                    }
                    else if (requirementController is SettlersCountRequirementController settlersCountRequirement)
                    {
                        // Settlers use the same grey marking, so 3 of 5 shows
                        // "<color=grey>3</color>/5"; if there are several settlers requirements,
                        // the text of the last one remains.
                        var coloredCurrentSettlersAmount = settlersCountRequirement.CurrentCount >=
                                                           settlersCountRequirement.RequiredCount
                            ? $"{settlersCountRequirement.CurrentCount}"
                            : $"<color=grey>{settlersCountRequirement.CurrentCount}</color>";

                        _settlersAmountGroup.alpha = 1f;

                        _settlersAmount.SetText(
                            $"{coloredCurrentSettlersAmount}/{settlersCountRequirement.RequiredCount}");
                    }
                }
            }

            // An unavailable technology gets a button that neither accepts clicks nor blocks
            // raycasts, and the unavailable text replaces the unlock label.
            _unlockButtonCanvasGroup.interactable = !_selectedTechnology.Data.IsUnavailable;
            _unlockButtonCanvasGroup.blocksRaycasts = !_selectedTechnology.Data.IsUnavailable;
            _buttonText.gameObject.SetActive(!_selectedTechnology.Data.IsUnavailable);
            _unavailableButtonText.gameObject.SetActive(_selectedTechnology.Data.IsUnavailable);

            _requirementsCanvasGroup.alpha = !_selectedTechnology.IsUnlocked ? 1f : 0f;
            _technologyCostText.SetText(_unlockCostText.GetLocalizedString());
            _technologyTitle.SetText(_selectedTechnology.Data.Name);
            _technologyDesc.SetText(_selectedTechnology.Data.Description);
            _technologyIcon.sprite = _selectedTechnology.Data.Icon;

            // Forces the cost row layout to be computed immediately, so the rows added above are
            // sized in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(PanelReferences.PanelElements[4].Transform);
        }

        private void UpdateUnlockButton()
        {
            _buttonText.SetText(_unlockTechnologyText.GetLocalizedString());
            // The button can be clicked only when a technology is selected, still locked and
            // reported as available.
            _unlockbutton.interactable = _selectedTechnology != null
                                         && !_selectedTechnology.IsUnlocked
                                         && _selectedTechnology.IsAvailable;

            // While the technology is locked, the button has full alpha when clickable and
            // DISABLED_ALPHA otherwise; once it is unlocked, the button is hidden.
            if (!_selectedTechnology.IsUnlocked)
            {
                _unlockButtonCanvasGroup.alpha = _unlockbutton.interactable ? 1f : DISABLED_ALPHA;
            }
            else
            {
                _unlockButtonCanvasGroup.alpha = 0f;
            }
        }

        private void ButtonClickHandler()
        {
            _sfxCollection.UnlockButtonSFX?.Post(_currentCamera.gameObject);
            // The button is disabled before Unlock runs, and UpdateUnlockButton then recomputes
            // whether it is clickable from the new state.
            _unlockbutton.interactable = false;
            _selectedTechnology.Unlock();
            UpdateInfo();
            UpdateUnlockButton();
            // Hides the requirements after the refresh, even if the technology is still locked
            // after Unlock.
            _requirementsCanvasGroup.alpha = 0f;
        }
    }
}
