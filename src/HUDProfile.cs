/*
 * Makes a HUD element that opens the profile panel when tapped. Awake starts a coroutine that
 * checks every 0.2 s until the GameController reports initialization. Only then does it register
 * the touch handler and show the first avatar texture, so earlier touches do nothing.
 */
using UnityEngine;
using System.Collections;
using Ravenhill.DataResources;

[RequireComponent(typeof(InputHandler))]
[RequireComponent(typeof(GameStateChangedHandler))]
[RequireComponent(typeof(BoxCollider))]
public class HUDProfile : MonoBehaviour
{
    void Awake()
    {
        StartCoroutine(cor_Init());
    }

    IEnumerator cor_Init()
    {
        while(!Singleton<GameController>.GetSingleton(false).GameInitialized){
            yield return new WaitForSeconds(0.2f);
        }

        GetComponent<InputHandler>().RegisterAction((p)=>OnTouch(p));
        GetComponent<SpriteBase>().SetTex(Res.GetAvaManager().GetTexture(0));
    }
	
    public void OnTouch(Vector2 position){
        // Ignores touches whose raycast hits another object, and opens the panel only when no
        // profile panel is registered.
        if(SceneUtils.MainCameraRaycastName(position) != name)return;
        if(!Game.GetWindowState().ExistWindow(ProfilePanel.PANEL_NAME))
            ProfilePanel.Create(); 
    }
    
	private void OnStatsChanged(Ravenhill.PlayerAPI.PlayerStatsParam param){
    }

}
