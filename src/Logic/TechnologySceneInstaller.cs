/*
 * Registers TechnologySceneManager in Zenject as the single ITechnologyManager, created eagerly,
 * with the save reference asset passed as a constructor argument.
 */
using ElleLia.Core.Save.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Technology.Logic
{
    [CreateAssetMenu(menuName = "Installers/Technology/Technology Scene Installer")]
    internal class TechnologySceneInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private SaveContainerElementRefSO _saveRef;

        public override void InstallBindings()
        {
            Container.Bind<ITechnologyManager>().To<TechnologySceneManager>().AsSingle()
                .WithArguments(_saveRef)
                .NonLazy();
        }
    }
}
