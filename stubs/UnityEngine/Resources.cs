// Stand-in for UnityEngine.Resources: assets the host registered by path, else blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Stand-in only: makes Load(path) return this asset (for a prefab: an inactive GameObject).</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        /// <summary>
        /// The registered asset, else a blank placeholder named after the path's last part: an AudioClip
        /// under "Musics/", a Material for a name ending in "MAT", otherwise an inactive GameObject.
        /// </summary>
        public static Object Load(string path)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Type type = path.StartsWith("Musics/") ? typeof(AudioClip) : last.EndsWith("MAT") ? typeof(Material) : typeof(GameObject);
            return Load(path, type);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object Load(string path, Type type)
        {
            Object asset;
            // A placeholder made earlier is reused until a scene load destroys it.
            if (assets.TryGetValue(path, out asset) && asset != null && type.IsInstanceOfType(asset)) return asset;
            if (asset != null && !type.IsInstanceOfType(asset)) return null;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(last);
                go.SetActive(false);
                asset = go;
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = last;
            }
            assets[path] = asset;
            return asset;
        }
    }
}
