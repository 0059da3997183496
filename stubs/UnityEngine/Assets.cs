// Stand-in for Unity's assets: Sprite (a blank placeholder with a size), TextAsset and Resources.Load (files under the output's Resources folder).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }

        public Rect rect { get; private set; }

        /// <summary>Stub-only factory: a blank sprite of this size.</summary>
        public static Sprite Create(string name, float width = 100, float height = 100) => new() { name = name, rect = new Rect(0, 0, width, height) };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>Reads &lt;AppContext.BaseDirectory&gt;/Resources/&lt;path&gt;.&lt;any extension&gt;; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }
}
