/*
 * Serializes any object to indented JSON, leaving out null properties, and builds new options on
 * every call.
 */
namespace SL_Anim_Toggle_Tool
{
    using System.Text.Json;

    public static class JsonSerializerWrapper
    {
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, new JsonSerializerOptions
            {
                WriteIndented = true,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
            });
        }
    }
}
