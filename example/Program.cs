/*
 * The start: plays the host's part for the game. It builds each scene the game loads and runs one
 * frame for each typed line: key names pressed in that frame, "hold KEY SECONDS", "wait SECONDS",
 * "show" (every active text and image, and where the player and the camera are) or "quit".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Engine.sceneBuilder = Scenes.Build;
        AudioSource.onPlay = clip => Console.WriteLine("♪ " + clip);
        Engine.Load("Menu");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0) Engine.Frame(null);
                else if (words[0] == "quit") break;
                else if (words[0] == "show") Show();
                else if (words[0] == "wait") Run(float.Parse(words[1]), null);
                else if (words[0] == "hold") Run(float.Parse(words[2]), Enum.Parse<KeyCode>(words[1]));
                else Engine.Frame(words.Select(Enum.Parse<KeyCode>).ToList());
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + line);
            }
        }
        if (Application.quit) Console.WriteLine("[離開遊戲]");
    }

    /// <summary>Runs frames for that many seconds, holding the key if one is given.</summary>
    public static void Run(float seconds, KeyCode? key)
    {
        int frames = (int)Math.Round(seconds / Time.deltaTime);
        for (int i = 0; i < frames && !Application.quit; i++)
        {
            List<KeyCode> keys = key == null ? null : new List<KeyCode> { key.Value };
            Engine.Frame(i == 0 ? keys : null, keys);
        }
    }

    public static void Show()
    {
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            TMP_Text text = g.GetComponent<TMP_Text>();
            if (text != null && text.enabled && text.text != "") Console.WriteLine("{0}: {1}", g.name, text.text.Replace("\r", "").Replace("\n", " / "));
            Image image = g.GetComponent<Image>();
            if (image != null && image.enabled) Console.WriteLine("{0}: [{1}] {2:0.00}", g.name, image.sprite ? image.sprite.name : "", image.fillAmount);
        }
        foreach (string name in new[] { "red0", "主要攝影機" })
        {
            GameObject g = GameObject.Find(name);
            if (g) Console.WriteLine("{0} 位置 {1}", name, (Vector2)g.transform.position);
        }
    }
}
