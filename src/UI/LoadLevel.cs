/*
 * Intro screen shown before each level. It is reached from the menu, after a level is cleared, and
 * after a life is lost. It prints the level name, lives and scores from GameInfo and shows the
 * info panel for the current level index. After 3 seconds it loads that level's scene by file
 * name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using V1.System;

namespace V1.UI
{
    public class LoadLevel : MonoBehaviour
    {
        private const float LL_TIMER = 3;

        public Text LevelName;
        public Text LifeCount;
        public Text ScoreCount;
        public Text HiScoreCount;

        [Header("Info")]
        public GameObject Info1;
        public GameObject Info2;
        public GameObject Info3;

        void Awake()
        {
            // MapIndex must be below MapCount here. NextLevel sends the player to the win screen
            // instead once the index reaches 3.
            LevelName.text = GameInfo.MapInfoArray[GameInfo.MapIndex].name;
            LifeCount.text = "Жизни: " + GameInfo.PlayerLife.ToString();
            ScoreCount.text = "Очки: " + GameInfo.Score.ToString();
            HiScoreCount.text = "Максимум: " + GameInfo.HiScore.ToString();

            // Indexes 0–2 each enable one panel; any other value leaves the panels as they were
            // set in the scene.
            switch (GameInfo.MapIndex)
            {
                case 0:
                    Info1.SetActive(true);
                    Info2.SetActive(false);
                    Info3.SetActive(false);
                    break;

                case 1:
                    Info1.SetActive(false);
                    Info2.SetActive(true);
                    Info3.SetActive(false);
                    break;

                case 2:
                    Info1.SetActive(false);
                    Info2.SetActive(false);
                    Info3.SetActive(true);
                    break;
            }

            StartCoroutine("Timer_Wait");
        }

        IEnumerator Timer_Wait()
        {
            yield return new WaitForSeconds(LL_TIMER);

            // Uses the same index as the name above, so the scene loaded matches the level shown.
            SceneManager.LoadScene(GameInfo.MapInfoArray[GameInfo.MapIndex].file);
        }
    }
}
