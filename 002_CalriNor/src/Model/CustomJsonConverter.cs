using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalriNor.Model
{
    /// <summary>
    /// Reads a home-family reply into the models when a value comes in another shape than the
    /// model's. An image sent as an object of sizes, such as {"425_278": url, "280_183": url},
    /// becomes the URL of the size the home requests ask for first (425_278), else the first URL
    /// in it. "" or [] where an object is expected, "" where a list is expected and [] where a
    /// string is expected become null, and an array where one object is expected gives its first
    /// element. Values already in the model's shape pass through unchanged.
    /// </summary>
    public class CustomJsonConverter : JsonConverter
    {
        /// <summary>
        /// The first of the sizes the home requests send (size=425_278,280_183).
        /// </summary>
        const string FirstImageSize = "425_278";

        public override bool CanWrite => false;

        /// <summary>
        /// Every model class of this namespace, so nested objects and list items are read here too.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsClass && !objectType.IsAbstract && objectType.Namespace == typeof(CustomJsonConverter).Namespace && objectType != typeof(CustomJsonConverter);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Date-like strings and decimals keep the text that was sent, as in plain
            // deserialization into string members.
            DateParseHandling dateParseHandling = reader.DateParseHandling;
            FloatParseHandling floatParseHandling = reader.FloatParseHandling;
            JToken token;
            try
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                token = JToken.Load(reader);
            }
            finally
            {
                reader.DateParseHandling = dateParseHandling;
                reader.FloatParseHandling = floatParseHandling;
            }

            if (token.Type == JTokenType.Array)
            {
                token = token.First;
            }
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            JObject jsonObject = (JObject)token;
            foreach (JProperty property in jsonObject.Properties())
            {
                PropertyInfo member = Member(objectType, property.Name);
                if (member == null)
                {
                    continue;
                }
                if (member.PropertyType == typeof(string))
                {
                    if (property.Value.Type == JTokenType.Object)
                    {
                        property.Value = ImageUrl((JObject)property.Value);
                    }
                    else if (property.Value.Type == JTokenType.Array && !property.Value.HasValues)
                    {
                        property.Value = JValue.CreateNull();
                    }
                }
                else if (typeof(IEnumerable).IsAssignableFrom(member.PropertyType) && property.Value.Type == JTokenType.String && (string)property.Value == "")
                {
                    property.Value = JValue.CreateNull();
                }
            }

            object model = existingValue ?? Activator.CreateInstance(objectType);
            using (JsonReader objectReader = jsonObject.CreateReader())
            {
                serializer.Populate(objectReader, model);
            }
            return model;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The member a JSON key binds to: the exact name, else the name in another case.
        /// </summary>
        static PropertyInfo Member(Type objectType, string name)
        {
            PropertyInfo[] members = objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            return members.FirstOrDefault(p => p.Name == name) ?? members.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The URL of an image sent as an object of sizes, or null when it holds none.
        /// </summary>
        static JToken ImageUrl(JObject sizes)
        {
            JProperty[] urls = sizes.Properties().Where(p => p.Value.Type == JTokenType.String && (string)p.Value != "").ToArray();
            JProperty url = urls.FirstOrDefault(p => p.Name.StartsWith(FirstImageSize)) ?? urls.FirstOrDefault();
            return url == null ? JValue.CreateNull() : new JValue((string)url.Value);
        }
    }
}
