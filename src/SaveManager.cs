/*
 * Static entry point for profile saves. Init must run before any other call: it builds the
 * settings object, loads every listed profile into profileList and picks the current one. The
 * backend, file or PlayerPrefs, comes from CrSettings.SaveSystem through the three private create
 * and load helpers. Every get, set, save and load call goes to the current profile, so after
 * loadProfile they all act on the newly chosen profile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveManager
{
    private static SaveSystem.Settings settings;
    private static SaveSystem.Profile currentProfile;
	private static SaveManager instance=null;
	private static SaveSystem.RecordsLocalServer recordsServer;

    static private Dictionary<int, SaveSystem.Profile> profileList;

	public static SaveSystem.RecordsLocalServer RecordsServer{
		get{ return recordsServer;}
	}
	
	public static SaveSystem.Profile CurrentProfile {
	       get{return currentProfile;}
	}

    public static Dictionary<int, SaveSystem.Profile> ProfileList
    {
        get{return profileList;}
    }

    public static void Init()
    {
        // The records server exists only when network features are off; the null check below skips
        // it otherwise.
        if(!CrSettings.EnableNetworkFeature)recordsServer=new SaveSystem.RecordsLocalServer();
        
        profileList=new Dictionary<int, SaveSystem.Profile>();
        settings=createCrSettings();
        Debug.Log(settings.ProfilesID);
        foreach(int id in settings.ProfilesID)
        {
            Debug.Log("ID = "+id);
            SaveSystem.Profile profile=loadCrProfile(id);
            profileList.Add(id, profile);
            if(recordsServer!=null)recordsServer.addProfileData(profile);
        }
        // The Dictionary indexer throws KeyNotFoundException if the stored current id is not among
        // the loaded profiles.
        currentProfile=profileList[settings.CurrentProfileID];
    }

	public static bool FirstStart{
		get {return settings.FirstStart;}
	}

    public static int newProfile(string player_name)
    {
        // settings.addProfile gives the next id (highest id plus one) and saves the id list before
        // the profile's own storage is created.
        int profileID=settings.addProfile();
        SaveSystem.Profile profile=createCrProfile(profileID, player_name);
        profileList.Add(profile.ID, profile);
        return profile.ID;
    }

    public static void loadProfile(int profileID)
    {
        // setCurrent saves the new id, and GameController.Reload then runs against the new
        // profile's data.
        settings.setCurrent(profileID);
        currentProfile=profileList[settings.CurrentProfileID];
		Singleton<GameController>.GetSingleton(false).Reload();
    }

    public static void deleteProfile(int profileID)
    {
        Debug.Log(profileID);
        // Marking the current profile Deleted makes RefreshButton treat it as gone. The coroutine
        // removes the settings entry only once another profile is current, checking every second.
        // It runs on the GameController because StartCoroutine is a MonoBehaviour method and this
        // class is not a MonoBehaviour.
        if(currentProfile.ID == profileID)currentProfile.Deleted=true;
        profileList.Remove(profileID);
		Singleton<GameController>.GetSingleton(false).StartCoroutine(cor_deleteProfile(profileID));
    }

	static IEnumerator cor_deleteProfile(int profileID)
	{
        while(currentProfile.ID == profileID){

            yield return new WaitForSeconds(1);
        }
		settings.deleteProfile(profileID);
		profileList.Remove(profileID);
	}


    public static void renameProfile(int id, string newName)
    {
        profileList[id].rename(newName);
    }

    public static void DeleteKey(string key, bool isProfile=true)
    {
        currentProfile.DeleteValue(key);
    }

	public static void SetString (string key, string value, bool isProfile=true)
	{
	    currentProfile.SetValue(key, value);
	}

	public static void SetFloat (string key, float value)
	{
	    currentProfile.SetValue(key, value);
	}

	public static void SetInt (string key, int value)
	{
	    currentProfile.SetValue(key, value);
	}

	public static float GetFloat (string key, float defValue = 0.0f)
	{
	    return currentProfile.GetValue(key, defValue);
	}

	public static string GetString (string key, string defValue = "")
	{
	    return currentProfile.GetValue(key, defValue);
	}

	public static int GetInt (string key, int defValue = 0)
	{
	    return currentProfile.GetValue(key, defValue);
	}

	public static bool HasKey (string key)
	{
	    return currentProfile.HasValue(key);
	}

	public static void Save<T>(ISaveable<T> saveable)
	{
	    currentProfile.SaveData(saveable);      
	}

	/// <summary>
	/// The base Profile's SaveOneFile does nothing, so this only writes if the backend overrides
	/// it.
	/// </summary>
	public static void SaveAll()
	{
	    currentProfile.SaveOneFile();
	}

	public static T Load<T>(ISaveable<T> saveable)
	{
        return currentProfile.LoadData(saveable);
    }

    public static T Load<T>(string key)
    {
        return currentProfile.LoadData<T>(key);
    }


    /// <summary>
    /// Any setting other than File uses PlayerPrefs storage.
    /// </summary>
    private static SaveSystem.Profile createCrProfile(int id, string player_name)
    {
        if(CrSettings.SaveSystem==CrSettings.TypeSave.File)return SaveSystem.IO.IOProfile.createProfile(id, player_name);
        else return SaveSystem.PPrefs.PlayerPrefsProfile.createProfile(id, player_name);
    }

    private static SaveSystem.Profile loadCrProfile(int id)
    {
        if(CrSettings.SaveSystem==CrSettings.TypeSave.File)return SaveSystem.IO.IOProfile.loadProfile(id);
        else return SaveSystem.PPrefs.PlayerPrefsProfile.loadProfile(id);
    }

    private static SaveSystem.Settings createCrSettings()
    {
        if(CrSettings.SaveSystem==CrSettings.TypeSave.File)return new SaveSystem.IO.IOSettings();
        else return new SaveSystem.PPrefs.PlayerPrefsSettings();
    }
}
