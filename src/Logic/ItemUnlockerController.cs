/*
 * An unlocker for a set of item schemes. Init locks each item both for trade and in the work
 * stations scene manager, Process lifts both locks, and the description lists the item names. The
 * data defaults to an empty array, so a technology with no items locks nothing and shows an empty
 * description.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Technology.Data;
using ElleLia.VF.Trade.Logic;
using Sirenix.Serialization;
using System;
using System.Collections;
using UnityEngine;

namespace ElleLia.VF.Technology.Logic
{
    internal class ItemUnlockerController : TechnologyUnlockController<ItemUnlockerData>
    {
        private ITradeSceneManager _tradeSceneManager;
        private IWorkStationsSceneManager _workStationsSceneManager;
        
        protected override void OnInit(ISceneContainer p_sceneContainer)
        {
            _tradeSceneManager = p_sceneContainer.GetElement<ITradeSceneManager>();
            _workStationsSceneManager = p_sceneContainer.GetElement<IWorkStationsSceneManager>();

            // Each item gets both locks together, so trade and work stations stay in step.
            for (int i = 0; i < _data.ItemSchemes.Length; i++)
            {
                _tradeSceneManager.LockTradeItem(_data.ItemSchemes[i]);
                _workStationsSceneManager.AddItemsToLocked(_data.ItemSchemes[i]);
            }
            
        }

        protected override void OnDispose()
        {
        }

        public override void Process()
        {
            for (int i = 0; i < _data.ItemSchemes.Length; i++)
            {
                _tradeSceneManager.UnlockTradeItem(_data.ItemSchemes[i]);
                _workStationsSceneManager.RemoveItemsFromLocked(_data.ItemSchemes[i]);
            }
        }

        protected override string GetFormatted(string p_infoFormat)
        {
            // With no items, the format is dropped entirely and an empty string comes back, rather
            // than a format that still contains {0}.
            if (_data.ItemSchemes.Length == 0)
            {
                return "";
            }
            // Names are joined with ", ", so items named Axe and Saw replace {0} with "Axe, Saw".
            string names = _data.ItemSchemes[0].Data.Name;
            for (int i = 1; i < _data.ItemSchemes.Length; i++)
            {
                names += ", ";
                names += _data.ItemSchemes[i].Data.Name;
            }
            
            return p_infoFormat.Replace("{0}", names);
        }
    }

    [Serializable]
    internal class ItemUnlockerData : TechnologyUnlockerData
    {
        public ItemSchemeSO[] ItemSchemes => _itemSchemes;

        [SerializeField] private ItemSchemeSO[] _itemSchemes = Array.Empty<ItemSchemeSO>();

        private IEnumerable GetItemsDropdown()
        {
            return null;
        }

    }

    [CreateAssetMenu(menuName = "Configs/Technology/Unlockers/Item Unlocker")]
    internal class ItemUnlockerSchemeSO : TechnologyUnlockerSchemeSO<ItemUnlockerController, ItemUnlockerData>
    {
    }
}
