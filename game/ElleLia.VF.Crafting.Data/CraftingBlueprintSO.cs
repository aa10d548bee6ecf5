/*
 * A crafting blueprint asset names what it produces through a serializable production scheme,
 * which points to the crafted item's item scheme.
 */
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Crafting.Data
{
    [CreateAssetMenu(menuName = "Configs/Crafting/Crafting Blueprint")]
    public class CraftingBlueprintSO : ScriptableObject
    {
        [SerializeField] private ItemProductionScheme _craftedItemProductionScheme;

        public ItemProductionScheme CraftedItemProductionScheme => _craftedItemProductionScheme;
    }

    [System.Serializable]
    public class ItemProductionScheme
    {
        [SerializeField] private ItemSchemeSO _itemScheme;

        public ItemSchemeSO ItemScheme => _itemScheme;
    }
}
