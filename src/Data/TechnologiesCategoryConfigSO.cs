/*
 * A category config asset that holds an Odin-serialized list of technologies, builds a display
 * name from its asset name, and finds a technology in its list by Guid.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Technology.Logic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace ElleLia.VF.Technology.Data
{
    [CreateAssetMenu(fileName = "Technology_Category_Config", menuName = "Configs/Technology/Technology Category Config")]
    public class TechnologiesCategoryConfigSO : DatabaseElementSO
    {
        [OdinSerialize] private List<TechnologyData> _technologies;
        public List<TechnologyData> Technologies => _technologies;
        
        /// <summary>
        /// Underscores become spaces and each "SO" becomes a space, so "Basic_ToolsSO" gives "Basic
        /// Tools " with a trailing space.
        /// </summary>
        public override string ElementName => name.Replace("_", " ").Replace("SO", " ");

        /// <summary>
        /// A linear scan that returns the first entry with an equal Guid, or null if none matches.
        /// </summary>
        public TechnologyData GetTechnologyByGuid(Guid p_guid)
        {
            foreach (var technologyData in _technologies)
            {
                if (technologyData.Guid == p_guid)
                {
                    return technologyData;
                }
            }

            return null;
        }
        
        void ValidateCollectionOnChange()
        {
            
        }

        void AddToList()
        {
        }
    }
}
