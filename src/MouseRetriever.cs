using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the mice
    /// </summary>
    public class MouseRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public MouseRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the mice from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<MouseDataEx> GetAllMouseData()
        {
            return DeviceManagement.GetDevices("", "Mouse").Select(device => new MouseDataEx
            {
                Data = new() { DeviceID = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }
            }).ToList();
        }
    }
}
