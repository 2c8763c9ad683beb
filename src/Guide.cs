/*
 * Guide is a tutorial loaded from XML: a list of Steps, a diamond reward, and a StepIndex cursor.
 * GuideManager drives the current guide. BeginGuide loads one and advances to step 0. NextStep
 * moves the cursor and, past the last step, sets the user's completion flag and grants diamonds.
 * ShowStep sets up the overlay for the current step. Each Step's click handler calls NextStep
 * again, which forms the loop. Update glides the hand pointer between button positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Guide
{
    public GuideType Type;
    public List<Step> Steps;
    [XmlIgnore]
    public int StepIndex;
    public int Diamond;
    public enum GuideType
    {
        FirstGame=0,
        UnlockHero=1,
    }
    public Guide() { }
    public Step GetStep()
    {
        return Steps[StepIndex];
    }
}
public class GuideManager : MonoBehaviour
{
    /// <summary>
    /// Static, so an unfinished guide survives a scene change. Start shows its current step again.
    /// </summary>
    public static Guide CurrentGuide;
    public static GuideManager Instance;
    /// <summary>
    /// Reads the overlay object found in Start, so it only works after Start has run.
    /// </summary>
    public bool Helping
    {
        get { return UI.activeSelf; }
    }
    private GameObject UI, Notice, Hand, Button;
    private UISprite BtnSprite;
    private BoxCollider BtnColl;
    private GameObject Icon;

    /// <summary>
    /// Size used for Cover steps, so the button catches taps anywhere.
    /// </summary>
    private Vector2 MaxSize = new Vector2(10000, 10000);

    public bool Move;
    private Vector2 TargetPos;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        UI = GameObject.Find("MainUI/Main/Guide");
        Notice = UI.transform.Find("Panel/Notice").gameObject;
        Hand = UI.transform.Find("Panel/Hand").gameObject;
        Button = UI.transform.Find("Panel/Button").gameObject;
        BtnSprite = Button.GetComponent<UISprite>();
        BtnColl = Button.GetComponent<BoxCollider>();
        Icon= UI.transform.Find("Panel/Notice/Diamond").gameObject;
        if (CurrentGuide != null)
        {
            ShowStep();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Move==true)
        {
            // Lerp with a factor of smoothDeltaTime * 10 closes a fixed share of the gap each
            // frame. The collider stays off until the hand is within 2 units, then it snaps into
            // place.
            Vector2 hand=Vector2.Lerp(Hand.transform.localPosition, TargetPos, Time.smoothDeltaTime * 10);
            Hand.transform.localPosition = hand;
            if (Vector2.Distance(hand, TargetPos) < 2)
            {
                Move = false;
                Hand.transform.localPosition = TargetPos;
                BtnColl.enabled = true;
            }
        }
    }
    /// <summary>
    /// Does nothing while a guide is running.
    /// </summary>
    public void BeginGuide(Guide.GuideType type)
    {
        if (CurrentGuide == null)
        {
            CurrentGuide = Persistence.LoadGuide(type);
            CurrentGuide.StepIndex = -1;
            NextStep();
        }
    }
    public void NextStep()
    {
        CurrentGuide.StepIndex++;
        // Past the last step: marks the guide type done, grants its diamonds, and clears
        // CurrentGuide.
        if (CurrentGuide.StepIndex >= CurrentGuide.Steps.Count)
        {
            Data.UserInfo info = Data.UsersInfo;
            switch (CurrentGuide.Type)
            {
                case Guide.GuideType.FirstGame:
                    info.Guide_FirstGame = true;
                    break;
                case Guide.GuideType.UnlockHero:
                    info.Guide_UnlockHero = true;
                    break;
            }
            info.Diamond += CurrentGuide.Diamond;
            GameStat.GetDiamond(CurrentGuide.Diamond);
            AudioManager.Play(AudioList.UI_GetDiamond, 1f);
            CurrentGuide = null;
        }
        else if (CurrentGuide.GetStep().Next == true)
        {
            // A step whose Next is false is not shown here; it waits until ShowStep is called
            // elsewhere, for example by Start in a new scene.
            ShowStep();
        }
    }
    public void ShowStep()
    {
        Step step = CurrentGuide.GetStep();
        // A step for another scene changes nothing; the overlay keeps its previous state.
        if (step.Scene == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            UI.SetActive(true);
            step.Init(UI,Button);
            if (step.Desc.Length > 0)
            {
                Notice.SetActive(true);
                string notice = Internation.GetProperty(step.Desc);
                // Count fills {0} in the localized text and also turns on the diamond icon.
                if (step.Count>0)
                {
                    notice = string.Format(notice, step.Count);
                }
                Notice.transform.Find("Text").GetComponent<UILabel>().text = notice;
            }
            else
            {
                Notice.SetActive(false);
            }
            Icon.SetActive(step.Count > 0);
            if (step.ButtonShape == Step.Shape.Cover)
            {
                Hand.SetActive(false);
                BtnSprite.SetDimensions((int)MaxSize.x, (int)MaxSize.y);
                Button.transform.localPosition = Vector3.zero;
                BtnColl.size = MaxSize;
                BtnColl.enabled = true;
            }
            else
            {
                // An already visible hand glides to the new spot; a hidden hand snaps there and
                // shows.
                if(Hand.activeSelf)
                {
                    Move = true;
                    TargetPos = step.HandPos;
                    BtnColl.enabled = false;
                }
                else
                {
                    Hand.transform.localPosition = step.HandPos;
                    Hand.SetActive(true);
                    BtnColl.enabled = true;
                }               
                // The sprite name is the Shape enum name, for example Circle.
                BtnSprite.spriteName = step.ButtonShape.ToString();
                BtnSprite.SetDimensions((int)step.ButtonSize.x, (int)step.ButtonSize.y);
                Button.transform.localPosition = step.ButtonPos;
                BtnColl.size = step.ButtonSize;
            }
        }
    }
}
