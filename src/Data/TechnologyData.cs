/*
 * Describes one technology as editor-authored data: a persistent Guid, an icon, a localized name
 * and description, two flags, and lists of requirement and unlocker entries. Each entry pairs a
 * scheme asset with its settings. Read-only properties expose these values to logic and UI, and
 * Name and Description fall back to plain text when their localized strings are empty.
 */
using System.Collections;
using System.Collections.Generic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Rune.Logic;
using ElleLia.VF.Technology.Logic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

using UnityEngine.Localization;

namespace ElleLia.VF.Technology.Data
{
    [System.Serializable]
    public class TechnologyData
    {
        /// <summary>
        /// Identity of the technology, assigned in the constructor; it is serialized but hidden so
        /// it cannot be edited by hand in the inspector.
        /// </summary>
        [HideInInspector][SerializeField]
        private System.Guid _guid;

        [SerializeField]
        private string _debugName;

        [SerializeField]
        private Sprite _icon;

        [SerializeField]
        private LocalizedString _localizedName;

        [SerializeField]
        private LocalizedString _description;

        [SerializeField]
        private bool _unlockOnInit = false;

        [SerializeField]
        private bool _isUnavailable = false;

        /// <summary>
        /// Each entry is picked from a dropdown and labelled in the list by its Scheme;
        /// IsUniqueList keeps each dropdown value to a single entry.
        /// </summary>
        [OdinSerialize]
        [ListDrawerSettings(ListElementLabelName = "Scheme")]
        [ValueDropdown(nameof(GetRequirementsDropdown), IsUniqueList = true)]
        internal List<RequirementData> Requirements;

        [OdinSerialize]
        [ListDrawerSettings(ListElementLabelName = "Scheme")]
        [ValueDropdown(nameof(GetUnlockersDropdown), IsUniqueList = true)]
        internal List<UnlockerData> Unlockers;

        public System.Guid Guid => _guid;

        public Sprite Icon => _icon;

        public bool UnlockOnInit => _unlockOnInit;

        public bool IsUnavailable => _isUnavailable;

        /// <summary>
        /// Outside play mode, or when no localized entry is set, the debug name is returned, so the
        /// editor shows text such as "New Technology" without querying localization.
        /// </summary>
        public string Name => Application.isPlaying && !_localizedName.IsEmpty ? _localizedName.GetLocalizedString() : _debugName;

        /// <summary>
        /// An empty description reads as "-" rather than as an empty string.
        /// </summary>
        public string Description => !_description.IsEmpty ? _description.GetLocalizedString() : "-";

        public LocalizedString LocalizedName => _localizedName;

        /// <summary>
        /// Every new technology gets a fresh Guid, a placeholder name and empty lists, so
        /// Requirements and Unlockers start out non-null.
        /// </summary>
        internal TechnologyData()
        {
            _debugName = "New Technology";
            _guid = System.Guid.NewGuid();
            Requirements = new List<RequirementData>();
            Unlockers = new List<UnlockerData>();
        }

        [System.Serializable]
        public struct RequirementData
        {
            [OdinSerialize]
            [OnValueChanged(nameof(OnSchemeChanged), IncludeChildren = true)]
            private TechnologyRequirementSchemeSO _scheme;

            /// <summary>
            /// Settings for the chosen scheme; the inspector shows them only after a scheme has
            /// been assigned.
            /// </summary>
            [OdinSerialize] [HideLabel]
            [ShowIf(nameof(_scheme))]
            private TechnologyRequirementData _data;

            public TechnologyRequirementSchemeSO Scheme => _scheme;

            public TechnologyRequirementData Data => _data;

            private void OnSchemeChanged()
            {
            }
        }

        [System.Serializable]
        public struct UnlockerData
        {
            [OdinSerialize]
            [OnValueChanged(nameof(OnSchemeChanged), IncludeChildren = true)]
            private TechnologyUnlockerSchemeSO _scheme;

            [OdinSerialize] [HideLabel]
            [ShowIf(nameof(_scheme))]
            private TechnologyUnlockerData _data;

            public TechnologyUnlockerSchemeSO Scheme => _scheme;

            public TechnologyUnlockerData Data => _data;

            private void OnSchemeChanged()
            {
            }
        }

        private IEnumerable GetRequirementsDropdown()
        {
            return null;
        }

        private IEnumerable GetUnlockersDropdown()
        {
            return null;
        }
    }
}
