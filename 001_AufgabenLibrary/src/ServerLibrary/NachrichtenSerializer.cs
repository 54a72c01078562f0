/*
 * Converts protocol objects to Json.NET text with a type name on every object, and back. For
 * [Serializable] types the fields are written and read, and the objects are created without
 * running a constructor. Exceptions whose type cannot be resolved on the reading side become a
 * local substitute. DataTable travels as its ISerializable data so it can be rebuilt with its
 * schema. DeserializeObject relies on the $type entries to pick each type.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace AufgabenLibrary.ServerLibrary
{
    /// <summary>
    /// Wandelt die Protokolle in Text mit Typnamen um und zurück. Es werden die Felder übertragen,
    /// beim Einlesen laufen weder Konstruktoren noch Setter.
    /// </summary>
    public static class NachrichtenSerializer
    {
        /// <summary>
        /// TypeNameHandling.All writes $type for every object and collection; the Simple format
        /// keeps only the assembly name, such as "System.Data", without version.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
            ContractResolver = new FeldResolver(),
            SerializationBinder = new AusnahmeBinder(),
            Converters = { new DataTableConverter() },
        };

        public static string SerializeObject(object value) => JsonConvert.SerializeObject(value, settings);

        public static object DeserializeObject(string json) => JsonConvert.DeserializeObject(json, settings);

        /// <summary>
        /// Ausnahmen aus Bibliotheken, die nur eine Seite kennt (z. B. FbException des Servers), kommen als FremdeAusnahme
        /// mit ihrem Text und ihrer inneren Ausnahme an.
        /// </summary>
        class AusnahmeBinder : DefaultSerializationBinder
        {
            /// <summary>
            /// An unresolvable type still throws unless its name ends in "Exception"; then
            /// FremdeAusnahme is used, so a foreign exception inside a reply does not make the
            /// whole message unreadable.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                try
                {
                    return base.BindToType(assemblyName, typeName);
                }
                catch (JsonSerializationException) when (typeName.EndsWith("Exception"))
                {
                    return typeof(FremdeAusnahme);
                }
            }
        }

        class FremdeAusnahme : Exception
        {
            /// <summary>
            /// Json.NET calls this marked constructor and fills its parameters from payload
            /// properties with matching names.
            /// </summary>
            [JsonConstructor]
            public FremdeAusnahme(string message, Exception innerException) : base(message, innerException) { }
        }

        class FeldResolver : DefaultContractResolver
        {
            public FeldResolver()
            {
                // With this off, Json.NET writes all fields, public or not, of a [Serializable]
                // type instead of its public properties, so values behind private setters make the
                // trip.
                IgnoreSerializableAttribute = false;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                // Type.IsSerializable is true for [Serializable] types. These are created with
                // GetUninitializedObject, so no constructor runs, and a type like Druckvorlage
                // needs no parameterless one.
                if (objectType.IsSerializable)
                {
                    contract.DefaultCreator = () => FormatterServices.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }

        /// <summary>
        /// Überträgt eine DataTable wie ISerializable (Schema und Daten), damit die Spaltentypen erhalten bleiben.
        /// </summary>
        class DataTableConverter : JsonConverter
        {
            /// <summary>
            /// Only exactly DataTable matches; subclasses go through the normal contract.
            /// </summary>
            public override bool CanConvert(Type objectType) => objectType == typeof(DataTable);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // GetObjectData supplies the entries. Each is written as a JSON property after a
                // hand-written $type that uses the same simple assembly name the settings produce.
                var info = new SerializationInfo(typeof(DataTable), new FormatterConverter());
                ((ISerializable)value).GetObjectData(info, new StreamingContext());
                writer.WriteStartObject();
                writer.WritePropertyName("$type");
                writer.WriteValue(typeof(DataTable).FullName + ", System.Data");
                foreach (var eintrag in info)
                {
                    writer.WritePropertyName(eintrag.Name);
                    // Going through the passed serializer keeps $type on nested values, so
                    // ReadJson can restore their types.
                    serializer.Serialize(writer, eintrag.Value);
                }
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // A JSON null yields null rather than an empty table.
                if (reader.TokenType == JsonToken.Null)
                    return null;
                var info = new SerializationInfo(typeof(DataTable), new FormatterConverter());
                // The hand-written $type is skipped; every other property goes back into the info
                // under its name, typed through its own $type.
                foreach (var eintrag in JObject.Load(reader).Properties().Where(p => p.Name != "$type"))
                    info.AddValue(eintrag.Name, eintrag.Value.ToObject<object>(serializer));
                // DataTable's non-public (SerializationInfo, StreamingContext) constructor
                // rebuilds the table from these entries, as binary deserialization would.
                return Activator.CreateInstance(typeof(DataTable), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, new StreamingContext() }, null);
            }
        }
    }
}
