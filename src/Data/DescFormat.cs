using System;
using ElleLia.Core.Architecture.Data;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Localization;

#if UNITY_EDITOR
using ElleLia.VF.Trade.Logic;
using ElleLia.VF.Items.Data;
using UnityEditor;
#endif

namespace ElleLia.VF.Technology.Data
{
    [System.Serializable]
    public class DescFormat
    {
        [SerializeField] private LocalizedString _descInfo;
        [SerializeField] private string _debugDescInfo;
        
        public string DescInfoFormat
        {
            get
            {
                if (!_descInfo.IsEmpty) return _descInfo.GetLocalizedString();
                return _debugDescInfo;
            }
        }

    }
}
