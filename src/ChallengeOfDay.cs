/*
 * Shows a countdown to when the daily challenge opens, then reveals its button. Start reads the
 * saved open time and open flag from Saver. Update compares that time with the game timer each
 * frame until it passes, then latches open and stops checking.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeOfDay : MonoBehaviour
{
    public Text txt_ChallengeTime;
    public Button btn_GotoChallenge;
    private bool m_IsCanPlayChallenge;

    private long m_UpdateTime;

    #region Main

    void Start()
    {
        // The saved value must parse as a long, or Start throws.
        m_UpdateTime = long.Parse(Saver.GetUpdateTime());
        if (Saver.GetCanChallenge())
        {
            m_IsCanPlayChallenge = true;
            txt_ChallengeTime.text = "当前开放";
            return;
        }
        m_IsCanPlayChallenge = false;
    }

    void Update()
    {
        if (m_IsCanPlayChallenge) return;
        if (m_UpdateTime > Singleton<Game>.Instance.Timer.GameTime)
        {
            txt_ChallengeTime.text = Saver.TimeCycle(m_UpdateTime - Singleton<Game>.Instance.Timer.GameTime);
            btn_GotoChallenge.gameObject.SetActive(false);
        }
        else
        {
            m_IsCanPlayChallenge = true;
            Saver.SetCanChallenge(0);
            txt_ChallengeTime.text = "当前开放";
            btn_GotoChallenge.gameObject.SetActive(true);
        }
    }
    #endregion
}
