// Replacement of the SimpleJson library, written from the game's callers: a JSON object is a
// Dictionary<string, object> and an array a List<object>. Only what the game calls.
using System.Collections.Generic;

namespace SimpleJson
{
    /// <summary>
    /// A JSON object: keys in the order they were added, values boxed as string, long, double,
    /// bool, null, JsonObject or JsonArray. A missing key throws from the indexer.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
        public JsonObject()
        {
        }

        /// <summary>The object as JSON text.</summary>
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    /// <summary>A JSON array; callers read it as List&lt;object&gt;.</summary>
    public class JsonArray : List<object>
    {
        public JsonArray()
        {
        }

        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }
}
