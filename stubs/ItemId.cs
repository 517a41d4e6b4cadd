// Stand-in for the maker's SDK type of the same name: only what the plug-in calls.
namespace Torritix.TechHub.Sdk.Common.Identifiers
{
    /// <summary>
    /// Purpose: Identifies a collected item by name
    /// </summary>
    public class ItemId
    {
        public ItemId(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
