// Stand-in for the SimpleJSON library, written from its callers, handing on to System.Text.Json.
using System;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>
        /// Parses the whole text; a null or malformed text throws, as a parse failure does for the callers.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text, Options))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// One value of a parsed text, or a "missing" node standing for a key or index that is not there
    /// (it compares equal to null, converts to a null string and gives further missing nodes).
    /// </summary>
    public class JSONNode
    {
        private readonly JsonElement element;
        private readonly bool missing;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
            missing = element.ValueKind == JsonValueKind.Null || element.ValueKind == JsonValueKind.Undefined;
        }

        private JSONNode()
        {
            missing = true;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement value;
                if (!missing && element.ValueKind == JsonValueKind.Object && key != null
                    && element.TryGetProperty(key, out value))
                {
                    return new JSONNode(value);
                }
                return new JSONNode();
            }
        }

        /// <summary>
        /// On an array an index past the end gives a missing node; on an object the i-th value by
        /// position, and an index past the end throws.
        /// </summary>
        public JSONNode this[int index]
        {
            get
            {
                if (missing)
                {
                    return new JSONNode();
                }
                if (element.ValueKind == JsonValueKind.Array)
                {
                    if (index < 0 || index >= element.GetArrayLength())
                    {
                        return new JSONNode();
                    }
                    return new JSONNode(element[index]);
                }
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int i = 0;
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        if (i == index)
                        {
                            return new JSONNode(property.Value);
                        }
                        i++;
                    }
                    throw new IndexOutOfRangeException("JSON object has no value at position " + index);
                }
                return new JSONNode();
            }
        }

        /// <summary>
        /// The token text: a string's value, any other token's raw text; null for a missing node.
        /// </summary>
        public string Value
        {
            get
            {
                if (missing)
                {
                    return null;
                }
                if (element.ValueKind == JsonValueKind.String)
                {
                    return element.GetString();
                }
                return element.GetRawText();
            }
        }

        public int AsInt
        {
            get
            {
                int result;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }
                return 0;
            }
        }

        public float AsFloat
        {
            get
            {
                float result;
                if (float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    return result;
                }
                return 0f;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.missing;
            if (b == null)
            {
                return aNull;
            }
            JSONNode other = b as JSONNode;
            if (!ReferenceEquals(other, null) && other.missing)
            {
                return aNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
