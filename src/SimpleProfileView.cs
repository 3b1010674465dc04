/*
 * Profile slot that shows its name in a SpriteText. Init stores the callback, sets the id and
 * name, and wires the button to report presses.
 */
using System;
using UnityEngine;

public class SimpleProfileView:ProfileView
{	
    public SpriteText textProfile;
	string nameProfile;

	public override void Init(int id, string nameProfile,  Action<int> isActiveAct)
	{
	    isActive=isActiveAct;
	    refresh(id, nameProfile);
        profileButton.SetValueChangedDelegate(OnButton);
	}
	
	public override void refresh(int id, string newName)
	{
		this.id=id;
		this.nameProfile=newName;
		textProfile.Text=nameProfile;
	}

	public void OnButton(IUIObject btn)
	{
	    isActive(id);
	}
}
