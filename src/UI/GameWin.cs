/*
 * Victory screen. It shows the scores, then reveals the TextList entries one at a time before
 * returning to the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using V1.System;

namespace V1.UI
{
    public class GameWin : MonoBehaviour
    {
        private const float GW_TIMER = 5;
        private const float GW_TIMER_END = 10;

        public Text ScoreCount;
        public Text HiScoreCount;

        public GameObject[] TextList;

        void Awake()
        {
            ScoreCount.text = "Очки: " + GameInfo.Score.ToString();
            HiScoreCount.text = "Максимум: " + GameInfo.HiScore.ToString();

            // All entries start hidden so the coroutine can reveal them in order.
            for (int i = 0; i < TextList.Length; i++)
            {
                TextList[i].SetActive(false);
            }

            StartCoroutine("Timer_Credits");
        }

        /// <summary>
        /// Each entry appears 5 s after the previous one and replaces it. With three entries they
        /// show at 5, 10 and 15 s, and the menu loads at 25 s. An empty list goes straight to the
        /// 10 s wait, then the menu.
        /// </summary>
        IEnumerator Timer_Credits()
        {
            for (int i = 0; i < TextList.Length; i++)
            {
                yield return new WaitForSeconds(GW_TIMER);

                if (i > 0)
                {
                    TextList[i-1].SetActive(false);
                    TextList[i].SetActive(true);
                }
                else
                {
                    TextList[i].SetActive(true);
                }
            }

            yield return new WaitForSeconds(GW_TIMER_END);

            SceneManager.LoadScene("MainMenu");
        }
    }
}
