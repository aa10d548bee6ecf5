/*
 * Holds two pieces of settlement scene state and registers them with Zenject. One manager keeps a
 * set of item schemes that work stations may not produce. The other keeps the names of living
 * settlers in a list and raises OnAliveSettlersListUpdate after each add or removal. The installer
 * binds each interface to its class as one shared instance, created when the container starts
 * rather than on first request. Callers through the interfaces can read and lock, but AddSettler
 * and KillSettler exist on the class alone.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IWorkStationsSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyCollection<ItemSchemeSO> LockedItems { get; }

        void AddItemsToLocked(ItemSchemeSO p_item);

        void RemoveItemsFromLocked(ItemSchemeSO p_item);
    }

    public interface ISettlersSceneManager : ILogicManager<ISceneContainer>
    {
        event Action OnAliveSettlersListUpdate;

        IReadOnlyList<string> AliveSettlers { get; }
    }

    /// <summary>
    /// Keeps the items that work stations may not produce.
    /// </summary>
    public class WorkStationsSceneManager : LogicManager<ISceneContainer>, IWorkStationsSceneManager
    {
        /// <summary>
        /// A set, so locking an item twice keeps one entry and a single unlock frees it; unlocking
        /// an item that is not in the set does nothing.
        /// </summary>
        private readonly HashSet<ItemSchemeSO> _lockedItems = new();

        public WorkStationsSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public IReadOnlyCollection<ItemSchemeSO> LockedItems => _lockedItems;

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public void AddItemsToLocked(ItemSchemeSO p_item) => _lockedItems.Add(p_item);

        public void RemoveItemsFromLocked(ItemSchemeSO p_item) => _lockedItems.Remove(p_item);
    }

    /// <summary>
    /// The living settlers, by name.
    /// </summary>
    public class SettlersSceneManager : LogicManager<ISceneContainer>, ISettlersSceneManager
    {
        private readonly List<string> _aliveSettlers = new();

        public event Action OnAliveSettlersListUpdate;

        public SettlersSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public IReadOnlyList<string> AliveSettlers => _aliveSettlers;

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public void AddSettler(string p_name)
        {
            _aliveSettlers.Add(p_name);
            OnAliveSettlersListUpdate?.Invoke();
        }

        /// <summary>
        /// Remove takes out only the first matching name, so a name added twice survives one kill;
        /// the event fires even when no name matched.
        /// </summary>
        public void KillSettler(string p_name)
        {
            _aliveSettlers.Remove(p_name);
            OnAliveSettlersListUpdate?.Invoke();
        }
    }

    [CreateAssetMenu(menuName = "Installers/Settlement/Settlement Scene Installer")]
    public class SettlementSceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IWorkStationsSceneManager>().To<WorkStationsSceneManager>().AsSingle().NonLazy();
            Container.Bind<ISettlersSceneManager>().To<SettlersSceneManager>().AsSingle().NonLazy();
        }
    }
}
