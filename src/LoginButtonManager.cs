/*
 * Switches a login button's labels between a logged-in view that shows the stored email and an
 * empty prompt view. Awake finds the four child texts by name, so those children must exist; Init
 * then picks the view from GameProperties.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginButtonManager : MonoBehaviour
{
    protected Text empty;
    protected Text subEmpty;
    protected Text username;
    protected Text subUsername;

    // Use this for initialization
    protected void Awake()
    {
        this.empty = transform.FindChild("EmptyLogin").GetComponent<Text>();
        this.subEmpty = transform.FindChild("SubEmptyLogin").GetComponent<Text>();
        this.username = transform.FindChild("UsernameText").GetComponent<Text>();
        this.subUsername = transform.FindChild("SubUsernameText").GetComponent<Text>();
    }

    public void Init()
    {
        // Both checks must pass; a stored empty email counts as no user.
        if (PlayerPrefs.HasKey("user_email") && GameProperties.instance.userEmail != string.Empty)
        {
            this.SetUserLoged();
        }
        else
        {
            this.SetNoUserLoged();
        }
    }

    public void Login()
    {
        BE.BEUtil.instance.SoundPlay(0);
        BE.SceneSlotGame.instance.OnButtonLogin();
    }

    public void SetNoUserLoged()
    {
        this.username.enabled = false;
        this.subUsername.enabled = false;
        this.empty.enabled = true;
        this.subEmpty.enabled = true;
    }

    public void SetUserLoged()
    {
        // Only the email text is filled in; the subtitle is just shown, keeping the text set in
        // the scene.
        this.username.text = GameProperties.instance.userEmail;
        this.username.enabled = true;
        this.subUsername.enabled = true;
        this.empty.enabled = false;
        this.subEmpty.enabled = false;
    }
}
