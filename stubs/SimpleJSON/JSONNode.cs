// Stands in for SimpleJSON, the small JSON reader the scripts use to read the portal's and
// Facebook's answers. A thin read-only wrapper over System.Text.Json.
using System;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// One JSON value. A key or index that is not there gives an empty node: its Value is "",
    /// its Count 0, and its indexers give empty nodes again.
    /// </summary>
    public class JSONNode
    {
        static readonly JsonDocumentOptions ParseOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        // Keeps "&", "<", "+" and non-ASCII text as they are, so URLs and names survive ToString().
        static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        // default(JsonElement) has kind Undefined: that is the empty node.
        protected readonly JsonElement element;

        protected JSONNode(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>Parses JSON text. Empty text gives no node (null); invalid text an empty node.</summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text, ParseOptions))
                    return Wrap(doc.RootElement.Clone());
            }
            catch (JsonException)
            {
                return Wrap(default(JsonElement));
            }
        }

        static JSONNode Wrap(JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Object)
                return new JSONClass(e);
            return new JSONNode(e);
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (key != null && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
                    return Wrap(child);
                return Wrap(default(JsonElement));
            }
        }

        /// <summary>The element of an array, or the value of an object's n-th key.</summary>
        public JSONNode this[int index]
        {
            get
            {
                if (index >= 0 && index < Count)
                {
                    if (element.ValueKind == JsonValueKind.Array)
                        return Wrap(element[index]);
                    int i = 0;
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        if (i++ == index)
                            return Wrap(p.Value);
                    }
                }
                return Wrap(default(JsonElement));
            }
        }

        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array)
                    return element.GetArrayLength();
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in element.EnumerateObject())
                        n++;
                    return n;
                }
                return 0;
            }
        }

        /// <summary>A string's text without quotes, a number or bool as text, "" for anything else.</summary>
        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return element.GetRawText();
                    default:
                        return "";
                }
            }
        }

        /// <summary>The value as an int (a number or a numeric string); 0 when it is not one.</summary>
        public int AsInt
        {
            get
            {
                string text = Value;
                int i;
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                double d;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    && d >= int.MinValue && d <= int.MaxValue)
                    return (int)d;
                return 0;
            }
        }

        /// <summary>This node as an object; an empty object node when it is not an object.</summary>
        public JSONClass AsObject
        {
            get
            {
                JSONClass obj = this as JSONClass;
                return obj ?? new JSONClass(default(JsonElement));
            }
        }

        /// <summary>The node as JSON text (a string keeps its quotes); "" for an empty node.</summary>
        public override string ToString()
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Undefined:
                    return "";
                case JsonValueKind.String:
                    return JsonSerializer.Serialize(element.GetString(), WriteOptions);
                default:
                    return JsonSerializer.Serialize(element, WriteOptions);
            }
        }
    }

    /// <summary>A JSON object.</summary>
    public class JSONClass : JSONNode
    {
        internal JSONClass(JsonElement element) : base(element)
        {
        }
    }
}
