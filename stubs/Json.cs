// Stands in for GameDevWare.Serialization's Json: hands on to System.Text.Json (a dictionary keeps
// its order; numbers are written invariant and round-trip).
using System.Text.Json;

namespace GameDevWare.Serialization
{
    public static class Json
    {
        public static string SerializeToString<T>(T value) { return JsonSerializer.Serialize(value); }

        public static T Deserialize<T>(string json) { return JsonSerializer.Deserialize<T>(json); }
    }
}
