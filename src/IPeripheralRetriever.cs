using System.Collections.Generic;
using Torritix.TechHub.Datatypes;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: Interface of PeripheralRetriever class
    /// </summary>
    public interface IPeripheralRetriever
    {
        /// <summary>
        /// Returns a single-element list holding one snapshot of all peripheral categories.
        /// </summary>
        public List<PeripheralInfoEx> GetAllPeripheralData();
    }
}
