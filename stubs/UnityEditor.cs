// Stand-in for the Unity editor's asset database: SetDirty marks an asset, SaveAssets prints and
// forgets the marked ones.
using System;
using System.Collections.Generic;

namespace UnityEditor
{
    public static class EditorUtility
    {
        internal static readonly List<UnityEngine.Object> dirty = new List<UnityEngine.Object>();
        public static void SetDirty(UnityEngine.Object target) { if (!dirty.Contains(target)) dirty.Add(target); }
    }

    public static class AssetDatabase
    {
        public static void SaveAssets()
        {
            foreach (var asset in EditorUtility.dirty) Console.WriteLine("Saved asset: " + asset.name);
            EditorUtility.dirty.Clear();
        }
    }
}
