using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the audio inputs and outputs
    /// </summary>
    public class AudioInputOutputRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public AudioInputOutputRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the audio inputs and outputs from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<AudioInputOutputDataEx> GetAllAudioInputOutputData()
        {
            return DeviceManagement.GetDevices("", "AudioEndpoint").Select(device => new AudioInputOutputDataEx
            {
                Data = new() { DeviceInstanceId = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }
            }).ToList();
        }
    }
}
