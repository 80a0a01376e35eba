// Stand-in for Unity's Resources: loads the game's text assets, placeholder textures and views from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> named = new Dictionary<string, Object>();

        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                string file = Path.Combine(Folder, path);
                // Only .view, .txt and .png files are found, each only for the types checked here;
                // Unity's Resources.Load finds any imported asset type, so any other asset gives
                // null in this stub.
                if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".view"))
                {
                    asset = ViewLoader.Load(path, File.ReadAllLines(file + ".view"));
                }
                else if ((type == typeof(TextAsset) || type == typeof(Object)) && File.Exists(file + ".txt"))
                {
                    asset = new TextAsset(File.ReadAllText(file + ".txt"));
                }
                else if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
                {
                    asset = Texture2D.FromPng(Path.GetFileName(path), File.ReadAllBytes(file + ".png"));
                }
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                }
                loaded[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// The one shared asset of that name (material, mesh, mixer…), made on first use.
        /// </summary>
        public static T Asset<T>(string name) where T : Object, new()
        {
            string key = typeof(T).Name + ":" + name;
            if (!named.TryGetValue(key, out Object asset))
            {
                asset = new T();
                asset.name = name;
                named[key] = asset;
            }
            return (T)asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = Object.all.Where(o => type.IsInstanceOfType(o) && !o.destroyed).ToList();
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array[i] = found[i];
            }
            return array;
        }
    }
}
