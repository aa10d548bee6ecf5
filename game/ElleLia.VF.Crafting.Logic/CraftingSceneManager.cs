/*
 * Keeps the set of crafting blueprints that are locked in the scene; callers add and remove
 * blueprints and read the set read-only. The installer binds the interface to a single manager
 * created at once. Initialization and disposal are empty, so the set begins empty.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Crafting.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Crafting.Logic
{
    public interface ICraftingSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyCollection<CraftingBlueprintSO> LockedBlueprints { get; }

        void AddBlueprintToLocked(CraftingBlueprintSO p_blueprint);

        void RemoveBlueprintFromLocked(CraftingBlueprintSO p_blueprint);
    }

    /// <summary>
    /// Keeps the blueprints that cannot be crafted yet.
    /// </summary>
    public class CraftingSceneManager : LogicManager<ISceneContainer>, ICraftingSceneManager
    {
        /// <summary>
        /// Duplicates collapse to one entry and removing a missing blueprint is ignored. The
        /// booleans that HashSet's Add and Remove return are dropped by these methods.
        /// </summary>
        private readonly HashSet<CraftingBlueprintSO> _lockedBlueprints = new();

        public CraftingSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// Returns the set itself behind a read-only interface, not a copy.
        /// </summary>
        public IReadOnlyCollection<CraftingBlueprintSO> LockedBlueprints => _lockedBlueprints;

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public void AddBlueprintToLocked(CraftingBlueprintSO p_blueprint) => _lockedBlueprints.Add(p_blueprint);

        public void RemoveBlueprintFromLocked(CraftingBlueprintSO p_blueprint) => _lockedBlueprints.Remove(p_blueprint);
    }

    [CreateAssetMenu(menuName = "Installers/Crafting/Crafting Scene Installer")]
    public class CraftingSceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ICraftingSceneManager>().To<CraftingSceneManager>().AsSingle().NonLazy();
        }
    }
}
