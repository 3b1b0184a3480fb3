// Stand-in for the JSONObject class that comes with the Soomla plug-in, on System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private readonly JsonNode node;

    public JSONObject(JsonNode node) => this.node = node;

    public JSONObject GetField(string name) => new JSONObject(node is JsonObject obj ? obj[name] : null);

    public string print(bool pretty = false) => node == null ? "null" : node.ToJsonString(new JsonSerializerOptions { WriteIndented = pretty });
}
