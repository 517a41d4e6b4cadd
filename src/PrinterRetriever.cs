using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of the printers
    /// </summary>
    public class PrinterRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public PrinterRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the printers from the machine's device list
        /// </summary>
        /// <returns>One item per device, identified by its instance id</returns>
        public List<PrinterDataEx> GetAllPrinterData()
        {
            return DeviceManagement.GetDevices("", "Printer").Select(device => new PrinterDataEx
            {
                Data = new() { DeviceInstanceId = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }
            }).ToList();
        }
    }
}
