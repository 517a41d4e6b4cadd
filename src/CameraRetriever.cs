using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the cameras
    /// </summary>
    public class CameraRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public CameraRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the cameras from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<CameraDataEx> GetAllCameraData()
        {
            return DeviceManagement.GetDevices("", "Camera").Select(device => new CameraDataEx
            {
                Data = new() { DeviceInstanceId = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }
            }).ToList();
        }
    }
}
