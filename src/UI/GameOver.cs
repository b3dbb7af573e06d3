/*
 * Game over screen. It shows the last run's score and the high score, then returns to the main
 * menu after 10 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using V1.System;

namespace V1.UI
{
    public class GameOver : MonoBehaviour
    {
        private const float GO_TIMER = 10;

        public Text ScoreCount;
        public Text HiScoreCount;

        void Awake()
        {
            ScoreCount.text = "Очки: " + GameInfo.Score.ToString();
            HiScoreCount.text = "Максимум: " + GameInfo.HiScore.ToString();

            StartCoroutine("Timer_Wait");
        }

        IEnumerator Timer_Wait()
        {
            yield return new WaitForSeconds(GO_TIMER);

            SceneManager.LoadScene("MainMenu");
        }
    }
}
