/*
 * Each public call fills a form, mostly with values from GameProperties.instance, and starts the
 * same coroutine. That coroutine appends the action name to serverURL, waits for the reply, and
 * answers the listener through SendMessage. The instance property is set only in Awake, so callers
 * must not use it before the component has woken.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Posts the game's requests to the server and sends the parsed reply, or null when the request
/// fails, to the method that the caller names.
/// </summary>
public class APIRequest : MonoBehaviour {

	public static APIRequest _instance;
	public string serverURL;

	public static APIRequest instance{
		get{
			return _instance;
		}
	}

	protected void Awake(){
		// The last APIRequest to wake becomes the shared instance.
		_instance = this;
	}

	public void CheckGameVersion(GameObject listener, string method){
		StartCoroutine(Request("version", new WWWForm(), listener, method));
	}

	public void PayToUser(float amount, GameObject listener, string method){
		WWWForm form = new WWWForm();
		form.AddField("email", GameProperties.instance.userEmail);
		form.AddField("amount", amount.ToString());
		form.AddField("device_id", GameProperties.instance.deviceID);
		StartCoroutine(Request("pay", form, listener, method));
	}

	public void CheckUser(GameObject listener, string method){
		WWWForm form = new WWWForm();
		form.AddField("device_id", GameProperties.instance.deviceID);
		form.AddField("email", GameProperties.instance.userEmail);
		StartCoroutine(Request("user", form, listener, method));
	}

	public void GetRanking(GameObject listener, string method){
		WWWForm form = new WWWForm();
		form.AddField("email", GameProperties.instance.userEmail);
		StartCoroutine(Request("ranking", form, listener, method));
	}

	private IEnumerator Request(string action, WWWForm form, GameObject listener, string method){
		WWW www = new WWW(serverURL + action, form);
		yield return www;
		JSONObject reply = null;
		// Any error leaves reply null, so the listener is called exactly once either way.
		if(string.IsNullOrEmpty(www.error)){
			reply = new JSONConnector().ParseJSON(www.text);
		}
		// SendMessage needs a method of that name on one of the listener's components.
		listener.SendMessage(method, reply);
	}
}
