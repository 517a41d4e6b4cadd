using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Torritix.TechHub.Plugins;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins.Example
{
    /// <summary>
    /// Purpose: Does the host's part: loads the plug-in, takes one snapshot and prints it as JSON
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IPeripheralRetriever retriever = new PeripheralRetriever(new ConsoleLog());
            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, Converters = { new JsonStringEnumConverter() } };
            Console.WriteLine(JsonSerializer.Serialize(retriever.GetAllPeripheralData(), options));
        }
    }

    /// <summary>
    /// Purpose: The host's log, writing to standard error
    /// </summary>
    public class ConsoleLog : IDtpLog
    {
        public IDtpLog Error(string message)
        {
            Console.Error.WriteLine("ERROR " + message);
            return this;
        }

        public IDtpLog Debug(Exception exception, string message)
        {
            Console.Error.WriteLine("DEBUG " + message + " " + exception);
            return this;
        }
    }
}
