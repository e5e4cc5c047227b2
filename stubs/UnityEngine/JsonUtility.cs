// Stand-in for the Unity engine: JsonUtility, on System.Text.Json. Public fields are written; a reference
// to an engine object is written as its instance id and read back as the live object with that id.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false) =>
            Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
                case string or bool or int or float or double: return JsonSerializer.SerializeToNode(value);
                case Enum: return JsonValue.Create(Convert.ToInt32(value));
                case IList list:
                    var array = new JsonArray();
                    foreach (var item in list) array.Add(Write(item));
                    return array;
            }
            var node = new JsonObject();
            // Only public fields are read and written here. Unity also handles private fields
            // marked SerializeField, and it serializes a custom class in a field only when that
            // class is marked Serializable.
            foreach (var field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!field.IsDefined(typeof(NonSerializedAttribute))) node[field.Name] = Write(field.GetValue(value));
            return node;
        }

        static object Read(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (typeof(Object).IsAssignableFrom(type))
                return Object.byId.TryGetValue((int)node["instanceID"], out var live) ? live : null;
            if (type.IsEnum) return Enum.ToObject(type, (int)node);
            if (type == typeof(string) || type.IsPrimitive) return node.Deserialize(type);
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in node.AsArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object result = Activator.CreateInstance(type, true);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!field.IsDefined(typeof(NonSerializedAttribute)) && node[field.Name] != null) field.SetValue(result, Read(node[field.Name], field.FieldType));
            return result;
        }
    }
}
