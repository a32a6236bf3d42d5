/*
 * Converts objects to and from JSON text through Newtonsoft.Json's JsonConvert, with default
 * settings.
 */
using StackExchange.Redis;
using Newtonsoft.Json;

namespace Sage.JalroBex.Replicator
{
	public static class QueueSerializer
	{
		public static string Serialize(object obj)
        {
			return JsonConvert.SerializeObject(obj);
        }

		public static T Deserialize<T>(string data)
        {
			return JsonConvert.DeserializeObject<T>(data);
        }
    }
}
