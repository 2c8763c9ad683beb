/*
 * Builds the achievements window, with one TaskItem per entry of TaskManager.Tasks, instantiated
 * from a prefab and stacked down the scroll view. Each item stores only its index and reads
 * TaskManager.Tasks[Index] again on every redraw, so a redraw shows current progress and claim
 * state. Items redraw when the window opens, when the language changes (InitLanguage calls
 * UpdateUI) and after a claim. A claim goes through TaskManager.GetReward, then MainUI credits the
 * diamonds.
 */
using UnityEngine;

/// <summary>
/// 成就界面
/// </summary>
public class TaskUI
{
    private Transform UI;
    private GameObject mGo;
    private MainUI Main;
    private Animation Anim;

    private TaskItem[] TaskItems;

    public TaskUI(Transform ui, MainUI main)
    {
        UI = ui;
        mGo = UI.gameObject;
        Main = main;
        Anim = UI.GetComponent<Animation>();

        //成就列表
        Transform listView = UI.Find("ScrollView/Center");
        // The task count is read once, at construction; item i always shows task i.
        TaskItems = new TaskItem[TaskManager.Tasks.Length];
        for (int i = 0; i < TaskItems.Length; i++)
        {
            TaskItems[i] = new TaskItem(listView, i, Main);
        }

        UIEventListener.Get(UI.Find("Btn_Close").gameObject).onClick = (sender) =>
        {
            AudioManager.Play(AudioList.UI_Close);
            ShowUI(false);
            Main.ShowHome();
        };

        Internation.InitEvent += InitLanguage;
        InitLanguage();
    }

    //初始化语言
    private void InitLanguage()
    {
        UI.Find("Title").GetComponent<UILabel>().text = Internation.GetProperty("TitleTask");
        // Each item localizes its description and button text inside ShowUI, so relabeling means
        // redrawing every item.
        UpdateUI();
    }

    public void UpdateUI()
    {
        for (int i = 0; i < TaskItems.Length; i++)
        {
            TaskItems[i].ShowUI();
        }
    }

    //显示/关闭界面
    public void ShowUI(bool isShow)
    {
        // While any clip plays, open and close requests are ignored.
        if (Anim.isPlaying) return;

        if (isShow)
        {
            UpdateUI();

            mGo.SetActive(true);
            Anim["Show"].normalizedTime = 0;
            Anim["Show"].speed = 1;
            Anim.Play("Show");
            AudioManager.Play(AudioList.UI_ShowWin);
        }
        else
        {
            Anim["Show"].normalizedTime = 1;
            Anim["Show"].speed = -1;
            Anim.Play("Show");
        }
        UILock.Lock(0.5f);
    }

    //成就列表中的一项
    private class TaskItem
    {
        /// <summary>
        /// The vertical spacing in local units: item i sits at y = i * -120, so the fourth item (i
        /// = 3) is at -360.
        /// </summary>
        private const int OffsetY = -120;

        private int Index;
        private MainUI Main;

        private UILabel Desc;
        private UILabel Progress;
        private UILabel Diamond;
        private UISprite BtnGet;
        private Collider BtnGetCollider;
        private UILabel BtnGetText;

        public TaskItem(Transform ListView, int i, MainUI main)
        {
            Index = i;
            Main = main;

            // Setting transform.parent keeps the world scale, so localScale is then reset to one
            // to take the list's scale.
            GameObject mGo = GameObject.Instantiate(PrefabList.UI.TaskItem);
            // Names are one-based: index 0 becomes TaskItem1.
            mGo.name = "TaskItem" + (i + 1);
            Transform UI = mGo.transform;
            UI.parent = ListView;
            UI.localScale = Vector3.one;
            UI.localPosition = new Vector3(0, i * OffsetY, 0);

            Desc = UI.Find("Desc").GetComponent<UILabel>();
            Progress = UI.Find("Progress").GetComponent<UILabel>();
            Diamond = UI.Find("Diamond/Value").GetComponent<UILabel>();
            BtnGet = UI.Find("Btn_Get").GetComponent<UISprite>();
            BtnGetCollider = UI.Find("Btn_Get").GetComponent<Collider>();
            BtnGetText = UI.Find("Btn_Get/Txt").GetComponent<UILabel>();

            UIController.RegisteredCallBack(UI.Find("Btn_Get"), GetReward);
        }

        public void ShowUI()
        {
            Task task = TaskManager.Tasks[Index];
            // The task's Desc is a localization key whose text is a format string; {0} receives
            // total, shortened by GHTool.ShowDoubleInShortString.
            Desc.text = string.Format(Internation.GetProperty(task.Desc), GHTool.ShowDoubleInShortString(task.total));
            Progress.text = task.GetProgress();
            Diamond.text = string.Format("+{0}", task.Diamond);
            BtnGetText.text = Internation.GetProperty("TxtGet");

            //完成且未领取才可以领取
            if (task.isFinish && !task.isGet)
            {
                BtnGet.spriteName = "Btn_2";
                BtnGetCollider.enabled = true;
            }
            else
            {
                // Unfinished tasks and already claimed tasks both get the locked sprite and a
                // disabled collider.
                BtnGet.spriteName = "Btn_Lock";
                BtnGetCollider.enabled = false;
            }
        }

        //领取奖励
        private void GetReward()
        {
            Task task = TaskManager.Tasks[Index];
            // The manager handles the claim first; the diamonds credited are then read from
            // task.Diamond, and the redraw shows whatever claim state the manager left.
            TaskManager.GetReward(task);
            Main.GetDiamond(task.Diamond);
            ShowUI();
        }
    }
}
