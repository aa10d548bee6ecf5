// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): its serialized base
// classes and the inspector attributes, which change nothing at run time.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Empty here, so fields Unity cannot serialize get no extra handling, unlike Odin's class,
    /// which serializes them itself.
    /// </summary>
    public class SerializedScriptableObject : ScriptableObject
    {
    }

    public class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    public class ListDrawerSettingsAttribute : Attribute
    {
        public string ListElementLabelName { get; set; }
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string p_valuesGetter)
        {
        }

        public bool IsUniqueList { get; set; }
    }

    public class OnValueChangedAttribute : Attribute
    {
        public OnValueChangedAttribute(string p_action)
        {
        }

        public bool IncludeChildren { get; set; }
    }

    public class HideLabelAttribute : Attribute
    {
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string p_condition)
        {
        }
    }
}

namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : Attribute
    {
    }
}
