using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the monitors
    /// </summary>
    public class MonitorInfoRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public MonitorInfoRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the monitors from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<MonitorInfoEx> GetAllMonitors()
        {
            return DeviceManagement.GetDevices("", "Monitor").Select(device => new MonitorInfoEx
            {
                Info = new() { DeviceKey = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }
            }).ToList();
        }
    }
}
