// Stand-in for the Unity engine's ScriptableObject: a data asset, shared by reference wherever it is
// used, which copies of objects keep pointing at. As Unity's serializer does, a new one has an
// instance in each of its serialized fields of a serializable class.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T instance = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                Type type = field.FieldType;
                if (serialized && field.GetValue(instance) == null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(instance, Activator.CreateInstance(type));
                }
            }
            return instance;
        }
    }
}
