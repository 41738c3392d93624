/*
 * Runs the main menu: it shows saved worlds, toggles day or night, cycles through five levels,
 * highlights the game mode, and starts a new or saved world. Choices are written to static fields,
 * including those of PauseGUI and balangicPos, which outlive the scene change. Both start paths
 * show the loading overlay, wait 0.2 seconds in a coroutine and then call Load, which imports the
 * map bytes, lights the map and switches to the Game scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class mainMenuManager : MonoBehaviour
{
	public static bool _isNight;

	public static string _selectedLevel = "Village";

	public Sprite[] _time;

	public Image _timeElement;

	public Text _timeDebug;

	public Sprite[] _Level;

	public Image _levelElement;

	private int _levelIndex;

	public string[] _levels;

	public Text _textDebug;

	public static bool _fromNew;

	public static int _gameMode;

	public GameObject _survival;

	public GameObject _creative;

	public Color _sr;

	public Color _cr;

	public GameObject[] _levelItems;

	public CanvasGroup _loadGp;

	private string _selectedWorld;

	public Animator _anim;

	public Image mapicons;

	public Text mapisim;

	private void Start()
	{
		this._selectedWorld = null;
		// A saved world's menu item is shown when the file name equals the item's name. Its game
		// mode is read from the companion file named with a trailing W and passed to SetLabel,
		// which must exist on a receiver or Unity logs an error.
		string[] files = ES2.GetFiles(string.Empty, "*.*");
		foreach (string file in files)
		{
			for (int j = 0; j <= this._levelItems.Length - 1; j++)
			{
				if (file == this._levelItems[j].name)
				{
					int gameMode = ES2.Load<int>(file + "W?tag=_gameMode");
					this._levelItems[j].SetActive(true);
					this._levelItems[j].BroadcastMessage("SetLabel", gameMode, SendMessageOptions.RequireReceiver);
				}
			}
		}
	}

	private void Update()
	{
		if (mainMenuManager._isNight)
		{
			this._timeDebug.text = "NIGHT";
			this._timeElement.sprite = this._time[0];
		}
		else
		{
			this._timeDebug.text = "DAY TIME";
			this._timeElement.sprite = this._time[1];
		}
	}

	public void selectedWorld(string id)
	{
		this._selectedWorld = id;
	}

	public void playSelectedWorld()
	{
		if (this._selectedWorld != null)
		{
			this.Yukle(this._selectedWorld);
			PauseGUI.worldName = this._selectedWorld;
			balangicPos._map = mainMenuManager._selectedLevel;
		}
	}

	public void deleteSelectedWorld()
	{
		if (this._selectedWorld != null)
		{
			ES2.Delete(this._selectedWorld);
			ES2.Delete(this._selectedWorld + "W");
			// GameObject.Find sees only active objects, so the world's menu item must still be
			// shown. Clearing the PlayerPrefs key makes Load treat this name as unsaved.
			GameObject.Find(this._selectedWorld).SetActive(false);
			PlayerPrefs.DeleteKey(this._selectedWorld);
			this._selectedWorld = null;
		}
	}

	public void SetTime()
	{
		mainMenuManager._isNight = !mainMenuManager._isNight;
	}

	public void Lef()
	{
		this._levelIndex--;
		if (this._levelIndex < 0)
		{
			// The index wraps over 0 to 4, so _Level and _levels need at least five entries; from
			// 0 this goes to 4.
			this._levelIndex = 4;
		}
		this._levelElement.sprite = this._Level[this._levelIndex];
		this._textDebug.text = this._levels[this._levelIndex];
		mainMenuManager._selectedLevel = this._levels[this._levelIndex];
	}

	public void Right()
	{
		this._levelIndex++;
		if (this._levelIndex > 4)
		{
			this._levelIndex = 0;
		}
		this._levelElement.sprite = this._Level[this._levelIndex];
		this._textDebug.text = this._levels[this._levelIndex];
		mainMenuManager._selectedLevel = this._levels[this._levelIndex];
	}

	public void CreateWorld()
	{
		balangicPos._map = mainMenuManager._selectedLevel;
		PauseGUI.worldName = mainMenuManager._selectedLevel;
		mainMenuManager._fromNew = true;
		this._loadGp.alpha = 1f;
		this._loadGp.interactable = true;
		this._loadGp.blocksRaycasts = true;
		this.mapicons.sprite = Resources.Load<Sprite>(mainMenuManager._selectedLevel);
		this.mapisim.text = mainMenuManager._selectedLevel;
		this._anim.Play("loading");
		base.StartCoroutine("YeniYukle");
	}

	private System.Collections.IEnumerator YeniYukle()
	{
		yield return new WaitForSeconds(0.2f);
		mainMenuManager.Load(mainMenuManager._selectedLevel);
	}

	public void GameMode(int id)
	{
		mainMenuManager._gameMode = id;
		// The chosen mode's button always gets _sr and the other button gets _cr.
		if (mainMenuManager._gameMode == (int)GameType.GameMode.Creative)
		{
			this._survival.GetComponent<Image>().color = this._cr;
			this._creative.GetComponent<Image>().color = this._sr;
		}
		else
		{
			this._survival.GetComponent<Image>().color = this._sr;
			this._creative.GetComponent<Image>().color = this._cr;
		}
	}

	public void Yukle(string yol)
	{
		this._loadGp.alpha = 1f;
		this._loadGp.interactable = true;
		this._loadGp.blocksRaycasts = true;
		this._anim.Play("loading");
		base.StartCoroutine("YukleSon", yol);
		// The overlay icon and name follow _selectedLevel, not the path being loaded.
		this.mapicons.sprite = Resources.Load<Sprite>(mainMenuManager._selectedLevel);
		this.mapisim.text = mainMenuManager._selectedLevel;
	}

	private System.Collections.IEnumerator YukleSon(string yol)
	{
		// The wait lets the overlay and its animation draw before Load runs the synchronous
		// import.
		yield return new WaitForSeconds(0.2f);
		mainMenuManager.Load(yol);
	}

	private static void Load(string path)
	{
		// Names marked in PlayerPrefs load their bytes from the ES2 save and switch scenes
		// asynchronously. Any other name loads a TextAsset from Resources, which throws if none
		// exists, and switches synchronously. DontDestroyOnLoad keeps the imported BlockSet and
		// Map alive into the Game scene.
		if (PlayerPrefs.GetString(path) == "Yuklendi")
		{
			PauseGUI.worldName = path;
			byte[] bytes = ES2.LoadArray<byte>(path);
			MapLoader.Import(bytes, path);
			BlockSet blockSet = BlockSet.instance;
			Map map = Map.instance;
			UnityEngine.Object.DontDestroyOnLoad(blockSet);
			UnityEngine.Object.DontDestroyOnLoad(map);
			MapLightComputer.ComputeSunLight(SunLightmap.instance, map);
			map.gameObject.AddComponent<RuntimeBuilder>();
			Application.LoadLevelAsync("Game");
		}
		else
		{
			print("Kayit bulunamadi eski sistem çekiliyor!");
			print(path);
			byte[] bytes = Resources.Load<TextAsset>(path).bytes;
			PauseGUI.worldName = path;
			MapLoader.Import(bytes, path);
			BlockSet blockSet = BlockSet.instance;
			Map map = Map.instance;
			UnityEngine.Object.DontDestroyOnLoad(blockSet);
			UnityEngine.Object.DontDestroyOnLoad(map);
			MapLightComputer.ComputeSunLight(SunLightmap.instance, map);
			map.gameObject.AddComponent<RuntimeBuilder>();
			Application.LoadLevel("Game");
		}
	}
}
