// Stand-in for the game engine's Resources folder. A resource P is the text file Resources/P.txt next
// to the build, one object a line (format in the README); a missing one loads as null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        private static Dictionary<string, Type> componentTypes;

        /// <summary>
        /// Only a GameObject can come back from this stub, while Unity's Load returns any asset
        /// type, such as a texture, clip or material.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!loaded.TryGetValue(path, out GameObject asset) && File.Exists(file))
            {
                asset = loaded[path] = Read(File.ReadAllLines(file));
            }
            // Each call prints the path and whether it was found, which Unity's Load does not do.
            Console.WriteLine("resource: " + path + (asset == null ? " (missing)" : " (found)"));
            return asset;
        }

        /// <summary>
        /// This drops the whole cache at once, referenced or not, and returns nothing. Unity's call
        /// unloads only unreferenced assets and returns an AsyncOperation. A later Load here
        /// re-reads the file and yields a new object.
        /// </summary>
        public static void UnloadUnusedAssets() => loaded.Clear();

        private static GameObject Read(string[] lines)
        {
            var path = new List<GameObject>();
            var byName = new Dictionary<string, GameObject>();
            var values = new List<(GameObject target, string member, string value)>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string text = line.Trim();
                Match head = Regex.Match(text, @"^(-?)\s*([^:\s]+):((?:\s+[A-Za-z]\w*(?=\s|$))*)(.*)$");
                var gameObject = new GameObject(head.Groups[2].Value, true) { active = head.Groups[1].Value.Length == 0 };
                gameObject.transform = gameObject.Add(new Transform());
                foreach (string type in head.Groups[3].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    gameObject.Add((Component)Activator.CreateInstance(ComponentType(type)));
                }
                foreach (Match pair in Regex.Matches(head.Groups[4].Value, @"(\w+)=(.*?)(?=\s+\w+=|$)"))
                {
                    values.Add((gameObject, pair.Groups[1].Value, pair.Groups[2].Value));
                }
                path.RemoveRange(depth, path.Count - depth);
                if (depth > 0)
                {
                    gameObject.transform.parent = path[depth - 1].transform;
                    FillParentField(path[depth - 1], gameObject);
                }
                path.Add(gameObject);
                byName[gameObject.name] = gameObject;
            }
            foreach ((GameObject target, string member, string value) in values)
            {
                SetMember(target, member, value, byName);
            }
            return path[0];
        }

        /// <summary>A child named like a public field of a component of its parent (Name[i] for an array element) fills it.</summary>
        private static void FillParentField(GameObject parent, GameObject child)
        {
            Match name = Regex.Match(child.name, @"^(\w+)(?:\[(\d+)\])?$");
            foreach (Component component in parent.components)
            {
                FieldInfo field = component.GetType().GetField(name.Groups[1].Value);
                if (field == null)
                {
                    continue;
                }
                if (!name.Groups[2].Success)
                {
                    field.SetValue(component, Reference(child, field.FieldType));
                    return;
                }
                int index = int.Parse(name.Groups[2].Value);
                var array = (Array)field.GetValue(component);
                var grown = Array.CreateInstance(field.FieldType.GetElementType(), Math.Max(index + 1, array?.Length ?? 0));
                array?.CopyTo(grown, 0);
                grown.SetValue(Reference(child, grown.GetType().GetElementType()), index);
                field.SetValue(component, grown);
                return;
            }
        }

        private static void SetMember(GameObject target, string member, string value, Dictionary<string, GameObject> byName)
        {
            foreach (Component component in target.components)
            {
                FieldInfo field = component.GetType().GetField(member);
                PropertyInfo property = field == null ? component.GetType().GetProperty(member) : null;
                Type type = field?.FieldType ?? property?.PropertyType;
                if (type != null)
                {
                    object parsed = Parse(type, value, byName);
                    if (field != null)
                    {
                        field.SetValue(component, parsed);
                    }
                    else
                    {
                        property.SetValue(component, parsed);
                    }
                    return;
                }
            }
            throw new InvalidDataException("No member " + member + " on " + target.name);
        }

        private static object Parse(Type type, string value, Dictionary<string, GameObject> byName)
        {
            string[] items = value.Split(',');
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Parse(type.GetElementType(), items[i], byName), i);
                }
                return array;
            }
            if (value.StartsWith("@"))
            {
                return Reference(byName[value.Substring(1)], type);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(value);
            }
            if (type == typeof(string))
            {
                return value;
            }
            float[] n = items.Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector3))
            {
                return new Vector3(n[0], n[1], n[2]);
            }
            if (type == typeof(Color))
            {
                return new Color(n[0], n[1], n[2], n[3]);
            }
            return Convert.ChangeType(n[0], type, CultureInfo.InvariantCulture);
        }

        private static object Reference(GameObject gameObject, Type type) =>
            type == typeof(GameObject) ? gameObject : gameObject.GetComponent(type);

        private static Type ComponentType(string name)
        {
            componentTypes ??= AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            return componentTypes.TryGetValue(name, out Type type) ? type : throw new InvalidDataException("Unknown component " + name);
        }
    }
}
