/*
 * Instantiates screen prefabs by name from pfScreens and tracks the one current screen and its
 * index, returning that screen's caller data when it is destroyed.
 */
using UnityEngine;

public class GenericScreenManager : MonoBehaviour {

	[SerializeField]
	private GameObject[] pfScreens;
	
	private int miScreenIndex;
	
	private GameObject goCurrentScreen;

	public void LoadScreen(string argScreenName) {
		miScreenIndex = GetScreenIndex(argScreenName);
		if(miScreenIndex != -1) {
			goCurrentScreen = Instantiate(pfScreens[miScreenIndex]);
			// Clones would otherwise carry a "(Clone)" suffix; keeping the prefab name lets
			// GetScreenIndex match this instance in SetScreenOnCallBack.
			goCurrentScreen.name = pfScreens[miScreenIndex].name;		
		}
	}
	
	public int GetScreenIndex(string argScreenname) {
		int lIndex = 0;
		int lScreenIndex = -1;
		
		for(lIndex = 0; lIndex < pfScreens.Length; lIndex++) {
			// The first match wins, so duplicate names resolve to the lower index; -1 means not
			// found, and LoadScreen then does nothing.
			if(pfScreens[lIndex].name == argScreenname) {
				lScreenIndex = lIndex;
				break;
			}
		}
		return lScreenIndex;
	}
	
	public string CloseCurrentScreen() {
		string lReturnString = goCurrentScreen.GetComponent<BaseGUI>().MsDataForCaller;
		miScreenIndex = -1;
		Destroy(goCurrentScreen);
		return lReturnString;
	}

	public int GetCurrentScreenIndex() {
		return miScreenIndex;
	}
	
	public GameObject GetCurrentScreen() {
		return goCurrentScreen;
	}
	
	public string GetScreenName(int argScreenIndex)
	{
		return pfScreens[argScreenIndex].name;
	}
	
	public void SetScreenOnCallBack(GameObject argcbScreen) {
		goCurrentScreen = argcbScreen;
		miScreenIndex =  GetScreenIndex(goCurrentScreen.name);
	}
}
