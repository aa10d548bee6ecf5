/*
 * Scene-level owner of all technologies. The constructor takes the first technology categories
 * database from the project, creates a controller for each technology in every category, and
 * relays each controller's OnUnlocked as OnTechnologyUnlocked. InitializeElement initializes the
 * container and registers the save and load handlers. The saved state holds only the Guids of
 * unlocked technologies, and loading unlocks each listed technology again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Technology.Data;

namespace ElleLia.VF.Technology.Logic
{
    internal class TechnologySceneManager : LogicManager<ISceneContainer>, ITechnologyManager
    {
        public TechnologiesContainer TechnologiesContainer => _technologiesContainer;

        public event Action<TechnologyController> OnTechnologyUnlocked;

        private readonly TechnologiesCategoriesDatabaseSO _database;
        private readonly SaveContainerElementRef _saveRef;
        private readonly TechnologiesContainer _technologiesContainer;

        private ISaveSceneManager _saveSceneManager;

        internal TechnologySceneManager(ISceneContainer p_container, SaveContainerElementRefSO p_saveRef) : base(p_container)
        {
            // Index 0 means the project must hold at least one such database, and only the first
            // one is used.
            _database = Container.Project.Databases.GetDatabasesOfType<TechnologiesCategoriesDatabaseSO>()[0];
            _saveRef = p_saveRef;
            
            _technologiesContainer = new();

            foreach (var category in _database.Elements)
            {
                foreach (var technologyData in category.Technologies)
                {
                    var technologyController = new TechnologyController(_technologiesContainer, Container, technologyData);
                    _technologiesContainer.AddElement(technologyController);
                    technologyController.OnUnlocked += controller => OnTechnologyUnlocked?.Invoke(controller);
                }
            }
        }

        public void InitializeElement()
        {
            _technologiesContainer.Initialize();
            _saveSceneManager = Container.GetElement<ISaveSceneManager>();
            _saveSceneManager.SubscribeRegister(_saveRef, Save, Load);
        }

        public void DisposeElement()
        {
            _technologiesContainer.Dispose();
            // Null when InitializeElement never ran.
            _saveSceneManager?.UnsubscribeRegister(_saveRef, Save, Load);
        }

        private void Save(ISaveRegisterController p_register)
        {
            List<Guid> unlocked = new();
            foreach (var technologyController in _technologiesContainer.TechnologiesLookup)
            {
                // The lookup key is the technology's Guid, so the save holds only the ids of
                // unlocked entries.
                if (technologyController.Value.IsUnlocked) unlocked.Add(technologyController.Key);
            }
            p_register.SetValue(0, unlocked.ToArray());
        }

        private void Load(ILoadRegisterController p_register)
        {
            // Slot 0 matches the slot that Save writes, and the hash set keeps each membership
            // check cheap.
            var unlocked = p_register.GetValue<Guid[]>(0).ToHashSet();

            foreach (var technologyController in _technologiesContainer.TechnologiesLookup)
            {
                if (unlocked.Contains(technologyController.Key))
                {
                    // Unlock reruns every unlocker, so loaded technologies reapply their effects
                    // and each one fires OnTechnologyUnlocked.
                    technologyController.Value.Unlock();
                }
            }
        }
    }
}
