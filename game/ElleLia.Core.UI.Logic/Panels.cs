using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// The logic of one UI panel; the UI manager starts, opens and closes it.
    /// </summary>
    public abstract class PanelController
    {
        public virtual void OnStart()
        {
        }

        public virtual void PreActivationLogic()
        {
        }

        public virtual void PreDeactivationLogic()
        {
        }

        public virtual void DeactivationLogic()
        {
        }
    }

    /// <summary>
    /// What a panel controller is made with: the scene and the panel's references.
    /// </summary>
    public struct PanelControllerBaseData
    {
        public ISceneContainer SceneContainer;
        public PanelReferences PanelReferences;
    }

    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }

    /// <summary>
    /// A panel of the scene: its controller scheme and its elements.
    /// </summary>
    public class PanelReferences : MonoBehaviour
    {
        [SerializeField] private PanelControllerSchemeSO _scheme;
        [SerializeField] private PanelElement[] _panelElements;

        public PanelControllerSchemeSO Scheme => _scheme;

        public PanelElement[] PanelElements => _panelElements;
    }

    /// <summary>
    /// One part of a panel; its references are the objects of its hierarchy, found by name, and
    /// its runtime elements are copies of its prefab.
    /// </summary>
    public class PanelElement : MonoBehaviour
    {
        [SerializeField] private GameObject _runtimeElementPrefab;
        private readonly List<GameObject> _runtimeElements = new();

        public RectTransform Transform => (RectTransform)transform;

        public T GetReference<T>(string p_name)
        {
            var reference = gameObject.GetComponentsInChildren<Transform>(true).FirstOrDefault(p_transform => p_transform.gameObject.name == p_name);
            if (reference == null)
            {
                Debug.LogError($"Panel element {gameObject.name} has no reference {p_name}");
                return default;
            }

            return reference.GetComponent<T>();
        }

        public GameObject AddRuntimeElement()
        {
            var element = Instantiate(_runtimeElementPrefab, transform);
            _runtimeElements.Add(element);
            return element;
        }

        public void DestroyAllRuntimeElements()
        {
            foreach (var element in _runtimeElements)
            {
                Destroy(element);
            }

            _runtimeElements.Clear();
        }
    }

    /// <summary>
    /// Makes the scene's panel controllers and opens and closes panels when the player asks.
    /// </summary>
    public class UISceneManager : LogicManager<ISceneContainer>, ILogicManager<ISceneContainer>
    {
        private readonly PanelReferences[] _panels;
        private readonly Dictionary<PanelControllerSchemeSO, PanelController> _controllers = new();

        public UISceneManager(ISceneContainer p_container, PanelReferences[] p_panels) : base(p_container)
        {
            _panels = p_panels;
        }

        public void InitializeElement()
        {
            foreach (var panel in _panels)
            {
                var baseData = new PanelControllerBaseData { SceneContainer = Container, PanelReferences = panel };
                var controller = panel.Scheme.CreatePanelController(ref baseData);
                _controllers[panel.Scheme] = controller;
                controller.OnStart();
                controller.DeactivationLogic();
            }
        }

        public void DisposeElement()
        {
        }

        public PanelController OpenPanel(PanelControllerSchemeSO p_scheme)
        {
            _controllers[p_scheme].PreActivationLogic();
            return _controllers[p_scheme];
        }

        public void ClosePanel(PanelControllerSchemeSO p_scheme)
        {
            _controllers[p_scheme].PreDeactivationLogic();
            _controllers[p_scheme].DeactivationLogic();
        }
    }

    [CreateAssetMenu(menuName = "Installers/UI/UI Scene Installer")]
    public class UISceneInstaller : ScriptableObjectInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<UISceneManager>().AsSingle().NonLazy();
        }
    }
}
