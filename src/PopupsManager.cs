/*
 * Runs the scene's popup layer: a general dialog with an optional button and countdown, plus
 * login, ranking, share, exit and paged message panels, and the splash loading bar. Awake caches
 * every child by path and sets the static instance, so those children must exist and instance is
 * null until Awake runs. The component stays disabled except while a countdown dialog is shown,
 * because Update is the countdown. The stored state drives Escape, which decides which panel the
 * back key closes or opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupsManager : MonoBehaviour
{
    public enum State { CLOSED, RECONNECT, EXIT, OK }

    public static PopupsManager _instance;

    protected State state;
    protected GameObject dialog;
    protected Text title;
    protected Text message;
    protected Text buttonText;
    protected Text titleMessageDialog;
    protected Text bodyMessageDialog;

    protected Button dialogButton;

    protected GameObject login;
    protected LoginButtonOK loginButtonOK;

    protected GameObject ranking;
    protected GameObject shareDialog;
    protected GameObject exit;
    protected GameObject messageDialog;
    protected GameObject buttonOkMessageDialog;
    protected GameObject buttonNextMessageDialog;
    protected GameObject splashScreen;
    /// <summary>
    /// Prefix for the countdown text that Update writes into the dialog message.
    /// </summary>
    protected string timerMessage = "COME BACK LATER\nAND WIN MORE PRIZES\n";
    protected LoadingBar loadingBar;

    protected float timer;
    protected bool showTimer;
    /// <summary>
    /// Page index into the stored message data, advanced by NextPageMessage.
    /// </summary>
    protected int selectedPage = 0;
    protected JSONObject storedData;

    public static PopupsManager instance
    {
        get
        {
            return _instance;
        }
    }

    protected void Awake()
    {
        this.state = State.CLOSED;
        this.dialog = transform.FindChild("Dialog").gameObject;
        this.login = transform.FindChild("Login").gameObject;
        this.title = transform.FindChild("Dialog/Header/Title").GetComponent<Text>();
        this.message = transform.FindChild("Dialog/Info").GetComponent<Text>();
        this.buttonText = transform.FindChild("Dialog/Button/Text").GetComponent<Text>();
        this.ranking = transform.FindChild("Ranking").gameObject;
        this.shareDialog = transform.FindChild("ShareDialog").gameObject;
        this.exit = transform.FindChild("Exit").gameObject;
        this.dialogButton = transform.FindChild("Dialog/Button").GetComponent<Button>();
        this.loginButtonOK = transform.FindChild("Login/ButtonOK").GetComponent<LoginButtonOK>();
        this.messageDialog = transform.FindChild("Message").gameObject;
        this.titleMessageDialog = transform.FindChild("Message/Background/Header/Title").GetComponent<Text>();
        this.bodyMessageDialog = transform.FindChild("Message/Background/ScrollTextComponent/ScrollArea/TextContent").GetComponent<Text>();
        this.buttonOkMessageDialog = transform.FindChild("Message/Background/ButtonOk").gameObject;
        this.buttonNextMessageDialog = transform.FindChild("Message/Background/ButtonNext").gameObject;
        this.splashScreen = transform.FindChild("SplashScreen").gameObject;
        this.loadingBar = transform.FindChild("SplashScreen/LoadingBar/BarFiller").GetComponent<LoadingBar>();
        _instance = this;
    }

    // Use this for initialization
    protected void Start()
    {
        // Starts disabled so that Update, which is the countdown, runs only after ShowPopup asks
        // for a timer.
        this.enabled = false;
    }

    // Update is called once per frame
    protected void Update()
    {
        // Replaces the dialog message every frame; 125.7 seconds left reads 02:05.
        this.message.text = this.timerMessage + string.Format("{0:00}:{1:00}", Mathf.FloorToInt(this.timer / 60), Mathf.FloorToInt(this.timer % 60));
        this.timer -= Time.deltaTime;
        // When the countdown expires, the dialog becomes a buttonless wait message and the server
        // version check starts, with ConnectionManager receiving the callback.
        if (this.timer < 0)
        {
            this.enabled = false;
            PopupsManager.instance.ShowPopup(PopupsManager.State.EXIT, "WAIT", "Connecting To server", false);
            APIRequest.instance.CheckGameVersion(ConnectionManager.instance.gameObject, "CheckGameVersionCallback");
        }
    }

    public void ShowPopup(State state, string title, string message, bool needButton = false, string buttonText = "", GameObject buttonListener = null, string buttonMethod = "", bool showTimer = false, float time = 0)
    {
        // Kept for Escape, which treats OK dialogs as closable and EXIT or RECONNECT dialogs as
        // needing the exit prompt.
        this.state = state;
        this.title.text = title;
        this.message.text = message;

        if (needButton)
        {
            this.buttonText.text = buttonText;
            // Removing the old listeners stops an earlier popup's handler from firing on this
            // button.
            this.dialogButton.onClick.RemoveAllListeners();
            this.dialogButton.onClick.AddListener(delegate()
                {
                    BE.BEUtil.instance.SoundPlay(0);
                    // SendMessage calls buttonMethod by name on buttonListener, so both must be
                    // given whenever needButton is true.
                    buttonListener.SendMessage(buttonMethod);
                }
            );
            this.dialogButton.gameObject.SetActive(true);
        }
        else {
            this.dialogButton.gameObject.SetActive(false);
        }

        // With showTimer set, Update overwrites the message argument with countdown text starting
        // from time.
        this.enabled = showTimer;
        this.timer = time;
        this.dialog.SetActive(true);
    }

    public void ShowPopupLogin(GameObject callbackObject, string method)
    {
        this.login.SetActive(true);
        // The callback receives the entered email when the login OK button is clicked.
        this.loginButtonOK.SetParameters(callbackObject, method);
    }

    public void ShowRanking()
    {
        this.ranking.SetActive(true);
    }

    public void HideRanking()
    {
        this.ranking.SetActive(false);
    }

    public void HideSharedDialog()
    {
        this.shareDialog.SetActive(false);
    }

    public void ShowMessage(JSONObject data)
    {
        // The data is kept so that NextPageMessage can show the following page; a new message
        // starts at its first page.
        if (data != storedData)
        {
            this.selectedPage = 0;
        }
        storedData = data;
        this.titleMessageDialog.text = data["messages"][selectedPage]["title"].str;
        this.bodyMessageDialog.text = data["messages"][selectedPage]["message"].str;

        // The OK button shows on the last page and Next on every earlier one: with 3 pages, pages
        // 0 and 1 show Next and page 2 shows OK.
        this.buttonOkMessageDialog.SetActive(data["messages"].Count == 1 || (data["messages"].Count > 1 && selectedPage == data["messages"].Count - 1));
        this.buttonNextMessageDialog.SetActive(data["messages"].Count > 1 && !(selectedPage == data["messages"].Count - 1));

        this.messageDialog.SetActive(true);
    }

    public void NextPageMessage()
    {
        // Moves one page on and redraws from the stored data.
        this.selectedPage++;
        ShowMessage(storedData);
    }

    public void ShowShareDialog()
    {
        this.shareDialog.SetActive(true);
    }

    public void ShowExit()
    {
        this.exit.SetActive(true);
    }

    public void HidePopup()
    {
        // A running countdown keeps the main dialog open while every other panel closes.
        if (!this.enabled)
        {
            this.dialog.SetActive(false);
        }

        this.login.SetActive(false);
        this.ranking.SetActive(false);
        this.shareDialog.SetActive(false);
        this.exit.SetActive(false);
        this.messageDialog.SetActive(false);
    }

    public void HideExit()
    {
        this.exit.SetActive(false);
    }

    public void LoadPartitionLoadingBar()
    {
        this.loadingBar.LoadPartition();

        // Every call made once the bar is full schedules one more HideSplash.
        if (this.loadingBar.targetPosition >= 1)
        {
            Invoke("HideSplash", 2f);
        }
    }

    protected void HideSplash()
    {
        this.splashScreen.SetActive(false);

		if (Advertising.instance != null)
		{
			Advertising.instance.ShowBanner();
		}

        // Event music plays while GameProperties.meteoriteState is true, and normal music plays
        // otherwise.
        if (GameProperties.instance.meteoriteState)
        {
            BE.BEUtil.instance.PlayEventMusic();
        }
        else
        {
            BE.BEUtil.instance.PlayNormalMusic();
        }
    }

    public void SetPartitionsLoadingBar(int value)
    {
        this.loadingBar.SetPartitionsCant(value);
    }

    public void Escape()
    {
        // With the dialog open, OK dialogs close, EXIT and RECONNECT dialogs toggle the exit
        // prompt, and CLOSED does nothing.
        if (this.dialog.activeSelf)
        {
            if (this.state == PopupsManager.State.OK)
            {
                this.HidePopup();
            }
            if (this.state == PopupsManager.State.EXIT || this.state == PopupsManager.State.RECONNECT)
            {
                if (this.exit.activeSelf)
                {
                    this.HideExit();
                }
                else
                {
                    this.ShowExit();
                }
            }
        }
        else if (this.exit.activeSelf || this.ranking.activeSelf || this.shareDialog.activeSelf || this.login.activeSelf)
        {           
            this.HidePopup();
        }
        else
        {    
            this.ShowExit();
        }
    }

    public void QuitGame()
    {
        Debug.Log("Me salgo del juego");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
