/*
 * Runs a list of quest nodes in order for the player, with one node enabled at a time. Every node
 * is initialized up front; then the current node's OnProcess event is subscribed and the node is
 * enabled. When that node publishes, the handler unsubscribes and disables it, advances the index
 * and enables the next node. The installer binds one non-lazy manager built with the node list set
 * in the asset.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// Runs the quest's nodes for the player one after another.
    /// </summary>
    public class QuestSceneManager : LogicManager<ISceneContainer>, ILogicManager<ISceneContainer>
    {
        private readonly List<QuestNode> _nodes;
        /// <summary>
        /// Index into _nodes of the step being run. Once it reaches the list's count, CurrentNode
        /// is null and the quest counts as done.
        /// </summary>
        private int _current;

        public QuestSceneManager(ISceneContainer p_container, List<QuestNode> p_nodes) : base(p_container)
        {
            _nodes = p_nodes;
        }

        private QuestNode CurrentNode => _current < _nodes.Count ? _nodes[_current] : null;

        /// <summary>
        /// The current step's objective, or null when the quest is done.
        /// </summary>
        public string CurrentObjective => CurrentNode?.GetObjectiveText();

        public void InitializeElement()
        {
            foreach (var node in _nodes)
            {
                node.Initialize(Container.Project.Player);
            }

            EnableCurrent();
        }

        public void DisposeElement()
        {
            if (CurrentNode != null)
            {
                CurrentNode.OnProcess -= NodeProcessedHandler;
                CurrentNode.Disable(Container.Project.Player);
            }
        }

        private void EnableCurrent()
        {
            if (CurrentNode == null)
            {
                return;
            }

            Debug.Log($"Quest objective: {CurrentObjective}");
            CurrentNode.OnProcess += NodeProcessedHandler;
            CurrentNode.Enable(Container.Project.Player);
        }

        private void NodeProcessedHandler(QuestNode p_node)
        {
            Debug.Log($"Quest step done: {p_node.GetObjectiveText()}");
            // The finished node is unsubscribed and disabled before the index moves on. Otherwise
            // a later OnProcess from that node would run this handler again and skip a step.
            DisposeElement();
            _current++;
            EnableCurrent();
        }
    }

    [CreateAssetMenu(menuName = "Installers/Quests/Quest Scene Installer")]
    public class QuestSceneInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private List<QuestNode> _nodes;

        public override void InstallBindings()
        {
            Container.Bind<QuestSceneManager>().AsSingle()
                .WithArguments(_nodes)
                .NonLazy();
        }
    }
}
