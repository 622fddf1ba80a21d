// Stand-in for the one member the game's own copy of LitJson had and LitJson 0.19.0 lacks:
// JsonData.Contains(string), handed on to ContainsKey.
namespace LitJson
{
    public static class JsonDataContains
    {
        public static bool Contains(this JsonData data, string key)
        {
            return data.ContainsKey(key);
        }
    }
}
