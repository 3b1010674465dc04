/*
 * Runs the profile selection panel: its slots show the save profiles, and its buttons load,
 * create, rename or delete the selected one through SaveManager. Create instantiates the prefab,
 * Init fills the slots, and Show registers the window and plays the entry transition. Hide
 * unregisters the window and destroys the object once the dismiss transition ends. currentView is
 * the highlighted slot, and RefreshButton rebuilds the button set from its id whenever the
 * selection or the profile list changes. After the current or the last profile is deleted,
 * closeVisible stays false, hiding the close button until a load sets it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Ravenhill.DataResources;

public class ProfilePanel : Singleton<ProfilePanel>, IPanel, IHudPanel<object>
{
	public const string PANEL_NAME="PROFILE_PANEL";
	public UIButton renameButton;
	public UIButton loadButton;
	public UIButton deleteButton;
	public UIButton closeButton;
	/// <summary>
	/// A fixed set of slots assigned in the inspector; profiles beyond the slot count get no slot.
	/// </summary>
	[SerializeField]
	private ProfileView[]	 profileViews;
	/// <summary>
	/// The highlighted slot; load, rename and delete all act on its id.
	/// </summary>
	private ProfileView currentView;
	/// <summary>
	/// Read by RefreshButton to show or hide the close button.
	/// </summary>
	private bool closeVisible=true;
	
	/// <summary>
	/// Background overlay, created in Show and destroyed in Hide's completion delegate.
	/// </summary>
	private DarkTextureManager dark = new DarkTextureManager();
	
	/// <summary>
	/// Fills the view slots in dictionary key order. Extra slots get ids -1, -2 and so on by slot
	/// index.
	/// </summary>
	public void Init(object initData)
	{
		closeButton.SetValueChangedDelegate(onClose);

	    Dictionary<int,SaveSystem.Profile> profileList = SaveManager.ProfileList;
        List<int> profileKeys = new List<int>(profileList.Keys);

        // With profile keys 1 and 3 and four slots, the slot ids become 1, 3, -3 and -4. A
        // negative id marks an empty slot, which RefreshButton turns into a create action.
        int j=0;
        foreach(ProfileView pview in profileViews)
        {
            if(j<profileKeys.Count){
                pview.Init(profileKeys[j], profileList[profileKeys[j]].Name, setActive);
                if(profileKeys[j]==SaveManager.CurrentProfile.ID)
                    currentView=pview;
            } else {
                pview.Init(-j-1, string.Empty, setActive);
            }
            j++;
        }
        
        deleteButton.SetValueChangedDelegate(onDelete);
		deleteButton.Text=Localization.GetText("Loc_ProfilePanel_deleteButton");

		renameButton.SetValueChangedDelegate(onRename);
		renameButton.Text=Localization.GetText("Loc_ProfilePanel_renameButton");
		
		// Highlights the current profile's slot and sets up its buttons before the player selects
		// anything.
		RefreshButton(SaveManager.CurrentProfile.ID);
	}

	public void Show(Action completeAction)
	{
		// This window name is what HUDProfile checks so that it does not open a second panel.
		Game.GetWindowState().AddWindow(ProfilePanel.PANEL_NAME);
		dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z+1));
		
		// The callback runs from the transition delegate, so it fires when the transition ends,
		// not at once.
		GetComponent<UIPanel>().AddTempTransitionDelegate((p,t)=>
                                                          {
                                                              if(completeAction!=null)completeAction();
                                                          });

        // The sound manager is optional; with none, the panel opens silently.
        if(Singleton<SoundManager>.GetSingleton(false))Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();

        GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}

	public void Hide(Action<object> completeAction)
	{
        // Removing the window, dropping the overlay and destroying the object all wait for the
        // dismiss transition to end. completeAction receives null.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p,t)=>
                                                       {
                                                           Game.GetWindowState().RemoveWindow(ProfilePanel.PANEL_NAME);
                                                           dark.Destroy();
                                                           if (completeAction!=null) completeAction(null);
                                                           Destroy(gameObject);
                                                       });

        if(Singleton<SoundManager>.GetSingleton(false))Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();

	    GetComponent<UIPanel>().StartTransition("Dismiss Forward");

	}

	
	/// <summary>
	/// Resets the old slot to white before switching. If no slot carries the id, currentView stays
	/// the same. RefreshButton then turns the chosen slot yellow.
	/// </summary>
	private void setActive(int id)
	{
	    currentView.profileButton.GetComponent<UIButton>().SetColor(Color.white);
	    foreach(ProfileView pview in profileViews)
	    {
            if(pview.id==id)
                currentView=pview;
	    }
        RefreshButton(id); 
	}

	/// <summary>
	/// Three cases. The current profile, if not marked deleted, shows only rename and delete. Any
	/// other non-negative id also shows load, wired to onLoad. A negative id is an empty slot: only
	/// load shows, relabelled and wired to onCreate.
	/// </summary>
	private void RefreshButton(int id)
	{
        currentView.profileButton.GetComponent<UIButton>().SetColor(Color.yellow);

        if(id==SaveManager.CurrentProfile.ID&&!SaveManager.CurrentProfile.Deleted)
        {
            loadButton.gameObject.SetActive(false);
            renameButton.gameObject.SetActive(true);
            deleteButton.gameObject.SetActive(true);
        }else if(id>=0){
            loadButton.gameObject.SetActive(true);
            renameButton.gameObject.SetActive(true);
            deleteButton.gameObject.SetActive(true);
            loadButton.SetValueChangedDelegate(onLoad);
			loadButton.Text=Localization.GetText("Loc_ProfilePanel_loadButton");
        } else {
            loadButton.gameObject.SetActive(true);
            renameButton.gameObject.SetActive(false);
            deleteButton.gameObject.SetActive(false);
            loadButton.SetValueChangedDelegate(onCreate);
			loadButton.Text=Localization.GetText("Loc_ProfilePanel_createButton");
        }
        if(closeVisible){
            closeButton.gameObject.SetActive(true);
        }else{
            closeButton.gameObject.SetActive(false);
        }
	}

	private void onCreate(IUIObject btn)
	{
        Debug.Log("Create Profile");
		// The entered name comes back through createComplete as CompleteData; the InputData
		// callback is null.
		InputNameDialog.Create(new InputData(null, string.Empty), createComplete, false);
	}

	private void onLoad(IUIObject btn)
	{
        Debug.Log("Load Profile");
        // loadProfile switches the current profile and reloads the GameController before the panel
        // hides.
        SaveManager.loadProfile(currentView.id);
        closeVisible=true;
        Hide(null);
        
	}

	private void onRename(IUIObject btn)
	{
        Debug.Log("Rename Profile");
		InputNameDialog.Create(new InputData(null, string.Empty), renameComplete, false);
	}
	
	private void onDelete(IUIObject btn)
	{
        Debug.Log("Delete Profile");
		InfoIconDialogYesNo.Data data=new InfoIconDialogYesNo.Data();
		data.Title = Localization.GetText("Loc_DeletePanel_Title");
		data.Message = Localization.GetText("Loc_DeletePanel_Message");
		data.PositiveButtonTitle = Localization.GetText("Loc_DeletePanel_okButton");
		data.NegativeButtonTitle = Localization.GetText("Loc_DeletePanel_closeButton");
		data.PositiveAction = deleteComplete;
		data.Icon=Res.GetAvaManager().GetTexture(0);
		InfoIconDialogYesNo.Create(data);
	}

	private void onClose(IUIObject btn)
	{
        Hide(null);
	}

	private void createComplete(object completeData)
	{
	    string name=(completeData as CompleteData).name;
	    Debug.Log("create new profile "+name);
	    int profileID=SaveManager.newProfile(name);
	    // The new profile takes over the selected slot, normally the empty one that started the
	    // create. RefreshButton then treats it as an existing profile.
	    currentView.refresh(profileID, name);
	    RefreshButton(profileID);
	}

	private void renameComplete(object completeData)
	{
	    string name=(completeData as CompleteData).name;
	    Debug.Log("rename profile "+name);
	    SaveManager.renameProfile(currentView.id, name);
        // The player stats get the new name as well as the save record.
        Game.GetPlayerStats().SetName(name);
	    currentView.refresh(currentView.id, name);
	}

	private void deleteComplete()
	{
	    // Deleting the current profile or the only profile hides the close button. When it is the
	    // only one, a name dialog also opens so a replacement is created.
	    if(currentView.id==SaveManager.CurrentProfile.ID||SaveManager.ProfileList.Count==1){
	        if(SaveManager.ProfileList.Count==1){
	            InputNameDialog.Create(new InputData(null, string.Empty), createComplete, true);
	        }
	        closeVisible=false;
	    }
	    // The slots are then rebuilt the same way Init builds them, so the ids shift: with keys 1,
	    // 2 and 3, deleting 2 leaves slots 1, 3, -3 and -4.
	    SaveManager.deleteProfile(currentView.id);
        currentView.profileButton.GetComponent<UIButton>().SetColor(Color.white);

	    Dictionary<int,SaveSystem.Profile> profileList = SaveManager.ProfileList;
        List<int> profileKeys = new List<int>(profileList.Keys);

        int j=0;
        foreach(ProfileView pview in profileViews)
        {
            if(j<profileKeys.Count){
                pview.Init(profileKeys[j], profileList[profileKeys[j]].Name, setActive);
                if(profileKeys[j]==SaveManager.CurrentProfile.ID)
                    currentView=pview;
            } else {
                pview.Init(-j-1, string.Empty, setActive);
            }
            j++;
        }

        RefreshButton(currentView.id);
	}

	/// <summary>
	/// Instantiates the panel at z -30, calls Init with null (the argument is unused) and shows it
	/// without a callback.
	/// </summary>
	public static void Create(){
	    GameObject obj=(GameObject)Instantiate(PrefabsHolder.GetAvatarPanelPrefab(), new Vector3(0, 0, -30), Quaternion.identity);
	    obj.GetComponent<ProfilePanel>().Init(null);
	    obj.GetComponent<ProfilePanel>().Show(null);
	}

}
