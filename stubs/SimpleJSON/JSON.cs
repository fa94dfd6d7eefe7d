// Stand-in for SimpleJSON (the rest beside src/SimpleJSON/JSONBinaryTag.cs): JSON.Parse gives a
// read-only JSONNode tree; a missing key gives a node that reads as a null string and false.
// Parsing is handed on to System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses text; empty text gives a missing node. Malformed JSON throws JsonException.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return new JSONNode(null);
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
                return new JSONNode(doc.RootElement.Clone());
        }
    }

    public class JSONNode
    {
        readonly JsonElement? element;   // null: a key or index that is not there

        internal JSONNode(JsonElement? element) { this.element = element; }

        bool Is(JsonValueKind kind) { return element.HasValue && element.Value.ValueKind == kind; }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (Is(JsonValueKind.Object) && aKey != null && element.Value.TryGetProperty(aKey, out child)) return new JSONNode(child);
                return new JSONNode(null);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (Is(JsonValueKind.Array) && aIndex >= 0 && aIndex < element.Value.GetArrayLength()) return new JSONNode(element.Value[aIndex]);
                return new JSONNode(null);
            }
        }

        /// <summary>The text of a string, number or bool; null for a missing node or JSON null; the JSON text of an object or array.</summary>
        public string Value
        {
            get
            {
                if (!element.HasValue) return null;
                switch (element.Value.ValueKind)
                {
                    case JsonValueKind.String: return element.Value.GetString();
                    case JsonValueKind.Null:
                    case JsonValueKind.Undefined: return null;
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    default: return element.Value.GetRawText();
                }
            }
        }

        /// <summary>true for JSON true, a "true" string or a non-zero number; false otherwise (also when missing).</summary>
        public bool AsBool
        {
            get
            {
                if (!element.HasValue) return false;
                JsonElement e = element.Value;
                if (e.ValueKind == JsonValueKind.True) return true;
                if (e.ValueKind == JsonValueKind.Number) return e.GetDouble() != 0;
                bool b;
                return e.ValueKind == JsonValueKind.String && bool.TryParse(e.GetString(), out b) && b;
            }
        }

        public static implicit operator string(JSONNode d) { return d?.Value; }

        public override string ToString() { return element.HasValue ? element.Value.GetRawText() : ""; }
    }
}
