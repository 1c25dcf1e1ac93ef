// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each
// holds its plain value (nothing is encrypted), converts to and from it implicitly, and is written
// to JSON as that plain value.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Writes an obscured value as its plain value and reads it back from one.</summary>
    public sealed class ObscuredTypeJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            Type t = Nullable.GetUnderlyingType(objectType) ?? objectType;
            return t == typeof(ObscuredInt) || t == typeof(ObscuredLong) || t == typeof(ObscuredFloat)
                || t == typeof(ObscuredDouble) || t == typeof(ObscuredBool) || t == typeof(ObscuredString);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            switch (value)
            {
                case null: writer.WriteNull(); break;
                case ObscuredInt i: writer.WriteValue((int)i); break;
                case ObscuredLong l: writer.WriteValue((long)l); break;
                case ObscuredFloat f: writer.WriteValue((float)f); break;
                case ObscuredDouble d: writer.WriteValue((double)d); break;
                case ObscuredBool b: writer.WriteValue((bool)b); break;
                case ObscuredString s: writer.WriteValue((string)s); break;
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Type t = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
                return t == typeof(ObscuredString) || t != objectType ? null : Activator.CreateInstance(t);
            object v = reader.Value;
            CultureInfo c = CultureInfo.InvariantCulture;
            if (t == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(v, c);
            if (t == typeof(ObscuredLong)) return (ObscuredLong)Convert.ToInt64(v, c);
            if (t == typeof(ObscuredFloat)) return (ObscuredFloat)Convert.ToSingle(v, c);
            if (t == typeof(ObscuredDouble)) return (ObscuredDouble)Convert.ToDouble(v, c);
            if (t == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(v, c);
            return (ObscuredString)Convert.ToString(v, c);
        }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
    {
        /// <summary>
        /// The plain int sits here as it is, so unlike the toolkit's real type, whose encrypted
        /// value is checked against a hidden copy, a change made in memory is not noticed and no
        /// cheating detector is triggered.
        /// </summary>
        int value;

        public ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
        public static bool operator ==(ObscuredInt a, ObscuredInt b) { return a.value == b.value; }
        public static bool operator !=(ObscuredInt a, ObscuredInt b) { return a.value != b.value; }
        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.value + 1); }
        public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.value - 1); }

        public bool Equals(ObscuredInt other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
        public string ToString(IFormatProvider provider) { return value.ToString(provider); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>
    {
        long value;

        public ObscuredLong(long value) { this.value = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong obscured) { return obscured.value; }
        public static bool operator ==(ObscuredLong a, ObscuredLong b) { return a.value == b.value; }
        public static bool operator !=(ObscuredLong a, ObscuredLong b) { return a.value != b.value; }
        public static ObscuredLong operator ++(ObscuredLong a) { return new ObscuredLong(a.value + 1); }
        public static ObscuredLong operator --(ObscuredLong a) { return new ObscuredLong(a.value - 1); }

        public bool Equals(ObscuredLong other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public int CompareTo(ObscuredLong other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
        public string ToString(IFormatProvider provider) { return value.ToString(provider); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>
    {
        float value;

        public ObscuredFloat(float value) { this.value = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat obscured) { return obscured.value; }
        public static bool operator ==(ObscuredFloat a, ObscuredFloat b) { return a.value == b.value; }
        public static bool operator !=(ObscuredFloat a, ObscuredFloat b) { return a.value != b.value; }
        public static ObscuredFloat operator ++(ObscuredFloat a) { return new ObscuredFloat(a.value + 1); }
        public static ObscuredFloat operator --(ObscuredFloat a) { return new ObscuredFloat(a.value - 1); }

        public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public int CompareTo(ObscuredFloat other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
        public string ToString(IFormatProvider provider) { return value.ToString(provider); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>
    {
        double value;

        public ObscuredDouble(double value) { this.value = value; }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble obscured) { return obscured.value; }
        public static bool operator ==(ObscuredDouble a, ObscuredDouble b) { return a.value == b.value; }
        public static bool operator !=(ObscuredDouble a, ObscuredDouble b) { return a.value != b.value; }
        public static ObscuredDouble operator ++(ObscuredDouble a) { return new ObscuredDouble(a.value + 1); }
        public static ObscuredDouble operator --(ObscuredDouble a) { return new ObscuredDouble(a.value - 1); }

        public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredDouble o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public int CompareTo(ObscuredDouble other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
        public string ToString(IFormatProvider provider) { return value.ToString(provider); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        bool value;

        public ObscuredBool(bool value) { this.value = value; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool obscured) { return obscured.value; }
        public static bool operator ==(ObscuredBool a, ObscuredBool b) { return a.value == b.value; }
        public static bool operator !=(ObscuredBool a, ObscuredBool b) { return a.value != b.value; }

        public bool Equals(ObscuredBool other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    [JsonConverter(typeof(ObscuredTypeJsonConverter))]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        readonly string value;

        public ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString obscured) { return ReferenceEquals(obscured, null) ? null : obscured.value; }
        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

        public bool Equals(ObscuredString other) { return !ReferenceEquals(other, null) && value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && value == s; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }
}
