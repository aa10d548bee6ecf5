using System;

namespace ElleLia.Core.Quests.Data
{
    /// <summary>
    /// The group a quest node is listed under in the quest editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeGroupAttribute : Attribute
    {
        public NodeGroupAttribute(string p_group)
        {
            Group = p_group;
        }

        public string Group { get; }
    }
}
