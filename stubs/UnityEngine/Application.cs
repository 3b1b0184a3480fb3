// Stand-in for the Unity engine's Application, PlayerPrefs (kept in a file beside the program) and WWW
// (an HTTP GET through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor;
        public static int targetFrameRate;

        public static void LoadLevel(string name) => Engine.loadLevel(name);

        public static void Quit()
        {
            Debug.Log("[Application] quit");
            // This only sets the flag that Program's loop checks, so the program ends after the
            // current command; in Unity, Quit ends the player.
            Engine.quitRequested = true;
        }

        /// <summary>No browser here: prints the address.</summary>
        public static void OpenURL(string url) => Debug.Log("[Application] open " + url);
    }

    public static class PlayerPrefs
    {
        private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> saved => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            // Each SetInt rewrites the whole file at once; Unity writes PlayerPrefs to disk on
            // quit or on PlayerPrefs.Save.
            saved[key] = value;
            File.WriteAllLines(path, saved.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            saved.Clear();
            File.Delete(path);
        }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<string> request;

        public WWW(string url)
        {
            request = fetch(url);
        }

        private static async Task<string> fetch(string url)
        {
            using HttpResponseMessage response = await client.GetAsync(url);
            string body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return body;
        }

        public bool isDone => request.IsCompleted;

        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;

        public string text => request.IsCompletedSuccessfully ? request.Result : "";

        public string data => text;
    }
}
