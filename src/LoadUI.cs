/*
 * Shows the loading screen. After a 1 s wait, a counter runs from 1 to 100 percent, one step per
 * frame, and PreLoad initializes one game manager at each tenth. The bar is then hidden, and the
 * screen either asks for a player name or calls StartGame directly, which loads the next scene
 * asynchronously. A pending compensation grant is then shown in a dialog and credited to the user.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadUI : MonoBehaviour
{
    Transform UI;
    Animation Anim;
    UISprite Bar;
    UILabel Label;
    UIInput PlayerName;

    DialogUI DialogUI;

    void Start()
    {
        //适配
        UIUtility.AutoRotate();

        UI = transform.Find("Main");
        Anim = UI.GetComponent<Animation>();
        Bar = UI.Find("Loading/LoadBar/Bar").GetComponent<UISprite>();
        Label = UI.Find("Loading/LoadBar/Value").GetComponent<UILabel>();
        PlayerName = UI.Find("EnterName/PlayerName").GetComponent<UIInput>();
        PlayerName.value = Data.UsersInfo.PlayerName;
        UI.Find("Loading").GetComponent<UILabel>().text = Internation.GetProperty("TxtLoading");
        UI.Find("EnterName/Name").GetComponent<UILabel>().text = Internation.GetProperty("TxtEnterName");
        UI.Find("EnterName/Btn_Yes/Text").GetComponent<UILabel>().text = Internation.GetProperty("TxtOk");
        UIController.RegisteredCallBack(UI.Find("EnterName/Btn_Yes"), StartGame, AudioList.UI_Clcik);

        DialogUI = new DialogUI(UI.Find("Dialog"));

        StartCoroutine(LoadGame("Menu"));
    }

    void StartGame()
    {
        // An empty name does nothing. Otherwise the name is saved, and the Game scene loads while
        // Guide_FirstGame is false, or the Menu scene once it is true.
        if (PlayerName.value.Length > 0)
        {
            Data.UsersInfo.PlayerName = PlayerName.value;
            if(Data.UsersInfo.Guide_FirstGame == false)
                SceneManager.LoadSceneAsync("Game");
            else
                SceneManager.LoadSceneAsync("Menu");
        }
    }

    IEnumerator LoadGame(string SceneName)
    {
        yield return new WaitForSeconds(1);

        int displayProgress = 0;
        int Progress = 100;

        // displayProgress is raised before it is shown, so the labels run from 1% to 100% and
        // PreLoad receives 10, 20 up to 100. The break after 100 ends the loop.
        while (displayProgress <= Progress)
        {
            if (displayProgress < Progress)
                displayProgress++;

            Label.text = displayProgress + "%";
            Bar.fillAmount = displayProgress * 0.01f;

            if (displayProgress % 10 == 0)
                PreLoad(displayProgress);

            yield return 0;
            if (displayProgress >= Progress) break;
        }

        Anim.Play("HideLoading");

        yield return new WaitForSeconds(0.5f);

        // With no saved name, a localized default is filled in and the input is focused after the
        // 0.5 s show clip. With a saved name, the game starts at once.
        if (Data.UsersInfo.PlayerName == string.Empty)
        {
            PlayerName.value = Internation.GetProperty("PlayerName");
            Anim.Play("ShowName");
            yield return new WaitForSeconds(0.5f);
            PlayerName.isSelected = true;
        }
        else
        {
            StartGame();
        }

        //通知赔偿
        if(Config.IsCompensation){
            string msg = "很抱歉，由于游戏存在的Bug导致数据丢失.我们将给予您[10CAFFFF]{0}钻石[-]和[FF2900]{1}碎片[-]作为赔偿.\r\n给你带来的不便，还望谅解.";
            msg = string.Format(msg, Config.Instance.Compensation_Diamond, Config.Instance.Compensation_Chip);
            DialogUI.Instance.ShowMessage(msg);
            
            Data.UsersInfo.Diamond += Config.Instance.Compensation_Diamond;
            Data.UsersInfo.Chip += Config.Instance.Compensation_Chip;
            Config.IsCompensation = false;
            PlayerName.isSelected = false;
        }
    }

    void PreLoad(int Progress)
    {
        // Managers start in this fixed order, one per tenth from 10 to 80. Calls at 90 and 100
        // match no branch.
        if (Progress == 10)
        {
            ShopManager.Init();
        }
        else if (Progress == 20)
        {
            RankManager.Init();
        }
        else if (Progress == 30)
        {
            EvolutionManager.Init();
        }
        else if (Progress == 40)
        {
            LevelManager.Init();
        }
        else if (Progress == 50)
        {
            EquipManager.Init();
        }
        else if (Progress == 60)
        {
            HeroManager.Init();
        }
        else if (Progress == 70)
        {
            PlayerManager.Init();
        }
        else if (Progress == 80)
        {
            TaskManager.Init();
        }
    }
}
