namespace GPSData
{
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Writes and reads every serializable public instance field of an object, for the
    /// GetObjectData / (SerializationInfo, StreamingContext) pairs of this library.
    /// </summary>
    internal static class SerialFields
    {
        static FieldInfo[] Fields(object o)
        {
            return System.Array.FindAll(o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), f => f.FieldType.IsSerializable);
        }

        public static void Save(object o, SerializationInfo info)
        {
            foreach (FieldInfo f in Fields(o)) info.AddValue(f.Name, f.GetValue(o), f.FieldType);
        }

        public static void Load(object o, SerializationInfo info)
        {
            foreach (FieldInfo f in Fields(o)) f.SetValue(o, info.GetValue(f.Name, f.FieldType));
        }
    }
}
