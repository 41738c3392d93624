using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On each level item of the world list: mainMenuManager sends it the saved world's game mode.
/// </summary>
public class LevelLabel : MonoBehaviour {

	public Text _mode;

	public void SetLabel(int gameMode){
		_mode.text = ((GameType.GameMode)gameMode).ToString();
	}
}
