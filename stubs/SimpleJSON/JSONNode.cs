// Stand-in for the SimpleJSON library's JSONNode: parsing is handed to Newtonsoft.Json. A missing
// key gives an empty node (Value "", AsInt 0, null as a string), as SimpleJSON's does; ToString
// gives the node's JSON text, so a string node keeps its quotes.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;

        JSONNode(JToken token)
        {
            this.token = token;
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JToken.Parse(aJSON));
        }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode(token is JObject obj ? obj[aKey] : null); }
        }

        public string Value
        {
            get { return token is JValue value ? System.Convert.ToString(value.Value, CultureInfo.InvariantCulture) ?? "" : ""; }
        }

        public int AsInt
        {
            get { return (int)AsDouble; }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0.0; }
        }

        public override string ToString()
        {
            return token == null ? "" : token.ToString(Formatting.None);
        }

        public static implicit operator string(JSONNode d)
        {
            return d is null || d.token == null ? null : d.Value;
        }
    }
}
