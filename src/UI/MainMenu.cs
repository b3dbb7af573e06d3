/*
 * Main menu. Space starts a new run from the first level, and Escape quits. Typed key names are
 * collected in a buffer, and once it contains the sequence H, B, S, P a level-select panel
 * replaces the menu. In that panel, 1, 2 or 3 start a fresh run at that level, and 0 returns to
 * the normal menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using V1.System;

namespace V1.UI
{
    public class MainMenu : MonoBehaviour
    {
        public GameObject Menu;
        public GameObject Cheat;

        private KeyCode _keyCode;
        private KeyCode _keyCodeLast;
        private string _cheat = "";
        private bool _cheatEnable;

        void Awake()
        {
            Cheat.SetActive(false);
        }

        /// <summary>
        /// OnGUI can receive more than one key event for a single press, so a key is added only
        /// when it differs from the last one added. Space and every other key also go into the
        /// buffer.
        /// </summary>
        void OnGUI()
        {
            if (_cheatEnable == false)
            {
                if (Event.current.isKey == true)
                {
                    _keyCode = Event.current.keyCode;

                    if (_keyCode != _keyCodeLast && _keyCode != KeyCode.None)
                    {
                        _keyCodeLast = _keyCode;
                        _cheat += _keyCode.ToString();
                    }
                }
            }
        }

        void Update()
        {
            if (_cheatEnable == false)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    GameInfo.ResetToDefault();
                    SceneManager.LoadScene("LevelInfo");
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }

                // The sequence is searched for anywhere in the buffer, so stray keys typed before
                // it do not matter.
                if (_cheat.IndexOf("HBSP") != -1)
                {
                    _cheatEnable = true;
                    Menu.SetActive(false);
                    Cheat.SetActive(true);
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    GameInfo.ResetToDefault();
                    SceneManager.LoadScene("LevelInfo");
                }

                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    // Reset comes first because it sets MapIndex back to 0.
                    GameInfo.ResetToDefault();
                    GameInfo.MapIndex = 1;
                    SceneManager.LoadScene("LevelInfo");
                }

                if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    GameInfo.ResetToDefault();
                    GameInfo.MapIndex = 2;
                    SceneManager.LoadScene("LevelInfo");
                }

                if (Input.GetKeyDown(KeyCode.Alpha0))
                {
                    // Clearing the buffer keeps the check from reopening the panel on the next
                    // frame.
                    _cheat = "";
                    _cheatEnable = false;
                    Cheat.SetActive(false);
                    Menu.SetActive(true);
                }
            }
        }
    }
}
