using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public interface IInventoryObjectManager : ILogicManager<IObjectContainer>
    {
        event Action OnInventoryUpdate;

        int GetCurrencyAmount();

        /// <summary>
        /// Removes the amount of the item stack (an item with its custom data, empty for a plain
        /// item); fails and changes nothing when fewer are held.
        /// </summary>
        bool Remove(UlongID p_id, string p_data, int p_amount);
    }

    /// <summary>
    /// An object's inventory: amounts by item stack, with one item as its currency.
    /// </summary>
    public class InventoryObjectManager : LogicManager<IObjectContainer>, IInventoryObjectManager
    {
        private readonly ItemSchemeSO _currency;
        private readonly Dictionary<(UlongID, string), int> _amounts = new();

        public event Action OnInventoryUpdate;

        public InventoryObjectManager(IObjectContainer p_container, ItemSchemeSO p_currency) : base(p_container)
        {
            _currency = p_currency;
        }

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public int GetAmount(UlongID p_id, string p_data) => _amounts.GetValueOrDefault((p_id, p_data));

        public int GetCurrencyAmount() => GetAmount(new UlongID(_currency.ElementID.Value, 0u), "");

        /// <summary>
        /// The player earns items.
        /// </summary>
        public void Add(UlongID p_id, string p_data, int p_amount)
        {
            _amounts[(p_id, p_data)] = GetAmount(p_id, p_data) + p_amount;
            OnInventoryUpdate?.Invoke();
        }

        public bool Remove(UlongID p_id, string p_data, int p_amount)
        {
            if (GetAmount(p_id, p_data) < p_amount)
            {
                return false;
            }

            _amounts[(p_id, p_data)] -= p_amount;
            OnInventoryUpdate?.Invoke();
            return true;
        }
    }

    [CreateAssetMenu(menuName = "Installers/Items/Inventory Installer")]
    public class InventoryInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private ItemSchemeSO _currency;

        public override void InstallBindings()
        {
            Container.Bind<IInventoryObjectManager>().To<InventoryObjectManager>().AsSingle()
                .WithArguments(_currency)
                .NonLazy();
        }
    }
}
