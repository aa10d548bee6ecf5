using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;
using UnityEngine.Localization.Settings;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// One step of a quest; it tells whoever runs it that it is done through PublishOnProcess.
    /// </summary>
    public abstract class QuestNode : ScriptableObject
    {
        public event Action<QuestNode> OnProcess;

        public void Initialize(IObjectContainer p_playerContainer) => OnInitialize(p_playerContainer);

        public void Enable(IObjectContainer p_playerContainer) => OnEnabled(p_playerContainer);

        public void Disable(IObjectContainer p_playerContainer) => OnDisabled(p_playerContainer);

        public abstract string GetObjectiveText();

        protected abstract void OnInitialize(IObjectContainer p_playerContainer);

        protected abstract void OnEnabled(IObjectContainer p_playerContainer);

        protected abstract void OnDisabled(IObjectContainer p_playerContainer);

        /// <summary>
        /// The register the node keeps its progress under, or null when it keeps none.
        /// </summary>
        protected abstract string SaveRegisterGuid();

        protected void PublishOnProcess() => OnProcess?.Invoke(this);
    }

    public static class LocalizationManager
    {
        public static string GetLocalizedText(string p_table, string p_key) => LocalizationSettings.StringDatabase.GetLocalizedString(p_table, p_key);
    }
}
