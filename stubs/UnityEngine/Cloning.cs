// Stand-in for the Unity engine's Instantiate: copies a GameObject with its children and components,
// their serialized fields (public or [SerializeField]) as Unity's serializer would, and points the
// copy's references to objects inside the original at their copies. Components that receive
// serialization callbacks are told before they are read and after their copies are filled. Awake and
// OnEnable run once the copy is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloning
    {
        internal static Object Clone(Object a_original, Transform a_parent, bool a_place, Vector3 a_position, Quaternion a_rotation)
        {
            Component originalComponent = a_original as Component;
            GameObject source = originalComponent != null ? originalComponent.gameObject : (GameObject)a_original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);

            GameObject copy = CopyHierarchy(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component)
                {
                    ISerializationCallbackReceiver receiver = pair.Key as ISerializationCallbackReceiver;
                    if (receiver != null)
                    {
                        receiver.OnBeforeSerialize();
                    }
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            foreach (Object part in copies.Values)
            {
                ISerializationCallbackReceiver receiver = part as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnAfterDeserialize();
                }
            }

            Transform transform = copy.transform;
            transform.parent = a_parent;
            transform.position = a_place ? a_position : source.transform.position;
            transform.rotation = a_place ? a_rotation : source.transform.rotation;
            transform.localScale = source.transform.localScale;
            copy.SetActive(source.activeSelf);
            return copies[a_original];
        }

        /// <summary>
        /// Builds the copy inactive, so that nothing in it wakes before its fields are set.
        /// </summary>
        private static GameObject CopyHierarchy(GameObject a_source, Dictionary<Object, Object> a_copies)
        {
            GameObject copy = new GameObject(a_source.name);
            copy.SetActive(false);
            copy.layer = a_source.layer;
            a_copies[a_source] = copy;
            a_copies[a_source.transform] = copy.transform;
            foreach (Component component in a_source.m_components)
            {
                if (!(component is Transform))
                {
                    a_copies[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in a_source.transform.m_children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, a_copies);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        private static void CopyFields(object a_source, object a_copy, Dictionary<Object, Object> a_copies)
        {
            Behaviour behaviour = a_source as Behaviour;
            if (behaviour != null)
            {
                ((Behaviour)a_copy).enabled = behaviour.enabled;
            }
            for (Type type = a_source.GetType(); type != null && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly;
                    if (serialized && IsSerializable(field.FieldType))
                    {
                        field.SetValue(a_copy, CopyValue(field.GetValue(a_source), a_copies));
                    }
                }
            }
        }

        private static bool IsSerializable(Type a_type)
        {
            if (a_type.IsArray)
            {
                return IsSerializable(a_type.GetElementType());
            }
            if (a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(a_type.GetGenericArguments()[0]);
            }
            return a_type.IsValueType || a_type == typeof(string) || typeof(Object).IsAssignableFrom(a_type) || a_type.IsDefined(typeof(SerializableAttribute), false) || a_type == typeof(AnimationCurve);
        }

        private static object CopyValue(object a_value, Dictionary<Object, Object> a_copies)
        {
            if (a_value == null || a_value is string || a_value.GetType().IsValueType)
            {
                return a_value;
            }
            Object unityObject = a_value as Object;
            if (unityObject != null)
            {
                Object copy;
                return a_copies.TryGetValue(unityObject, out copy) ? copy : unityObject;
            }
            Array array = a_value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), a_copies), i);
                }
                return arrayCopy;
            }
            IList list = a_value as IList;
            if (list != null)
            {
                IList listCopy = (IList)Activator.CreateInstance(a_value.GetType());
                foreach (object item in list)
                {
                    listCopy.Add(CopyValue(item, a_copies));
                }
                return listCopy;
            }
            if (a_value is AnimationCurve)
            {
                return a_value;
            }
            object instance = Activator.CreateInstance(a_value.GetType(), true);
            CopyFields(a_value, instance, a_copies);
            return instance;
        }
    }
}
