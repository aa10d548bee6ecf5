/*
 * Builds one controller per achievement asset when the scene starts and keeps it watching until
 * the scene ends. For each scheme, the manager asks the scheme for a controller, passing the scene
 * container and the scheme itself. It then calls Initialize and AttachEvents before storing the
 * controller. Disposal runs DetachEvents and then Dispose on each stored controller. A controller
 * grants itself through Unlock, which logs the grant.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Achievements.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Achievements.Logic
{
    public readonly record struct AchievementControllerArgs(ISceneContainer Container, AchievementSchemeSO Scheme);

    /// <summary>
    /// Watches the game for one achievement and grants it once.
    /// </summary>
    public abstract class AchievementController
    {
        private readonly AchievementSchemeSO _scheme;

        protected AchievementController(AchievementControllerArgs p_args)
        {
            Container = p_args.Container;
            _scheme = p_args.Scheme;
        }

        protected ISceneContainer Container { get; }

        /// <summary>
        /// Set only by Unlock and never cleared, so it stays true for the rest of the controller's
        /// life.
        /// </summary>
        public bool IsUnlocked { get; private set; }

        public abstract void Initialize();

        public abstract void Dispose();

        public abstract void AttachEvents();

        public abstract void DetachEvents();

        /// <summary>
        /// A second call returns early, so the grant is logged once per controller however often
        /// its condition fires.
        /// </summary>
        protected void Unlock()
        {
            if (IsUnlocked)
            {
                return;
            }

            IsUnlocked = true;
            Debug.Log($"Achievement granted: {_scheme.name}");
        }
    }

    /// <summary>
    /// Makes each achievement's controller with the scene and runs it while the scene lives.
    /// </summary>
    public class AchievementsSceneManager : LogicManager<ISceneContainer>, ILogicManager<ISceneContainer>
    {
        private readonly List<AchievementSchemeSO> _schemes;
        private readonly List<AchievementController> _achievements = new();

        public AchievementsSceneManager(ISceneContainer p_container, List<AchievementSchemeSO> p_schemes) : base(p_container)
        {
            _schemes = p_schemes;
        }

        public IReadOnlyList<AchievementController> Achievements => _achievements;

        public void InitializeElement()
        {
            foreach (var scheme in _schemes)
            {
                // The scheme goes into the arguments so the controller can name its achievement
                // when it unlocks.
                var achievement = scheme.CreateController(new AchievementControllerArgs(Container, scheme));
                achievement.Initialize();
                achievement.AttachEvents();
                // A controller is stored only after Initialize and AttachEvents, so DisposeElement
                // undoes those steps for each controller it built.
                _achievements.Add(achievement);
            }
        }

        public void DisposeElement()
        {
            foreach (var achievement in _achievements)
            {
                achievement.DetachEvents();
                achievement.Dispose();
            }
        }
    }

    [CreateAssetMenu(menuName = "Installers/Achievements/Achievements Scene Installer")]
    public class AchievementsSceneInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private List<AchievementSchemeSO> _achievements;

        public override void InstallBindings()
        {
            Container.Bind<AchievementsSceneManager>().AsSingle()
                .WithArguments(_achievements)
                .NonLazy();
        }
    }
}
