/*
 * Holds a technology's Guid as a serialized string and parses it each time it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.VF.Technology.Data
{
    [Serializable]
    public class TechnologyReference
    {
        [SerializeField]
        private string _technologyGuid;

        /// <summary>
        /// Null or empty text yields Guid.Empty; malformed text makes the Guid constructor throw.
        /// </summary>
        public Guid TechnologyGuid => !string.IsNullOrEmpty(_technologyGuid) ? new Guid(_technologyGuid) : Guid.Empty;

        private IEnumerable GetTechnologies()
        {
            return null;
        }
    }
}
