/*
 * Base profile slot: keeps its button and profile id, and passes each press to a callback with
 * that id.
 */
using UnityEngine;
using System;

public abstract class ProfileView : MonoBehaviour {
	public UIButton profileButton;
	protected Action<int> isActive;
	public int id;

	public abstract void Init(int id, string nameProfile, Action<int> isActiveAct);
	public abstract void refresh(int id, string newName);

	public void OnButton(IUIObject btn)
	{
		isActive(id);
	}
}
