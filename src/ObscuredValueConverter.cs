/*
 * Lets Json.NET write the anti-cheat value types as plain JSON numbers, flags and strings, and
 * rebuild them on reading. CanConvert admits six types. WriteJson casts each value to its plain
 * type. ReadJson converts the token's raw value to the requested type and wraps it again.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>Writes the anti-cheat number and flag types of the balance as their plain values, and reads them back.</summary>
public class ObscuredValueConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredLong) || objectType == typeof(ObscuredFloat)
            || objectType == typeof(ObscuredDouble) || objectType == typeof(ObscuredBool) || objectType == typeof(ObscuredString);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        switch (value)
        {
            case ObscuredInt i: writer.WriteValue((int)i); break;
            case ObscuredLong l: writer.WriteValue((long)l); break;
            case ObscuredFloat f: writer.WriteValue((float)f); break;
            case ObscuredDouble d: writer.WriteValue((double)d); break;
            case ObscuredBool b: writer.WriteValue((bool)b); break;
            case ObscuredString s: writer.WriteValue((string)s); break;
            // Any other value, null included, is written as JSON null.
            default: writer.WriteNull(); break;
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // Json.NET reads JSON integers as long, so Convert turns a read 3 into the int 3 for an
        // ObscuredInt.
        object value = reader.Value;
        if (objectType == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(value);
        if (objectType == typeof(ObscuredLong)) return (ObscuredLong)Convert.ToInt64(value);
        if (objectType == typeof(ObscuredFloat)) return (ObscuredFloat)Convert.ToSingle(value);
        if (objectType == typeof(ObscuredDouble)) return (ObscuredDouble)Convert.ToDouble(value);
        if (objectType == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(value);
        // Only ObscuredString reaches here, since CanConvert admits just these six types; a JSON
        // null stays null.
        return (ObscuredString)(value == null ? null : value.ToString());
    }
}
