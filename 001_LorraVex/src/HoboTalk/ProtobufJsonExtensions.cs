/*
 * Produces indented JSON for a protobuf message that also carries the values of its set
 * extensions, which the default formatter leaves out. ToJsonWithAllExtensions formats the message,
 * parses the text into a JsonNode tree, then walks message and tree in step.
 * InjectExtensionsRecursive follows message-typed fields into the matching JSON nodes.
 * InjectExtensionsForMessage finds extension definitions by reflection, writes each set,
 * message-valued extension as a new property and recurses into it. A reference-based set shared by
 * the whole walk keeps any message instance from being processed twice.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LorraVex.HoboTalk
{
    public static class ProtobufJsonExtensions
    {

        /// <summary>
        /// Null until GetAllExtensions first runs; after that it holds the built list and the
        /// property returns it without rebuilding.
        /// </summary>
        private static List<Extension> _protoExtension = default;
        public static List<Extension> AllProtoExtensions => _protoExtension ?? GetAllExtensions();

        private static List<Extension> GetAllExtensions()
        {
            var allExtensions = new List<Extension>();

            // 各FileDescriptorを列挙
            var fileDescriptors = new[]
            {
            ConfigReflection.Descriptor,
            Cellmodem33Reflection.Descriptor,
            Wifi34Reflection.Descriptor,
            AlarmReflection.Descriptor,
            Analog31Reflection.Descriptor,
            CommandReflection.Descriptor,
            DataReflection.Descriptor,
            HOBOReflection.Descriptor,
            Modbus37Reflection.Descriptor,
            Obus30Reflection.Descriptor,
            Relay32Reflection.Descriptor,
        };

            foreach (var file in fileDescriptors)
            {
                // Only top-level message types of each file are examined, and only extensions
                // declared inside them are collected.
                foreach (var message in file.MessageTypes)
                {
                    if (message.Extensions == null)
                        continue;
                    foreach (var field in message.Extensions.UnorderedExtensions)
                    {
                        allExtensions.Add(field.Extension);
                    }
                }
            }

            _protoExtension = allExtensions;

            return allExtensions;
        }

        public static string ToJsonWithAllExtensions(this IMessage message)
        {
            // 基本表現（Extensionは省略される）
            var jsonNode = JsonNode.Parse(JsonFormatter.Default.Format(message));

            // Extensionを明示的に補完（再帰的）
            InjectExtensionsRecursive(message, jsonNode, new HashSet<IMessage>(ReferenceEqualityComparer.Instance));

            return jsonNode.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
        }

        private static void InjectExtensionsRecursive(IMessage? msg, JsonNode? node, HashSet<IMessage> visited)
        {
            // Adding before anything else means a message already in the set ends this branch, so
            // a shared or cyclic instance is injected once.
            if ((visited.Add(msg)) == false) return;

            if (msg == null || node == null) return;

            // 現在のメッセージのExtension補完
            InjectExtensionsForMessage(msg, node, visited);

            // フィールドを走査して、メッセージ型のフィールドに対して再帰呼び出し
            foreach (var field in msg.Descriptor.Fields.InDeclarationOrder())
            {
                if (field.FieldType != FieldType.Message)
                    continue;

                if (field.IsRepeated)
                {
                    var list = field.Accessor.GetValue(msg) as IList;
                    if (list == null || node[field.JsonName] is not JsonArray jsonArray)
                        continue;

                    // JSON array element i is taken to belong to list item i; items beyond the
                    // array's length are skipped.
                    for (int i = 0; i < list.Count; ++i)
                    {
                        if (list[i] is IMessage nestedMsg && i < jsonArray.Count)
                        {
                            InjectExtensionsRecursive(nestedMsg, jsonArray[i], visited);
                        }
                    }
                }
                else
                {
                    // Unset singular message fields are skipped, and a field whose JSON name is
                    // missing from the node is not followed.
                    if (!field.Accessor.HasValue(msg))
                        continue;

                    if (field.Accessor.GetValue(msg) is IMessage nestedMsg && node[field.JsonName] is JsonNode childNode)
                    {
                        InjectExtensionsRecursive(nestedMsg, childNode, visited);
                    }
                }
            }
        }

        private static void InjectExtensionsForMessage(IMessage msg, JsonNode node, HashSet<IMessage> visited)
        {
            var msgType = msg.GetType();

            // 型に一致する Extension<,> を抽出
            var extensionFields = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch
                    {
                        return Array.Empty<Type>();
                    }
                })
                .SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                .Where(f => f.FieldType.IsGenericType &&
                            f.FieldType.GetGenericTypeDefinition() == typeof(Extension<,>) &&
                            f.FieldType.GetGenericArguments()[0] == msgType)
                .ToList();

            if (extensionFields.Count == 0)
                return;

            foreach (var field in extensionFields)
            {
                var rawExtension = field.GetValue(null); // staticフィールド
                if (rawExtension == null)
                    continue;

                var extensionType = field.FieldType.GetGenericArguments()[1];

                // IExtendableMessage<TExtendee>.HasExtension<TExtension> / GetExtension<TExtension>
                var iFace = typeof(IExtendableMessage<>).MakeGenericType(msgType);

                // HasExtension and GetExtension are generic on a value type known only at run
                // time, so closed versions are built and invoked through reflection.
                var hasMethod = iFace.GetMethods().First(m => m.Name == "HasExtension" && m.IsGenericMethod);
                var getMethod = iFace.GetMethods().First(m => m.Name == "GetExtension" && m.IsGenericMethod);

                var genericHas = hasMethod.MakeGenericMethod(extensionType);
                var genericGet = getMethod.MakeGenericMethod(extensionType);

                bool has = (bool)genericHas.Invoke(msg, new object[] { rawExtension! })!;
                if (has)
                {
                    var value = genericGet.Invoke(msg, [rawExtension]);

                    // Extension values that are not messages are not written to the JSON.
                    if (value is IMessage extValue)
                    {
                        var extJson = JsonNode.Parse(JsonFormatter.Default.Format(extValue));

                        // The property is named after the static field, not the proto JSON name; a
                        // field named FooExt becomes fooExt.
                        var camelName = ToCamelCase(field.Name);
                        node[camelName] = extJson;

                        InjectExtensionsRecursive(extValue, extJson, visited);
                    }
                }
            }
        }

        private static string ToCamelCase(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            // Only the first character is lowered: "Config" gives "config"; null or empty input is
            // returned unchanged.
            return char.ToLowerInvariant(name[0]) + name[1..];
        }
    }

}
