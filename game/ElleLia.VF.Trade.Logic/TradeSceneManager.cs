/*
 * Scene-wide trade state behind ITradeSceneManager, registered by a Zenject installer as one
 * shared instance made when the container starts; callers lock or unlock item schemes and set a
 * level, then read both back through the interface.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Trade.Logic
{
    public interface ITradeSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyCollection<ItemSchemeSO> LockedItems { get; }

        int TradeLevel { get; }

        void LockTradeItem(ItemSchemeSO p_item);

        void UnlockTradeItem(ItemSchemeSO p_item);

        void SetTradeLevel(int p_level);
    }

    /// <summary>
    /// Keeps the items traders may not deal in and the trade level.
    /// </summary>
    public class TradeSceneManager : LogicManager<ISceneContainer>, ITradeSceneManager
    {
        private readonly HashSet<ItemSchemeSO> _lockedItems = new();

        public TradeSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public IReadOnlyCollection<ItemSchemeSO> LockedItems => _lockedItems;

        /// <summary>
        /// Starts at 0 and changes only through SetTradeLevel, which stores any int, negative
        /// included, without a range check.
        /// </summary>
        public int TradeLevel { get; private set; }

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        /// <summary>
        /// The set ignores duplicates, and unlocking an item that was never locked does nothing.
        /// </summary>
        public void LockTradeItem(ItemSchemeSO p_item) => _lockedItems.Add(p_item);

        public void UnlockTradeItem(ItemSchemeSO p_item) => _lockedItems.Remove(p_item);

        public void SetTradeLevel(int p_level) => TradeLevel = p_level;
    }

    [CreateAssetMenu(menuName = "Installers/Trade/Trade Scene Installer")]
    public class TradeSceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ITradeSceneManager>().To<TradeSceneManager>().AsSingle().NonLazy();
        }
    }
}
