// Stand-in for the Unity engine: only the members the game's scripts use. The host program
// (example/) does the engine's part of ticking frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese, English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Unknown
    }

    public static class Application
    {
        public static string identifier => "com.example.game";

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class MonoBehaviour
    {
    }

    public class GameObject
    {
        public GameObject(string name)
        {
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            return new T();
        }
    }

    /// <summary>
    /// Kept in one file in the user's local data folder, so a later launch reads it.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string _file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs", Application.identifier);
        private static readonly Dictionary<string, string> _prefs = File.Exists(_file)
            ? File.ReadAllLines(_file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            return _prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _prefs[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllLines(_file, _prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
