// Stands in for the engine's Resources folder. There is no art: Load gives a blank placeholder named
// after the last path segment, LoadAll as many blank sprites as the scripts index for that folder.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        // Folder (prefix and suffix of the path) -> number of sprites, from the callers:
        // Keno balls 1-80 (KenoMainScript), card sheets 0-51 (ABCardSwapscript/3, BaccaratMainScript),
        // Derby jerseys 0-10 (DerbyMainScript, DerbyRowScript).
        static readonly (string prefix, string suffix, int count)[] s_Folders =
        {
            ("Keno/Balls", "", 80),
            ("AndarBahar", "/spritesheet", 52),
            ("Baccarat", "/spritesheet", 52),
            ("Derby/Jerseys", "", 11),
        };

        public static T Load<T>(string path) where T : Object
        {
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Leaf(path);
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            int count = 0;
            foreach (var f in s_Folders)
                if (path.StartsWith(f.prefix) && path.EndsWith(f.suffix) && path.Length >= f.prefix.Length + f.suffix.Length)
                    count = f.count;
            T[] all = new T[count];
            for (int i = 0; i < count; i++)
            {
                all[i] = (T)Activator.CreateInstance(typeof(T));
                all[i].name = Leaf(path) + "_" + i;
            }
            return all;
        }

        static string Leaf(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
