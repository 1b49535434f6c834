/*
 * Logs calls to public methods on Sdk instances into each instance's own SmartInspect session, as
 * a PostSharp method-boundary aspect. On entry, each argument is written as indented JSON, with
 * converters that turn IP addresses and delegates into simple forms. On success, any non-null
 * return value is logged. Failures while logging are caught and written to the same session, so
 * they never escape into the wrapped method. The nested Serializer lets PostSharp rebuild the
 * aspect, which holds no state.
 */
using System;
using System.Linq;
using System.Net;
using Gurock.SmartInspect;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PostSharp.Aspects;
using PostSharp.Serialization;

// ReSharper disable once CheckNamespace
namespace TallaRen.GalvoLor
{
    /// <summary>
    /// PostSharp stores and rebuilds the aspect through the nested Serializer; because the aspect
    /// has no fields, nothing needs to be written.
    /// </summary>
    [Serializer(typeof(Serializer))]
    sealed class LogAttribute : OnMethodBoundaryAspect
    {
        public LogAttribute()
        {
        }

        /// <summary>
        /// Only Serializer.CreateInstance calls this constructor, and it passes a null context,
        /// which is ignored.
        /// </summary>
        LogAttribute(PortableFormatterConstructorContext context)
        {
        }

        public override void OnEntry(MethodExecutionArgs args)
        {
            var logSession = GetLogSession(args);
            if (logSession == null)
                return;
            // The settings are built anew on each call, so adding a converter here affects only
            // this aspect's output.
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new IpAddressConverter());
            settings.Converters.Add(new DelegatesConverter());
            settings.Formatting = Formatting.Indented;
            try
            {
                var parInfo = args.Method.GetParameters();
                // A method without parameters logs one message with empty text. Otherwise each
                // parameter gets its own entry, titled for example "Open (param #0) : String
                // host", with that argument's JSON as the body.
                if (!parInfo.Any())
                    logSession.LogMessage(args.Method.Name, "");
                else
                    parInfo.ForEach((item, n) => logSession.LogText($"{args.Method.Name} (param #{n}) : {item.ParameterType.Name} {item.Name}", JsonConvert.SerializeObject(args.Arguments.GetArgument(n), settings)));
            }
            catch (Exception ex)
            {
                // A failing serialization stops the remaining parameter entries, but the wrapped
                // method still runs.
                logSession.LogException(ex);
            }
        }
        /// <summary>
        /// Null turns logging off. This happens for non-public methods and when the instance is not
        /// an Sdk, which includes static methods with no instance.
        /// </summary>
        static Session GetLogSession(MethodExecutionArgs args) => !args.Method.IsPublic ? null : (args.Instance as Sdk)?.LogSession;
        public override void OnSuccess(MethodExecutionArgs args)
        {
            // Void methods and null results are skipped before the session is looked up.
            if (args.ReturnValue == null)
                return;
            var logSession = GetLogSession(args);
            if (logSession == null)
                return;
            try
            {
                // ReaderIndicatorConfig results are logged as plain JSON text with default
                // settings; all other results go through LogObject.
                if (args.ReturnValue is Data.ReaderIndicatorConfig)
                    logSession.LogText($"{args.Method.Name} (return value)", JsonConvert.SerializeObject(args.ReturnValue));
                else
                    logSession.LogObject($"{args.Method.Name} (return value)", args.ReturnValue);
            }
            catch (Exception ex)
            {
                logSession.LogException(ex);
            }
        }

        public class Serializer : ReferenceTypeSerializer
        {
            public override void SerializeObject(object obj, IArgumentsWriter constructorArguments, IArgumentsWriter initializationArguments)
            {
                var typedObj = (LogAttribute)obj;
            }

            public override void DeserializeFields(object obj, IArgumentsReader initializationArguments)
            {
                var typedObj = (LogAttribute)obj;
            }

            public override object CreateInstance(Type type, IArgumentsReader constructorArguments)
            {
                return new LogAttribute((PortableFormatterConstructorContext)null);
            }
        }

        sealed class IpAddressConverter : JsonConverter
        {
            /// <summary>
            /// Only the exact IPAddress type matches, not subclasses.
            /// </summary>
            public override bool CanConvert(Type objectType) => objectType == typeof(IPAddress);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var ip = (IPAddress)value;
                writer.WriteValue(ip.ToString());
            }
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var str = JToken.Load(reader).Value<string>();
                return IPAddress.Parse(str);
            }
        }
        sealed class DelegatesConverter : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var d = (Delegate)value;
                // Writes only the method name and the target's ToString, or "The static method"
                // when there is no target, instead of the delegate's internals.
                serializer.Serialize(writer, new JsonDelegate(d.Method.Name, d.Target?.ToString() ?? "The static method"));
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return serializer.Deserialize(reader, typeof(JsonDelegate));
            }

            /// <summary>
            /// IsSubclassOf matches concrete delegate types but not Delegate itself.
            /// </summary>
            public override bool CanConvert(Type objectType) => objectType.IsSubclassOf(typeof(Delegate));
        }
        /// <summary>
        /// The JSON shape that DelegatesConverter writes for a delegate.
        /// </summary>
        sealed class JsonDelegate
        {
            public JsonDelegate(string name, string className)
            {
                ClassName = className;
                Name = name;
            }

            public string Name { get; }
            public string ClassName { get; }
        }
    }
}
