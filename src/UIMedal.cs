/*
 * Medal screen. Loading colours each honor image white when Saver.GetHonor reports that honor for
 * its 1-based id, and gray otherwise. It also joins the earned titles into str, each followed by a
 * comma. Share builds a message from the game link, adds that list when any title was earned, and
 * records the share click.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIMedal : MonoBehaviour
{
    public GameObject[] HonorItems;
    public GameObject shareAwardInfo;
    private string m_gameLink = "";

    string str = "";
    string[] honor = { "漂移之星", "漂移达人","荣誉之星", "荣誉达人", "汽车达人", "漂移大师", "漂移王者", "荣誉王者", "终极王者", "传奇荣誉" };
    // Start is called before the first frame update
    void Start()
    {
        Saver.GetGameLink();
    }

    public void Loading()
    {
        shareAwardInfo.SetActive(Saver.GetFirstShare());


        str = "";
        for (int i=0;i<HonorItems.Length;i++)
        {
            // Honor ids start at 1 while the arrays start at 0, so HonorItems can hold at most as
            // many entries as the ten names in honor.
            if (Saver.GetHonor(i + 1))
            {
                HonorItems[i].GetComponent<Image>().color = Color.white;
                str = str + honor[i]+",";
            }
            else
            {
                HonorItems[i].GetComponent<Image>().color = Color.gray;
            }
        }
    }

    public void SetGameLink(string s)
    {
        m_gameLink = s;
    }

    public void Share()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        // An empty str means Loading found no earned honors, so the message carries only the link.
        if (str == "")
        {
            Saver.Share("《漂移冠军》" + m_gameLink);
        }
        else
        {
            Saver.Share("《漂移冠军》" + m_gameLink + ",我已在游戏中获得称号：" + str + "求超越！");
        }
        Saver.SetIsClickShare(1);       


    }
}
