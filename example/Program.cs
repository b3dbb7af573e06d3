// The host's part: starts the game on the main menu, plays the keys typed on standard input and
// prints the screen after each line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using V1.System;

namespace V1.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Scenes.Register(args.Length > 0 ? int.Parse(args[0]) : 0);
            SceneManager.LoadScene("MainMenu");
            Engine.Frame();
            Console.Write(Screen());
            string line;
            while (!Application.QuitCalled && (line = Console.ReadLine()) != null)
            {
                Play(line);
                Console.Write(Screen());
            }
        }

        // Tokens in order: a key name taps it (down and up within a frame, then a frame with no key), KEY:SECONDS holds it, a number runs that many seconds.
        public static void Play(string line)
        {
            foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = token.Split(':');
                if (Seconds(parts[0]) is float wait)
                {
                    Run(wait);
                }
                else if (Enum.TryParse(parts[0], true, out KeyCode key))
                {
                    Input.Press(key);
                    Run(parts.Length > 1 ? Seconds(parts[1]) ?? 0 : 0);
                    Input.Release(key);
                    Run(parts.Length > 1 ? Engine.FRAME : 2 * Engine.FRAME);
                }
                else
                {
                    Console.WriteLine("unknown key: " + token);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds / Engine.FRAME); i++)
            {
                Engine.Frame();
            }
        }

        public static string Screen()
        {
            var screen = new StringBuilder();
            screen.AppendLine($"== {SceneManager.SceneName} | state {GameInfo.GameState} | lives {GameInfo.PlayerLife} | score {GameInfo.Score} | best {GameInfo.HiScore}");
            foreach (var go in Engine.SceneObjects.Where(o => o.activeSelf))
            {
                var text = go.GetComponent<Text>()?.text;
                screen.AppendLine($"  {go.name} {go.transform.position}" + (text != null ? $" \"{text}\"" : ""));
            }
            return screen.ToString();
        }

        private static float? Seconds(string token)
        {
            return float.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) ? seconds : null;
        }
    }
}
