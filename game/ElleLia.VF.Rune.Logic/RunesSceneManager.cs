/*
 * Hands out one aett controller per aett asset, creating it the first time it is asked for and
 * returning the same one afterwards. A controller records completion when Replenish is called and
 * raises OnAettReplenish with itself. The installer binds the interface to one non-lazy manager,
 * and initialization and disposal do nothing.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Rune.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Rune.Logic
{
    public interface IRunesSceneManager : ILogicManager<ISceneContainer>
    {
        AettController GetAettController(RunesAettSchemeSO p_scheme);
    }

    /// <summary>
    /// Gives each aett of the scene its controller.
    /// </summary>
    public class RunesSceneManager : LogicManager<ISceneContainer>, IRunesSceneManager
    {
        private readonly Dictionary<RunesAettSchemeSO, AettController> _aetts = new();

        public RunesSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
        }

        public void DisposeElement()
        {
        }

        public AettController GetAettController(RunesAettSchemeSO p_scheme)
        {
            // Because controllers are created lazily, every caller asking for the same scheme
            // shares one controller. Subscribers to its event therefore see replenishes made
            // through any caller.
            if (!_aetts.TryGetValue(p_scheme, out var controller))
            {
                controller = new AettController();
                _aetts[p_scheme] = controller;
            }

            return controller;
        }
    }

    /// <summary>
    /// An aett is completed once the player replenishes it.
    /// </summary>
    public class AettController
    {
        public event Action<AettController> OnAettReplenish;

        public bool IsCompleted { get; private set; }

        public void Replenish()
        {
            // Calling Replenish again keeps IsCompleted true and raises the event again each time.
            IsCompleted = true;
            OnAettReplenish?.Invoke(this);
        }
    }

    [CreateAssetMenu(menuName = "Installers/Runes/Runes Scene Installer")]
    public class RunesSceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IRunesSceneManager>().To<RunesSceneManager>().AsSingle().NonLazy();
        }
    }
}
