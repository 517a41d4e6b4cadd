/*
 * Each test writes a devices JSON file, points TECHHUB_DEVICES at it, and runs PeripheralRetriever
 * with a log that keeps its messages. One test checks that a single snapshot fills every category
 * with its connection type and builds the USB tree. Another checks that a device added after the
 * retriever is built is still listed but gets an unknown connection type. The last checks that a
 * category which throws stays empty and is logged, while the other categories are still filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Plugins;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;
using Xunit;

namespace Torritix.TechHub.Plugins.Tests
{
    /// <summary>
    /// Purpose: The host's job through the real PeripheralRetriever, on a devices file each test writes.
    /// One class, so that the tests, which share the TECHHUB_DEVICES variable, run one at a time.
    /// </summary>
    public class PeripheralRetrieverTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own temporary
        /// file.
        /// </summary>
        private readonly string _devicesFile = Path.GetTempFileName();
        private readonly RecordingLog _log = new();

        public PeripheralRetrieverTests()
        {
            // The variable belongs to the whole process, so each test sets it again here, and
            // DeviceManagement.GetDevices reads it on every call.
            Environment.SetEnvironmentVariable("TECHHUB_DEVICES", _devicesFile);
        }

        public void Dispose()
        {
            // This runs after each test, so no devices file outlives its test.
            File.Delete(_devicesFile);
        }

        /// <summary>
        /// A null optional argument leaves its property out of the entry instead of writing a null
        /// value, so a test can model a device that lacks that property.
        /// </summary>
        private static Dictionary<string, string> Device(string id, string deviceClass, string local, string parent = null, string configuration = null)
        {
            var device = new Dictionary<string, string> { ["DevicePropKeyDeviceInstanceId"] = id, ["DevicePropKeyDeviceClass"] = deviceClass };
            if (local != null)
                device["DevicePropKeyDeviceInLocalMachineContainer"] = local;
            if (parent != null)
                device["DevicePropKeyDeviceParent"] = parent;
            if (configuration != null)
                device["DevicePropKeyDeviceConfigurationId"] = configuration;
            return device;
        }

        private void WriteDevices(params Dictionary<string, string>[] devices)
        {
            // The whole file is replaced. GetDevices reads the file again on each call, so a later
            // write changes what later calls see.
            File.WriteAllText(_devicesFile, JsonSerializer.Serialize(devices));
        }

        /// <summary>
        /// The first test expects "True" in the local-machine flag to give an internal connection
        /// and "False" to give an external one. The exception is the PDF printer, which is expected
        /// to be virtual.
        /// </summary>
        private static readonly Dictionary<string, string>[] Machine =
        {
            Device(@"USB\ROOT", "USB", "True", parent: @"PCI\CONTROLLER"),
            Device(@"USB\HUB", "USB", "False", parent: @"USB\ROOT"),
            Device(@"USB\KEYBOARD", "Keyboard", "False", parent: @"USB\HUB"),
            Device(@"USB\CAMERA", "Camera", "True", parent: @"USB\ROOT"),
            Device(@"DISPLAY\PANEL", "Monitor", "True"),
            Device(@"HID\TOUCHPAD", "Mouse", "True"),
            Device(@"SWD\MMDEVAPI\SPEAKERS", "AudioEndpoint", "True"),
            Device(@"BTHENUM\HEADSET", "Bluetooth", "False"),
            Device(@"SWD\PRINTENUM\PDF", "Printer", "False", configuration: "prnms009.inf:0:NO_DRV_LOCAL"),
            Device(@"USBPRINT\LASER", "Printer", "False"),
        };

        [Fact]
        public void GetAllPeripheralData_CollectsEveryCategoryWithConnectionTypesAndUsbTree()
        {
            WriteDevices(Machine);

            IPeripheralRetriever retriever = new PeripheralRetriever(_log);
            // The retriever is expected to return a list that holds exactly one snapshot.
            PeripheralInfoEx snapshot = Assert.Single(retriever.GetAllPeripheralData());

            Assert.Equal("PeripheralInfo", snapshot.ItemId.Id);
            PeripheralInfo data = snapshot.Data;
            Assert.Equal(DeviceConnection.InternalDevice, Assert.Single(data.MonitorPeripheralData).ConnectionType);
            Assert.Equal(DeviceConnection.ExternalDevice, Assert.Single(data.ConnectedBluetoothPeripheralData).ConnectionType);
            Assert.Equal(@"BTHENUM\HEADSET", data.ConnectedBluetoothPeripheralData[0].ConnectedBluetoothStaticData.ConnectedBluetoothInfo.DeviceInstanceId);
            Assert.Equal(DeviceConnection.InternalDevice, Assert.Single(data.AudioInputOutputPeripheralData).ConnectionType);
            Assert.Equal(DeviceConnection.InternalDevice, Assert.Single(data.CameraPeripheralData).ConnectionType);
            Assert.Equal(DeviceConnection.ExternalDevice, Assert.Single(data.KeyboardPeripheralData).ConnectionType);
            Assert.Equal(DeviceConnection.InternalDevice, Assert.Single(data.MousePeripheralData).ConnectionType);
            // The printers come out in file order, because GetDevices keeps the order of the
            // entries.
            Assert.Equal(new[] { DeviceConnection.VirtualDevice, DeviceConnection.ExternalDevice }, data.PrinterPeripheralData.Select(printer => printer.ConnectionType));

            // USBPRINT\ is not under the USB enumerator; PCI\CONTROLLER is not a USB device, so USB\ROOT is the top.
            UsbPeripheralData root = Assert.Single(data.UsbPeripheralData);
            Assert.Equal((@"USB\ROOT", DeviceConnection.InternalDevice), (root.UsbData.DeviceInstanceId, root.ConnectionType));
            // The hub comes before the camera because UsbRetriever adds each child to its parent
            // in device order.
            Assert.Equal(new[] { (@"USB\HUB", DeviceConnection.ExternalDevice), (@"USB\CAMERA", DeviceConnection.InternalDevice) },
                root.UsbPorts.Select(port => (port.UsbData.DeviceInstanceId, port.ConnectionType)));
            UsbPeripheralData keyboard = Assert.Single(root.UsbPorts[0].UsbPorts);
            Assert.Equal((@"USB\KEYBOARD", DeviceConnection.ExternalDevice), (keyboard.UsbData.DeviceInstanceId, keyboard.ConnectionType));
            // The tree is expected only in UsbPeripheralData.UsbPorts, and the UsbData each node
            // wraps keeps an empty UsbPorts list.
            Assert.All(new[] { root, root.UsbPorts[0], root.UsbPorts[1], keyboard }, usb => Assert.Empty(usb.UsbData.UsbPorts));
            Assert.Empty(_log.Messages);
        }

        [Fact]
        public void GetAllPeripheralData_DeviceAddedAfterConstruction_IsUnknown()
        {
            WriteDevices(Machine);
            var retriever = new PeripheralRetriever(_log);
            // The new mouse is written after construction. Because GetDevices reads the file
            // again, the mouse is still listed, but its connection type is expected to be unknown.
            WriteDevices(Machine.Append(Device(@"HID\MOUSE", "Mouse", "False")).ToArray());

            List<MousePeripheralData> mice = retriever.GetAllPeripheralData()[0].Data.MousePeripheralData;

            Assert.Equal(new[] { DeviceConnection.InternalDevice, DeviceConnection.UnknownDevice }, mice.Select(mouse => mouse.ConnectionType));
        }

        [Fact]
        public void GetAllPeripheralData_CategoryThatThrows_StaysEmptyAndIsLogged()
        {
            // A mouse without an instance id makes the mouse category throw; a camera without
            // DevicePropKeyDeviceInLocalMachineContainer is still collected, as external.
            WriteDevices(Machine.Append(new Dictionary<string, string> { ["DevicePropKeyDeviceClass"] = "Mouse" }).Append(Device(@"ACPI\CAMERA", "Camera", null)).ToArray());

            PeripheralInfo data = new PeripheralRetriever(_log).GetAllPeripheralData()[0].Data;

            // The valid touchpad is lost as well. The mouse list is built in a single ToList, so
            // one failing entry empties the whole category.
            Assert.Empty(data.MousePeripheralData);
            Assert.Contains("Failure during the collection of peripheral information.", _log.Messages);
            // The logged message is expected to start with the name of the failing retriever class
            // and a colon.
            Assert.Contains(_log.Messages, message => message.StartsWith("MouseRetriever:"));
            Assert.Equal(new[] { DeviceConnection.InternalDevice, DeviceConnection.ExternalDevice }, data.CameraPeripheralData.Select(camera => camera.ConnectionType));
            Assert.Single(data.MonitorPeripheralData);
            Assert.Single(data.KeyboardPeripheralData);
            Assert.Single(data.UsbPeripheralData);
        }

        /// <summary>
        /// Purpose: A host log that keeps its messages
        /// </summary>
        private class RecordingLog : IDtpLog
        {
            /// <summary>
            /// Error and Debug messages are both recorded, and the exception is dropped, so the
            /// tests check only the message text.
            /// </summary>
            public List<string> Messages { get; } = new();

            public IDtpLog Error(string message)
            {
                Messages.Add(message);
                return this;
            }

            public IDtpLog Debug(Exception exception, string message)
            {
                Messages.Add(message);
                return this;
            }
        }
    }
}
