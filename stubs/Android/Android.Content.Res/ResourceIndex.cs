// Part of the Mono.Android stand-in: maps a resource id to its name and file, as the APK's resource table does.
// The app's Resource class is found through its [assembly: ResourceDesigner(..., IsApplication = true)];
// its files are in the "Resources" folder beside the app's assembly (the app project copies them there).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Android.Content.Res
{
    internal static class ResourceIndex
    {
        private static Type _designer;
        private static string _root;

        private static Type Designer
        {
            get
            {
                if (_designer != null) return _designer;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var attribute = assembly.GetCustomAttribute<ResourceDesignerAttribute>();
                    if (attribute == null || !attribute.IsApplication) continue;
                    _designer = assembly.GetType(attribute.FullName);
                    _root = Path.Combine(Path.GetDirectoryName(assembly.Location) ?? AppContext.BaseDirectory, "Resources");
                    break;
                }
                return _designer;
            }
        }

        /// <summary>The field name of the id in the nested class (e.g. "Raw", "Layout", "Id"), or null.</summary>
        public static string GetName(string kind, int id)
        {
            var nested = Designer?.GetNestedType(kind, BindingFlags.Public);
            return nested?.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
        }

        public static int GetId(string kind, string name)
        {
            var field = Designer?.GetNestedType(kind, BindingFlags.Public)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        /// <summary>A file under Resources/values, or null.</summary>
        public static string ValuesFile(string fileName)
        {
            if (Designer == null || _root == null) return null;
            string file = Path.Combine(_root, "values", fileName);
            return File.Exists(file) ? file : null;
        }

        /// <summary>The file of a resource in the folder (e.g. "raw", "layout"), whatever its extension, or null.</summary>
        public static string GetFile(string folder, string kind, int id)
        {
            string name = GetName(kind, id);
            if (name == null || _root == null) return null;
            string dir = Path.Combine(_root, folder);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
