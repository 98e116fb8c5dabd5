// Stands in for Unity's engine API: assets (Resources.Load from the Resources folder beside the
// program, blank placeholders for art and sound), Material, AssetBundle and WWW (file URLs only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

public class Texture : Object { }

public class Texture2D : Texture { }

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public class Mesh : Object { }

public class Shader : Object { }

public class AnimationClip : Object { }

public class AudioClip : Object { }

public class AssetBundle : Object
{
    // A bundle's content can't be read here: nothing loads from it.
    public Object Load(string name) => null;
}

public class Material : Object
{
    readonly Dictionary<string, Color> colors = new();

    public Material() { }

    public Material(Material source)
    {
        if (source == null) return;
        name = source.name;
        mainTexture = source.mainTexture;
        colors = new Dictionary<string, Color>(source.colors);
    }

    public Color color
    {
        get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
        set { SetColor("_Color", value); }
    }

    public Texture mainTexture { get; set; }

    public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> cache = new();

    // Resources/<path>.xml|.txt|.bytes beside the program gives a TextAsset; otherwise a blank
    // AudioClip for "sound/..." and a blank Texture2D for anything else, named after the path.
    public static Object Load(string path)
    {
        if (cache.TryGetValue(path, out Object o) && o != null) return o;
        o = null;
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
            if (o is null && File.Exists(file + ext)) o = new TextAsset { text = File.ReadAllText(file + ext) };
        if (o is null) o = path.StartsWith("sound/") ? new AudioClip() : (Object)new Texture2D();
        o.name = path;
        return cache[path] = o;
    }
}

// Done at once: a file:// URL reads the file, any other URL fails as with no network.
public class WWW
{
    readonly string url;

    public WWW(string url)
    {
        this.url = url;
        if (!url.StartsWith("file://")) error = "no network";
        else
            try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { error = e.Message; }
    }

    readonly byte[] bytes;

    public string error { get; }
    public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

    public Texture2D texture
    {
        get { return new Texture2D { name = Path.GetFileNameWithoutExtension(new Uri(url).LocalPath) }; }
    }

    public AssetBundle assetBundle
    {
        get { return error == null ? new AssetBundle { name = Path.GetFileName(url) } : null; }
    }
}
