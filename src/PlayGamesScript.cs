/*
 * Signs in to Google Play Games, loads a cloud save into PlayerPrefs after sign-in, and writes
 * PlayerPrefs back to the cloud on quit. OpenSave starts both paths. The callback for the opened
 * save branches on isSaving: it either commits a pipe-separated string built from PlayerPrefs or
 * reads the stored bytes and parses them back. The save and load field orders must match, because
 * LoadSaveString reads the fields by position.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;

public class PlayGamesScript : MonoBehaviour
{
	public static PlayGamesScript playGamesScript;
	public GameObject SignInButton;
	
	private bool isSaving;
		
	void Start () {
		if (playGamesScript == null)
		{
			playGamesScript = this;
		}

		var config = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames()
			.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		
		// Authentication runs asynchronously, so the save is opened to load in the callback, once
		// the user is signed in.
		PlayGamesPlatform.Instance.Authenticate(SignInCallback, true);
		
	}
	
	void Update()
	{
		// Hides the sign-in button once the user is signed in; nothing in this class shows it
		// again.
		if (Social.localUser.authenticated)
			SignInButton.SetActive(false);
		
	}

	// sign-in callback
	public void SignInCallback(bool success) {
		if (success) {
			Debug.Log("Sign in succesfully");
			OpenSave(false);
		}
	}

	// normal sign-in button
	public void SignIn() {
		// Works as a toggle: signs in when signed out, otherwise signs out.
		if (!PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.Authenticate(SignInCallback, true);
		} else {
			PlayGamesPlatform.Instance.SignOut();
		}
	}
	
	/// <summary>
	/// Builds eleven integer fields joined by '|', for example 120|2|1|0|0|0|0|0|0|3|1; index 9 is
	/// level (default 1) and index 10 is Giriskontrol.
	/// </summary>
	string  GetSaveString()
	{
		string str = string.Empty;
		
		str += PlayerPrefs.GetInt("Gem").ToString();
		str += "|";
		str += PlayerPrefs.GetInt("askerattacklevel").ToString();
		str += "|";
		str += PlayerPrefs.GetInt("askerhealthlevel").ToString();
		str += "|";
		str += PlayerPrefs.GetInt("okcuattacklevel").ToString();
		str += "|";
		str += PlayerPrefs.GetInt("okcuhealthlevel").ToString();
		str += "|";
		str += PlayerPrefs.GetInt("tankattacklevel").ToString();
		str += "|";
        str += PlayerPrefs.GetInt("tankhealthlevel").ToString();
        str += "|";
        str += PlayerPrefs.GetInt("sovalyeattacklevel").ToString();
        str += "|";
        str += PlayerPrefs.GetInt("sovalyehealthlevel").ToString();
        str += "|";
        str += PlayerPrefs.GetInt("level", 1).ToString();
		str += "|";
		str += PlayerPrefs.GetInt("Giriskontrol").ToString();

        return str;
	}
	//////////////////////////
	//
	// Data 
	//
	//////////////////////////
	
	void LoadSaveString(string save)
	{
		// If the string has fewer than eleven fields, indexing throws; a non-numeric field makes
		// int.Parse throw.
		string[] strs = save.Split('|');

		// The ten progress fields are applied only when the local Giriskontrol is already 1;
		// Giriskontrol itself is always overwritten from index 10 afterwards.
		if(PlayerPrefs.GetInt("Giriskontrol") == 1)
		{
			PlayerPrefs.SetInt("Gem", int.Parse(strs[0]));
			PlayerPrefs.SetInt("askerattacklevel", int.Parse(strs[1]));
			PlayerPrefs.SetInt("askerhealthlevel", int.Parse(strs[2]));
			PlayerPrefs.SetInt("okcuattacklevel", int.Parse(strs[3]));
			PlayerPrefs.SetInt("okcuhealthlevel", int.Parse(strs[4]));
			PlayerPrefs.SetInt("tankattacklevel", int.Parse(strs[5]));
			PlayerPrefs.SetInt("tankhealthlevel", int.Parse(strs[6]));
            PlayerPrefs.SetInt("sovalyeattacklevel", int.Parse(strs[7]));
            PlayerPrefs.SetInt("sovalyehealthlevel", int.Parse(strs[8]));
            PlayerPrefs.SetInt("level", int.Parse(strs[9]));
		}
		PlayerPrefs.SetInt("Giriskontrol", int.Parse(strs[10]));
	}

	//////////////////////////
	//
	// OPEN SAVE
	//
	//////////////////////////
	public void OpenSave(bool saving)
	{
		// Nothing happens when the user is signed out, so quitting without sign-in writes no cloud
		// save.
		if (Social.localUser.authenticated) {
			// The callback reads this flag to decide between committing and reading, so it is set
			// from this call's own argument when the save opens.
			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution ("DefendTheKing", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, meta) => { isSaving = saving; SaveGameOpened(status, meta); });
		}
	}
	
	void SaveGameOpened(SavedGameRequestStatus status, ISavedGameMetadata meta)
	{
		// On any status other than Success, nothing is read or written.
		if(status ==  SavedGameRequestStatus.Success)
		{
			if(isSaving)
			{
				byte[] data = System.Text.ASCIIEncoding.ASCII.GetBytes(GetSaveString());
				 
				// The description records the local time of the save.
				SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved at" + DateTime.Now.ToString()).Build();
				((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, update, data, SaveUpdate);
				
			}else{
				((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, SaveRead);
			}
		}
	}

	void SaveRead(SavedGameRequestStatus status, byte[] data)
	{
		// A new save holds no data yet, so there is nothing to load.
		if(status ==  SavedGameRequestStatus.Success && data.Length > 0)
		{
			string s = System.Text.ASCIIEncoding.ASCII.GetString(data);

			LoadSaveString(s);

		}
	}

	void SaveUpdate(SavedGameRequestStatus status, ISavedGameMetadata meta)
	{
		Debug.Log(status);
	}
	void OnApplicationQuit () {
        // Quitting opens the save in write mode, which commits the current PlayerPrefs values.
        OpenSave (true);
    }
}
