/*
 * Toggles a pause panel on E_UIPause. Show freezes the game by setting Time.timeScale to 0, and
 * Hide restores 0.75 when the GameModel's SlowDown is set and 1 otherwise. Home clears SlowDown
 * and restores normal time before loading scene 1, because Time.timeScale carries across scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIPause : View
{

    GameModel gModel;

    public override string Name
    {
        get
        {
            return "V_UIPause";
        }
    }

    private void Start()
    {
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        gModel = this.GetModel<GameModel>();
        Time.timeScale = 0;
    }

    public void Hide()
    {
        // gModel is assigned in Show, so Hide relies on Show having run first.
        if (gModel.SlowDown)
        {
            Time.timeScale = 0.75f;
        }
        else
        {
            Time.timeScale = 1;
        }
        this.gameObject.SetActive(false);
    }

    public void OnClickHome()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        gModel.SlowDown = false;
        Time.timeScale = 1;
        Game.Instance.LoadScene(1);
    }

    public void OnClickResume()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Hide();
    }

    #region MVC
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIPause");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIPause");
    }

    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "E_UIPause")
        {
            // The same event both opens and closes the panel, depending on whether it is showing.
            if (this.gameObject.activeSelf)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
        
    }
    #endregion
}
