/*
 * Maps JSON values onto MAUI Color objects when reading. A null token becomes black, an object is
 * read as a CustomColor and built from its R, G, B and A channels, and any other token is read as
 * a hex string. Writing passes the value straight back to the serializer.
 */
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using NordeTor.UI.ViewModels.Dashboard;
using System;

namespace NordeTor.UI.Services.DatabaseService
{
    public class ColorConverter : JsonConverter
    {
        /// <summary>
        /// Only the Color type is handled; every other type uses Json.NET's normal handling.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(Color);

        public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return Color.FromArgb("#000000");

            if (reader.TokenType == JsonToken.StartObject)
            {
                // Reads the whole object into CustomColor, advancing the reader past the closing
                // brace.
                CustomColor? cc = serializer.Deserialize<CustomColor>(reader);

                if(cc != null)
                {
                    // Each channel is cast to float before being passed to the float overload of
                    // Color.FromRgba.
                    return Color.FromRgba((float)cc.R, (float)cc.G, (float)cc.B, (float)cc.A);
                }

                return Color.FromArgb("#000000");
            }
            
            // Any token that is neither null nor an object is read as a string and parsed as a hex
            // colour such as "#000000".
            var hex = serializer.Deserialize<string>(reader);

            return Color.FromArgb(hex);
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
