// Stands in for the SimpleJSON library's JSONNode, with only the members the game calls.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    /// <summary>
    /// A read-only view of one JSON value. A missing key or index gives an empty node
    /// (Count 0, Value ""), never null.
    /// </summary>
    public class JSONNode
    {
        private static readonly JsonSerializerOptions TextOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        // null for a missing node or a JSON null.
        private readonly JsonNode node;

        private JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>Parses JSON text; null, empty or blank text gives an empty node.
        /// Malformed text throws System.Text.Json.JsonException.</summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new JSONNode(null);
            }
            return new JSONNode(JsonNode.Parse(text));
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonNode child = null;
                JsonObject obj = node as JsonObject;
                if (obj != null && key != null)
                {
                    obj.TryGetPropertyValue(key, out child);
                }
                return new JSONNode(child);
            }
        }

        /// <summary>The index-th item of an array, or the index-th member value of an object.</summary>
        public JSONNode this[int index]
        {
            get
            {
                JsonNode child = null;
                if (index >= 0 && index < Count)
                {
                    JsonArray array = node as JsonArray;
                    if (array != null)
                    {
                        child = array[index];
                    }
                    else
                    {
                        int i = 0;
                        foreach (var member in (JsonObject)node)
                        {
                            if (i == index)
                            {
                                child = member.Value;
                                break;
                            }
                            i++;
                        }
                    }
                }
                return new JSONNode(child);
            }
        }

        /// <summary>Items of an array or members of an object; 0 for anything else.</summary>
        public int Count
        {
            get
            {
                if (node is JsonArray)
                {
                    return ((JsonArray)node).Count;
                }
                if (node is JsonObject)
                {
                    return ((JsonObject)node).Count;
                }
                return 0;
            }
        }

        /// <summary>A string's text, a number's text, "true"/"false"; "" for anything else.</summary>
        public string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                {
                    return "";
                }
                switch (value.GetValueKind())
                {
                    case JsonValueKind.String:
                        return value.GetValue<string>();
                    case JsonValueKind.Number:
                        return value.ToJsonString();
                    case JsonValueKind.True:
                        return "true";
                    case JsonValueKind.False:
                        return "false";
                    default:
                        return "";
                }
            }
        }

        /// <summary>True for a JSON true or the string "true" in any case.</summary>
        public bool AsBool
        {
            get
            {
                return string.Equals(Value, "true", System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>The number (or numeric string) as an int, fractions cut off; 0 otherwise.</summary>
        public int AsInt
        {
            get
            {
                double number;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return (int)number;
                }
                return 0;
            }
        }

        /// <summary>The node's JSON text ("\"abc\"" for a string, "3" for a number); "" when missing.</summary>
        public override string ToString()
        {
            return node == null ? "" : node.ToJsonString(TextOptions);
        }
    }
}
