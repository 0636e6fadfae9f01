/*
 * Shows one reward task row. InIt fills the texts, icon and slider from a TaskArgs and picks one
 * of three states, recording it in Rank as 0 for claimed, 2 for complete but unclaimed and 1 for
 * in progress. Clicking the claim button only sends E_GetTaskOK with the task ID, and the row does
 * not refresh itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task : MonoBehaviour
{

    public Text taskInfo;                 //任务info
    public Text txt_AwardNum;
    public Text txt_progress;
    public Slider Slider;
    public Image AwardIcon;             //奖励图标
    public Button btn_get;            //领取
    public GameObject done;

    private int m_rank;
    public int Rank { set { m_rank = value; } get { return m_rank; } }

    private TaskArgs m_TaskArgs;

    public void InIt(TaskArgs ta)
    {
        m_TaskArgs = ta;
        taskInfo.text = m_TaskArgs.taskInfo;
        Slider.maxValue = m_TaskArgs.maxValue;
        AwardIcon.sprite = m_TaskArgs.icon;
        txt_AwardNum.text = m_TaskArgs.awardNum;
        //判断此任务是否完成并领取.
        if (Saver.GetTaskIsGetOk(m_TaskArgs.taskID))
        {
            // The claimed check must come first, because a claimed task may also have value at or
            // above maxValue and would otherwise show an active claim button again.
            btn_get.gameObject.SetActive(false);
            done.SetActive(true);
            txt_progress.text = (m_TaskArgs.maxValue + "/" + m_TaskArgs.maxValue);
            Slider.value = m_TaskArgs.maxValue;
            m_rank = 0;
            return;
        }
        //判断此任务是否完成但未领取
        if (m_TaskArgs.value >= m_TaskArgs.maxValue)
        {
            btn_get.gameObject.SetActive(true);
            btn_get.interactable = true;
            done.SetActive(false);
            // Progress shows maxValue/maxValue even if value overshoots, so a value of 12 against
            // 10 displays 10/10.
            txt_progress.text = (m_TaskArgs.maxValue + "/" + m_TaskArgs.maxValue);
            Slider.value = m_TaskArgs.maxValue;
            m_rank = 2;
            return;
        }

        //任务进度还未满足条件
        btn_get.gameObject.SetActive(true);
        btn_get.interactable = false;
        done.SetActive(false);
        txt_progress.text = m_TaskArgs.value + "/" + m_TaskArgs.maxValue;
        Slider.value = m_TaskArgs.value;
        m_rank = 1;
    }


    public void OnClickGet()
    {
        MVC.SendEvent("E_GetTaskOK", m_TaskArgs.taskID);
    }

}
