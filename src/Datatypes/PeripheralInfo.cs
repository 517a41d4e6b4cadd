/*
 * Holds one collected snapshot. PeripheralInfoEx wraps a PeripheralInfo with an item id and a
 * collection time, and PeripheralInfo keeps one list per peripheral category.
 */
using System;
using System.Collections.Generic;
using Torritix.TechHub.Sdk.Common.Identifiers;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: One snapshot of all peripheral categories
    /// </summary>
    public class PeripheralInfoEx
    {
        /// <summary>
        /// The tests expect this to carry the id "PeripheralInfo".
        /// </summary>
        public ItemId ItemId { get; set; }
        public DateTimeOffset CollectionTime { get; set; }
        public PeripheralInfo Data { get; set; }
    }

    /// <summary>
    /// Purpose: The peripherals of each category
    /// </summary>
    public class PeripheralInfo
    {
        /// <summary>
        /// Each list is get-only and created empty, so callers fill it in place, and a category
        /// with no devices serializes as an empty array rather than null.
        /// </summary>
        public List<MonitorPeripheralData> MonitorPeripheralData { get; } = new();
        public List<ConnectedBluetoothPeripheralData> ConnectedBluetoothPeripheralData { get; } = new();
        public List<AudioInputOutputPeripheralData> AudioInputOutputPeripheralData { get; } = new();
        public List<CameraPeripheralData> CameraPeripheralData { get; } = new();
        public List<KeyboardPeripheralData> KeyboardPeripheralData { get; } = new();
        public List<MousePeripheralData> MousePeripheralData { get; } = new();
        public List<PrinterPeripheralData> PrinterPeripheralData { get; } = new();
        /// <summary>
        /// The tests expect only the top of each USB tree here, with nested devices inside the
        /// UsbPorts of their parent.
        /// </summary>
        public List<UsbPeripheralData> UsbPeripheralData { get; } = new();
    }
}
