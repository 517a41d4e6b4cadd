using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the connected Bluetooth devices
    /// </summary>
    public class ConnectedBluetoothRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public ConnectedBluetoothRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the connected Bluetooth devices from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<ConnectedBluetoothStaticDataEx> GetAllConnectedBluetoothData()
        {
            return DeviceManagement.GetDevices("BTHENUM", null).Select(device => new ConnectedBluetoothStaticDataEx
            {
                Data = new() { ConnectedBluetoothInfo = new() { DeviceInstanceId = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) } }
            }).ToList();
        }
    }
}
