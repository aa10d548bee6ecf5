/*
 * A quest node that completes once a given technology is unlocked. On initialize it finds the
 * technology controller through the scene's technology manager, preferring the Guid string when it
 * is set and otherwise using the technology reference. While enabled it listens for OnUnlocked,
 * and it publishes progress at once if the technology is already unlocked.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Quests.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic
{
    [NodeGroup("Technology")]
    public class TechnologyQuestNode : QuestNode
    {
        #region Inspectors

        private static readonly string _key = "research_technology";

        [UnityEngine.SerializeField]
        private TechnologyReference _technologyRef;

        [UnityEngine.SerializeField]
        private string _technologyGuid;
        #endregion

        private bool _isTechnologyGuidEmpty => string.IsNullOrEmpty(_technologyGuid);
        private bool _isTechnologyRefEmpty => _technologyRef.TechnologyGuid == default;

        private TechnologySceneManager _technologyManager;

        private TechnologyController _technologyController;

        protected override void OnInitialize(IObjectContainer p_playerContainer)
        {
            _technologyManager = p_playerContainer.Scene.GetElement<TechnologySceneManager>();

            if (!_isTechnologyGuidEmpty)
            {
                // A non-empty string must parse as a Guid, or new Guid throws a FormatException.
                _technologyController = _technologyManager.TechnologiesContainer.GetTechnology(new Guid(_technologyGuid));
            }
            else
            {
                _technologyController = _technologyManager.TechnologiesContainer.GetTechnology(_technologyRef);
            }
        }

        protected override void OnEnabled(IObjectContainer p_playerContainer)
        {
            _technologyController.OnUnlocked += UnlockedHandler;

            // Checked after subscribing, so a technology unlocked before the node was enabled
            // still completes it.
            if (_technologyController.IsUnlocked)
            {
                PublishOnProcess();
            }
        }

        protected override void OnDisabled(IObjectContainer p_playerContainer)
        {
            _technologyController.OnUnlocked -= UnlockedHandler;
        }

        public override string GetObjectiveText()
        {
            // The localized quest text for the research key is formatted with the technology name
            // as {0}.
            return String.Format(LocalizationManager.GetLocalizedText("Quests", _key), _technologyController.Data.Name);
        }

        private void UnlockedHandler(TechnologyController p_technologyController)
        {
            PublishOnProcess();
        }

        protected override string SaveRegisterGuid() => null;
    }
}
