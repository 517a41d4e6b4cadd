// Stand-in for the maker's SDK logging types: only what the plug-in calls.
using System;

namespace Torritix.TechHub.Sdk.Common.Utilities.Logging
{
    /// <summary>
    /// Purpose: The host's log; each call returns the log so that calls can be chained
    /// </summary>
    public interface IDtpLog
    {
        IDtpLog Error(string message);

        IDtpLog Debug(Exception exception, string message);
    }

    /// <summary>
    /// Purpose: Base class of the plug-in's retrievers
    /// </summary>
    public class DebugExProperty
    {
    }
}
