/*
 * Keeps the set of construction and upgrade stage blueprints that are locked in the scene. Callers
 * add and remove blueprints through the interface, and LockedBlueprints exposes the set read-only.
 * The installer binds the interface to one non-lazy manager. Initialization and disposal do
 * nothing, so the set starts empty each time a manager is made.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Construction.Logic
{
    public interface IConstructionSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyCollection<DatabaseElementSO> LockedBlueprints { get; }

        /// <summary>
        /// Takes a construction blueprint or an upgrade stage blueprint.
        /// </summary>
        void AddBlueprintToLocked(DatabaseElementSO p_blueprint);

        void RemoveBlueprintFromLocked(DatabaseElementSO p_blueprint);
    }

    /// <summary>
    /// Keeps the constructions and upgrade stages that cannot be built yet.
    /// </summary>
    public class ConstructionSceneManager : LogicManager<ISceneContainer>, IConstructionSceneManager
    {
        /// <summary>
        /// Being a hash set, adding a blueprint twice keeps one entry, and removing one that is
        /// absent does nothing.
        /// </summary>
        private readonly HashSet<DatabaseElementSO> _lockedBlueprints = new();

        public ConstructionSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// Returns the live set behind a read-only interface, so it reflects later adds and
        /// removes.
        /// </summary>
        public IReadOnlyCollection<DatabaseElementSO> LockedBlueprints => _lockedBlueprints;

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public void AddBlueprintToLocked(DatabaseElementSO p_blueprint) => _lockedBlueprints.Add(p_blueprint);

        public void RemoveBlueprintFromLocked(DatabaseElementSO p_blueprint) => _lockedBlueprints.Remove(p_blueprint);
    }

    [CreateAssetMenu(menuName = "Installers/Construction/Construction Scene Installer")]
    public class ConstructionSceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IConstructionSceneManager>().To<ConstructionSceneManager>().AsSingle().NonLazy();
        }
    }
}
