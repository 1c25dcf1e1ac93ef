// Stand-in for the PlayFab SDK namespaces the game's files import without calling anything in them
// (PlayFab.CloudScriptModels, PlayFab.DataModels, PlayFab.EconomyModels, PlayFab.Json): each holds
// the one plain type that lets the namespace exist (an entity key; the JSON helper over Newtonsoft).
using Newtonsoft.Json;

namespace PlayFab.CloudScriptModels
{
    public class EntityKey
    {
        public string Id;
        public string Type;
    }
}

namespace PlayFab.DataModels
{
    public class EntityKey
    {
        public string Id;
        public string Type;
    }
}

namespace PlayFab.EconomyModels
{
    public class EntityKey
    {
        public string Id;
        public string Type;
    }
}

namespace PlayFab.Json
{
    public static class PlayFabSimpleJson
    {
        public static string SerializeObject(object json) { return JsonConvert.SerializeObject(json); }
        public static T DeserializeObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
        public static object DeserializeObject(string json) { return JsonConvert.DeserializeObject(json); }
    }
}
