// Stand-in for Unity's Input System (UnityEngine.InputSystem) and Localization packages
// (UnityEngine.Localization): a mouse whose position the player sets, and string tables that the
// game's asset loading fills.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Localization.Settings;

namespace UnityEngine.InputSystem
{
    public class Mouse
    {
        public static Mouse current { get; } = new();

        public Vector2Control position { get; } = new();

        public void WarpCursorPosition(Vector2 p_position) => position.Value = p_position;
    }

    public class Vector2Control
    {
        internal Vector2 Value;

        public Vector2 ReadValue() => Value;
    }
}

namespace UnityEngine.Localization
{
    /// <summary>
    /// A table and entry name; empty when it names no entry.
    /// </summary>
    [Serializable]
    public class LocalizedString
    {
        private readonly string _table;
        private readonly string _entry;

        public LocalizedString()
        {
        }

        public LocalizedString(string p_table, string p_entry)
        {
            _table = p_table;
            _entry = p_entry;
        }

        public bool IsEmpty => string.IsNullOrEmpty(_entry);

        public string GetLocalizedString() => LocalizationSettings.StringDatabase.GetLocalizedString(_table, _entry);
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        public static LocalizedStringDatabase StringDatabase { get; } = new();
    }

    public class LocalizedStringDatabase
    {
        private readonly Dictionary<string, Dictionary<string, string>> _tables = new();

        /// <summary>
        /// Loads a string table, as the game's asset loading does.
        /// </summary>
        public void AddTable(string p_table, Dictionary<string, string> p_entries) => _tables[p_table] = p_entries;

        public string GetLocalizedString(string p_table, string p_entry)
        {
            return _tables.TryGetValue(p_table ?? "", out var table) && table.TryGetValue(p_entry, out var text)
                ? text
                : $"No translation found for '{p_entry}' in {p_table}";
        }
    }
}

namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
        public LocalizedString StringReference { get; set; }

        public UnityEvent<string> OnUpdateString { get; } = new();

        public void RefreshString() => OnUpdateString.Invoke(StringReference.GetLocalizedString());
    }
}
