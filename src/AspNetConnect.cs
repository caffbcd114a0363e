/*
 * Builds GET query URLs for a leaderboard web service and sends them with BestHTTP. Each public
 * method appends an Action parameter and its arguments to urlHeader, logs the URL and passes it to
 * SendHttp. SendHttp issues the request and hands the response to the caller's callback. Nothing
 * is parsed here; callers interpret the reply themselves.
 */
using UnityEngine;
using KGFUtils;
using System;

public class AspNetConnect : MonoSingleton<AspNetConnect> 
{
	/// <summary>
	/// Base every request URL starts from. Each builder appends a query string beginning with "?",
	/// so this value must not already carry a query.
	/// </summary>
	public string urlHeader = "http://203.0.113.10:8004/default.aspx";

	/// <summary>
	/// Expects a complete absolute URL, because new Uri throws on one it cannot parse. The request
	/// uses keep-alive and a one-minute timeout, and CB is invoked both when it finishes and when
	/// it fails.
	/// </summary>
	public void SendHttp(string url, BestHTTP.OnRequestFinishedDelegate CB)
	{
		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Get);
		
		request.DisableCache    = false;
		request.IsKeepAlive        = true;
		request.Timeout            = new TimeSpan(0, 1, 0);
		
		// If the request finished, or there is any kind of error, the CallbackFunction below will be called.
		request.Callback    = CB;
		
		// Start the request.
		request.Send();
	}


	public void GenerateUser(string shortlanguage, BestHTTP.OnRequestFinishedDelegate CB)
	{
		string url = urlHeader;
		url = url + "?Action=generateuser";
		url = url + "&type=" + shortlanguage;
	
		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void CheckUser(string userid, BestHTTP.OnRequestFinishedDelegate CB)
	{
		string url = urlHeader;
		url = url + "?Action=check";
		url = url + "&id=" + userid;
		
		Debug.Log(url);
		SendHttp(url, CB);
	}


	public void GenerateName(string userid, BestHTTP.OnRequestFinishedDelegate CB)
	{
		string url = urlHeader;
		// The type value is fixed in the URL rather than taken from a parameter.
		url = url + "?Action=generatename&type=cn";
		url = url + "&id=" + userid;
		
		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void RankOfGame(string id, string type, BestHTTP.OnRequestFinishedDelegate CB)
	{
		Debug.Log("type = "+type);
		string url = urlHeader;
		url = url + "?Action=rank_region";
		url = url + "&RankType=" + type;
		url = url + "&ID=" + id;

		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void ModifyName(string id, string name, BestHTTP.OnRequestFinishedDelegate CB)
	{
		string url = urlHeader;
		url = url + "?Action=modifyname";
		// The name is percent-escaped so spaces and non-ASCII characters survive in the query. A
		// null name is appended as empty text instead, because EscapeDataString throws on null.
		url = url + "&UserName=" + (name == null ? name : Uri.EscapeDataString(name));
		url = url + "&ID=" + id;

		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void UpdateUser(string id, string country, string province, string city, string score , BestHTTP.OnRequestFinishedDelegate CB)
	{
		string url = urlHeader;
		url = url + "?Action=update";
		url = url + "&ID=" + id;
		// Location parts are escaped the same way, but id and score are appended raw, so they must
		// already be URL-safe, such as plain digits.
		url = url + "&Country=" + (country == null ? country : Uri.EscapeDataString(country));
		url = url + "&Province=" + (province == null ? province : Uri.EscapeDataString(province));
		url = url + "&City=" + (city == null ? city : Uri.EscapeDataString(city));
		url = url + "&Score=" + score;

		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void RankOfLevel(string id, string level, BestHTTP.OnRequestFinishedDelegate CB)
	{	
		string url = urlHeader;
		url = url + "?Action=getlevelrank";
		url = url + "&ID=" + id;
		url = url + "&level=" + level;

		Debug.Log(url);
		SendHttp(url, CB);
	}

	public void UpdateScoreOfLevel(string id, string level, string score, BestHTTP.OnRequestFinishedDelegate CB)
	{	
		string url = urlHeader;
		url = url + "?Action=setlevelscore";
		url = url + "&ID=" + id;
		url = url + "&level=" + level;
		url = url + "&score=" + score;

		Debug.Log(url);
		SendHttp(url, CB);	
	}
}
