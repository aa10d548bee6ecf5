/*
 * Runtime state of one technology. It builds requirement and unlocker controllers from the
 * technology data, tracks whether the technology is unlocked, and reports changes in availability.
 * The constructor only sizes the controller arrays and registers with the container.
 * InitializeElement fills the arrays and must run before Unlock, because Unlock calls Process on
 * every unlocker slot. Requirement controllers raise OnNeedToRecheck, which makes this controller
 * recheck all requirements and raise OnChangeAvailable. Unlock processes all requirements and
 * unlockers, then raises OnUnlocked.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic
{
    public class TechnologyController : ITechnologyContainerElement
    {
        private readonly ISceneContainer _sceneContainer;
        private readonly TechnologiesContainer _technologiesContainer;
        private readonly TechnologyData _data;

        private bool _isUnlocked;
        private ITechnologyRequirementController[] _requirements;
        private ITechnologyUnlockController[] _unlockers;

        public TechnologiesContainer Container => _technologiesContainer;
        public TechnologyData Data => _data;
        public bool IsUnlocked => _isUnlocked;
        /// <summary>
        /// Evaluated on each read, and false while any requirement slot is still empty.
        /// </summary>
        public bool IsAvailable => CheckAllRequirements();
        public ITechnologyRequirementController[] Requirements => _requirements;
        public ITechnologyUnlockController[] Unlockers => _unlockers;

        public event Action<TechnologyController, bool> OnChangeAvailable;
        public event Action<TechnologyController> OnUnlocked;

        internal TechnologyController(TechnologiesContainer p_container, ISceneContainer p_sceneContainer, TechnologyData p_data)
        {
            _sceneContainer = p_sceneContainer;
            _technologiesContainer = p_container;
            _data = p_data;
            _isUnlocked = false;
            _requirements = new ITechnologyRequirementController[p_data.Requirements.Count];
            _unlockers = new ITechnologyUnlockController[p_data.Unlockers.Count];
            
            _technologiesContainer.AddElement(this);
        }

        public void InitializeElement()
        {
            for (int i = 0; i < _data.Requirements.Count; i++)
            {
                // A controller from an earlier run is disposed, so it stops listening to scene events.
                _requirements[i]?.Dispose();
                var controller = _data.Requirements[i].Scheme.CreateController(_data.Requirements[i].Data);
                controller.Init(_sceneContainer, _technologiesContainer);
                // Unsubscribing first means the handler stays attached once, even if the scheme
                // hands back an instance that is already subscribed.
                controller.OnNeedToRecheck -= RecheckSingleRequirement;
                controller.OnNeedToRecheck += RecheckSingleRequirement;
                _requirements[i] = controller;
            }

            for (int i = 0; i < _data.Unlockers.Count; i++)
            {
                _unlockers[i]?.Dispose();
                var controller = _data.Unlockers[i].Scheme.CreateController(_data.Unlockers[i].Data);
                controller.Init(_sceneContainer);
                _unlockers[i] = controller;
            }

            // Technologies flagged to unlock on init are unlocked as soon as their controllers
            // exist.
            if (_data.UnlockOnInit) Unlock();
        }

        public void DisposeElement()
        {
            foreach (var requirement in _requirements)
            {
                // Slots can still be null when InitializeElement never ran.
                requirement?.Dispose();
            }

            foreach (var unlocker in _unlockers)
            {
                unlocker?.Dispose();
            }
        }

        public void Unlock()
        {
            foreach (var requirement in _requirements)
            {
                if (requirement != null)
                {
                    // Each requirement is detached before it is processed, so later recheck
                    // requests from it no longer reach this controller.
                    requirement.OnNeedToRecheck -= RecheckSingleRequirement;
                    requirement.Process();
                }
            }
            foreach (var unlocker in _unlockers)
            {
                unlocker.Process();
            }

            // The flag is set only after every unlocker has run, and then OnUnlocked fires;
            // calling Unlock again repeats all of this.
            _isUnlocked = true;
            OnUnlocked?.Invoke(this);
        }

        private void RecheckSingleRequirement(ITechnologyRequirementController p_requirement)
        {
            // The argument is ignored, and any single change rechecks every requirement. For
            // example, with three requirements where the second fails, the scan stops at the
            // second and reports false.
            bool allAvailable = CheckAllRequirements();
            OnChangeAvailable?.Invoke(this, allAvailable);
        }

        private bool CheckAllRequirements()
        {
            foreach (var requirement in _requirements)
            {
                if (requirement == null)
                {
                    return false;
                }

                if(requirement.CheckRequirement() == false) return false;
            }

            return true;
        }
    }
}
