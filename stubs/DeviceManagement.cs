// Stand-in for the maker's SDK device helpers and for the Windows device tree, which the real
// SDK reads through SetupAPI: the devices are read from the JSON file named by TECHHUB_DEVICES.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Torritix.TechHub.Sdk.Common.Utilities.Helpers
{
    /// <summary>
    /// Purpose: One device of the machine's device tree and its properties
    /// </summary>
    public class Device
    {
        public Dictionary<string, object> AvailableProperties { get; } = new();
    }

    /// <summary>
    /// Purpose: Lists the machine's devices
    /// </summary>
    public static class DeviceManagement
    {
        /// <summary>
        /// Purpose: Returns the devices under the enumerator (all when empty) of the class (all when null)
        /// </summary>
        /// <param name="enumerator">Start of the instance id before its first backslash, e.g. "USB"</param>
        /// <param name="deviceClass">The device class, e.g. "Monitor"</param>
        public static List<Device> GetDevices(string enumerator, string deviceClass)
        {
            var entries = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(Environment.GetEnvironmentVariable("TECHHUB_DEVICES")));
            return entries
                .Where(entry => enumerator == "" || (entry.GetValueOrDefault("DevicePropKeyDeviceInstanceId") ?? "").StartsWith(enumerator + "\\", StringComparison.OrdinalIgnoreCase))
                .Where(entry => deviceClass == null || string.Equals(entry.GetValueOrDefault("DevicePropKeyDeviceClass"), deviceClass, StringComparison.OrdinalIgnoreCase))
                .Select(entry =>
                {
                    var device = new Device();
                    foreach (var property in entry)
                        device.AvailableProperties[property.Key] = property.Value;
                    return device;
                }).ToList();
        }
    }
}
