/// <summary>
/// Turns the text of a table or of a server reply into a JSONObject.
/// </summary>
public class JSONConnector {

	public JSONObject ParseJSON(string json){
		return new JSONObject(json);
	}
}
