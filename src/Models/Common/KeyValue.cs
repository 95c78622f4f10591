/*
 * A plain mutable pair of a string Key and a string Value.
 */
namespace torteRio.Models.Common
{
    public class KeyValue
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public KeyValue()
        {
        }
    }
}
