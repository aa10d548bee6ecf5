/*
 * Item scheme assets are database elements carrying serializable item data: a name and an icon.
 * UlongID pairs an element's id value with a variant number; the currency is looked up with
 * variant zero.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    [CreateAssetMenu(menuName = "Configs/Items/Item Scheme")]
    public class ItemSchemeSO : DatabaseElementSO
    {
        [SerializeField] private ItemData _data;

        public ItemData Data => _data;
    }

    [System.Serializable]
    public class ItemData
    {
        [SerializeField] private string _name;
        [SerializeField] private Sprite _icon;

        public string Name => _name;

        public Sprite Icon => _icon;
    }

    /// <summary>
    /// An item's id and its variant.
    /// </summary>
    public readonly record struct UlongID(ulong Value, uint Variant);
}
