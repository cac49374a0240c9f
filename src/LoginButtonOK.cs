/*
 * Enables the login OK button only while the input looks like an email address, and on click
 * forwards the text to the callback object and method given to SetParameters.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class LoginButtonOK : MonoBehaviour
{
    public InputField input;
    protected Button button;
    protected GameObject callbackObject;
    protected string callbackMethod;

    private void Awake()
    {
        this.button = transform.GetComponent<Button>();
    }

    private void Update()
    {
        this.button.interactable = Regex.IsMatch(this.input.text, "\\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\\Z",RegexOptions.IgnoreCase);
        if (this.button.interactable)
        {
            // Clearing first keeps a single handler, re-added each frame, and also removes any
            // listeners set in the inspector.
            this.button.onClick.RemoveAllListeners();
            this.button.onClick.AddListener(delegate()
            {
                BE.BEUtil.instance.SoundPlay(0);
                this.callbackObject.SendMessage (this.callbackMethod, this.input.text);
            }
            );
        }
    }

    public void SetParameters(GameObject callback, string method)
    {
        this.callbackMethod = method;
        this.callbackObject = callback;
    }   
}
