/*
 * Keeps a level's placed objects on an integer grid keyed by truncated x then z, and shows only
 * those in a square around the player, reusing hidden instances per prefab name. Awake loads the
 * level's place data. Start restores the saved player state and objects, then runs the first grid
 * refresh. Update repeats that refresh every 1.2 seconds, and LoadGameScene hides and shows cells
 * once the player has moved more than 5 units. Changes to objects are kept per tag in changeObjs
 * and consulted whenever an object is shown. SaveChangeDataObj writes personal data to prefs and
 * hands snapshots to a background thread for the database; Update then rebuilds the grid data once
 * that thread reports success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaceManager : MonoBehaviour {

	/// <summary>
	/// The first PlaceManager to wake becomes the instance, and later ones never replace it;
	/// FlushDataOneDayStart writes through this field rather than through this.
	/// </summary>
	public static PlaceManager instance;
	/// <summary>
	/// Loaded in Awake for the current level; it supplies the spawn point, camera colour, rain and
	/// health settings, and feeds BuildAllThings.
	/// </summary>
	public BasePlace placeData;
	/// <summary>
	/// Player position at the current refresh, cast to int; the cast truncates toward zero, so both
	/// 0.7 and -0.7 fall in cell 0.
	/// </summary>
	private int x;
	private int z;
	/// <summary>
	/// Position of the last refresh that ran; CleanObjs works around it, so it is updated only
	/// after cleaning.
	/// </summary>
	private int lastX;
	private int lastZ;
	/// <summary>
	/// False until the first LoadGameScene builds the grid data and shows every cell.
	/// </summary>
	private bool init;

	/// <summary>
	/// Counts down in Update only while no refresh or rebuild is running, then resets to
	/// clearTimeBetween.
	/// </summary>
	private float clearTime;
	private float clearTimeBetween=1.2f;

	/// <summary>
	/// Starts true so Update waits for the first ShowObjs to finish, and LoadGameScene sets it
	/// again for each refresh; it keeps x and z unchanged while ShowObjs spreads over several
	/// frames. While it is true, AfterSaveReBuildData returns without rebuilding.
	/// </summary>
	private bool cleaning=true;
	/// <summary>
	/// Half-width of the visible square: with x = 50, columns 32 to 68 inclusive are shown, 37 in
	/// all.
	/// </summary>
	private int limitXLong=18;
	private int limitZLong=18;
	public Dictionary<int,Vector3> trapTotals=new Dictionary<int, Vector3> ();

	/// <summary>
	/// Every object's PlaceParam, keyed by cell; BuildAllThings and AddMoveData fill it, and
	/// ShowObjs reads it.
	/// </summary>
	private Dictionary<int,Dictionary<int,List<PlaceParam>>> datas=new Dictionary<int, Dictionary<int, List<PlaceParam>>>();
	/// <summary>
	/// Filled only by the first build; the rebuild after a save passes null for it.
	/// </summary>
	public Dictionary<float,Vector3[]> birdPoints=new Dictionary<float, Vector3[]>();
	/// <summary>
	/// Pool of every instance made, keyed by prefab name; instances are never removed, only hidden
	/// and shown again.
	/// </summary>
	private Dictionary<string,List<BaseWupi>> gameObjs=new Dictionary<string, List<BaseWupi>>();
	/// <summary>
	/// Instances currently placed in each cell; CleanObjs empties cells and ShowObjs refills them.
	/// </summary>
	public Dictionary<int,Dictionary<int,List<BaseWupi>>> showObjs=new Dictionary<int, Dictionary<int, List<BaseWupi>>>();
	/// <summary>
	/// Per object tag: status, day of change, day it may come back, and a new position for moved
	/// objects.
	/// </summary>
	public Dictionary<string,PlaceChange> changeObjs=new Dictionary<string, PlaceChange>();
	/// <summary>
	/// Tags that AddData never shows from the grid.
	/// </summary>
	public List<string> followObjs=new List<string> ();
	//存储我的数据
	public Dictionary<int,PlaceFood> foodHistory=new Dictionary<int, PlaceFood> ();
	/// <summary>
	/// Objects whose non-null GetPlaceSave results go to the database on each save.
	/// </summary>
	public List<BaseWupi> mySaveData=new List<BaseWupi>();
	/// <summary>
	/// Built on the main thread and read by the save thread; SaveChangeDataObj joins the previous
	/// save before it refills this list or needSavetasks.
	/// </summary>
	private List<PlaceSave> myPlaceDatas=new List<PlaceSave>();
	private List<TaskParam> needSavetasks=new List<TaskParam>();
	/// <summary>
	/// An object within 8 units of any of these points is not brought back (IfAwayFromVe3).
	/// </summary>
	public List<Vector3> awayFromHereVe3=new List<Vector3>();
	public List<Vector3> awayFromTrapVe3=new List<Vector3>();
	/// <summary>
	/// Set while AfterSaveReBuildData refills datas, so Update starts no refresh during it.
	/// </summary>
	private bool inSaveCleaning;
	// What the save thread writes: copies taken on the main thread, which goes on changing its own.
	private Dictionary<string,PlaceChange> savingChangeObjs;
	private Dictionary<int,PlaceFood> savingFoodHistory;
	// Set by the save thread once it has written; Update then rebuilds the grid on the main thread.
	private volatile bool saveDone;
	public SqliteUtil sqlUtil;
	// The save still writing, across scenes: the next save and other uses of the database wait for it.
	public static Thread save;
	private void Awake(){
		if (instance == null)
		{
			instance = this;
		}

		// Level 0 means no level is being played; almost every public method returns early for it
		// as well.
		if (GameData.gameLevel == 0) {
			return;
		}
		// An unknown level goes back to the level choice scene without loading place data.
		if (!Constants.sceneInfoMap.ContainsKey (GameData.gameLevel)) {
			SceneManager.LoadScene ("ChoseLevel");
			return;
		}
		clearTime=clearTimeBetween;
		placeData=PlaceUtil.LoadPlaceData (GameData.gameLevel);
	}

	// Use this for initialization
	void Start () {
		
		if (GameData.gameLevel == 0) {
			return;
		}
		if (!Constants.sceneInfoMap.ContainsKey (GameData.gameLevel)) {
			return;
		}
		// Saved data is restored first, so the position passed to the first refresh is the
		// restored or spawn position.
		LoadMyPlaceData ();
		StartCoroutine (LoadGameScene (PeoplePlayer.instance.transform.position));
		PrefabUtil.DestroyHomeMusic ();
	}

	/// <summary>
	/// Marks a tagged object as changed to status today and picks the day it may come back; an
	/// existing entry keeps its type and new position.
	/// </summary>
	public void AddChangeObj(string nameTag,int status,float type){
		if (GameData.gameLevel == 0) {
			return;
		}
		if (changeObjs.ContainsKey (nameTag)) {
			changeObjs [nameTag].beChangeDay = HealthManager.instance.dayNum;
			if (PlaceConstants.flushMap.ContainsKey (type)) {
				int firstDayChange=PlaceConstants.flushMap[type][0];
				// Random.Range with ints excludes its upper bound. With flushMap[type] = {3, 6} on
				// day 25, the range is 3 to 8, capped at 6, so the object may return on day 28 to
				// 31; types without an entry return the next day.
				int dayNum=UnityEngine.Random.Range (firstDayChange, firstDayChange+4+HealthManager.instance.dayNum/10);
				if(dayNum>PlaceConstants.flushMap[type][1])
					dayNum=PlaceConstants.flushMap[type][1];
				changeObjs[nameTag].beRelifeNextDay = HealthManager.instance.dayNum + dayNum;
			} else {
				changeObjs[nameTag].beRelifeNextDay = HealthManager.instance.dayNum + 1;
			}
			changeObjs [nameTag].status = status;
		} else {
			PlaceChange change = new PlaceChange ();
			change.wpType = type;
			change.beChangeDay = HealthManager.instance.dayNum;
			if (PlaceConstants.flushMap.ContainsKey (type)) {
				int firstDayChange=PlaceConstants.flushMap[type][0];
				int dayNum=UnityEngine.Random.Range (firstDayChange, firstDayChange+4+HealthManager.instance.dayNum/10);
				if(dayNum>PlaceConstants.flushMap[type][1])
					dayNum=PlaceConstants.flushMap[type][1];
				change.beRelifeNextDay = HealthManager.instance.dayNum + dayNum;
			} else {
				change.beRelifeNextDay = HealthManager.instance.dayNum + 1;
			}
			change.status = status;
			changeObjs.Add (nameTag, change);
		}
	}

	/// <summary>
	/// Removes the first entry with this tag from the cell containing pos, in both datas and
	/// showObjs; pos must fall in the same cell as when the entry was added. The instance is not
	/// hidden and changeObjs is untouched.
	/// </summary>
	public void RemoveMoveData(string nameTag,Vector3 pos){
		if (GameData.gameLevel == 0) {
			return;
		}
		int x=(int)pos.x;
		int z=(int)pos.z;
		if(!datas.ContainsKey(x)){
			return;
		}
		if(!datas[x].ContainsKey(z)){
			return;
		}
		for (int i = 0; i < datas[x][z].Count; i++) {
			if(datas[x][z][i].wpTag.Equals(nameTag)){
				datas[x][z].RemoveAt(i);
				break;
			}
		}
		if(!showObjs.ContainsKey(x)){
			return;
		}
		if(!showObjs[x].ContainsKey(z)){
			return;
		}
		for (int i = 0; i < showObjs[x][z].Count; i++) {
			if(showObjs[x][z][i].nameTag.Equals(nameTag)){
				showObjs[x][z].RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Registers a placed or moved object in its cell in both maps and records its new position; a
	/// null PlaceParam adds nothing.
	/// </summary>
	public void AddMoveData(BaseWupi baseWupi){
		if (GameData.gameLevel == 0) {
			return;
		}
		PlaceParam pp=baseWupi.GetPlaceParam();
		if(pp==null){
			return;
		}
		int x=(int)pp.pos.x;
		int z=(int)pp.pos.z;
		if(!datas.ContainsKey(x)){
			datas.Add (x, new Dictionary<int, List<PlaceParam>>());
		}
		if(!datas[x].ContainsKey(z)){
			datas[x].Add (z, new List<PlaceParam>());
		}
		datas [x] [z].Add (pp);

		if(!showObjs.ContainsKey(x)){
			showObjs.Add (x, new Dictionary<int, List<BaseWupi>>());
		}
		if(!showObjs[x].ContainsKey(z)){
			showObjs[x].Add (z, new List<BaseWupi>());
		}
		showObjs [x] [z].Add (baseWupi);

		AddChangeObjPos (pp.wpTag, pp.wpType, pp.pos);
	}

	/// <summary>
	/// The comeback day is set to today; an existing entry keeps its status, and a new one gets the
	/// default status.
	/// </summary>
	private void AddChangeObjPos(string nameTag,float type,Vector3 pos){
		if (changeObjs.ContainsKey (nameTag)) {
			changeObjs [nameTag].beChangeDay = HealthManager.instance.dayNum;
			changeObjs[nameTag].beRelifeNextDay =HealthManager.instance.dayNum;
			changeObjs [nameTag].newPos = pos;
		} else {
			PlaceChange change = new PlaceChange ();
			change.wpType = type;
			change.beChangeDay = HealthManager.instance.dayNum;
			change.beRelifeNextDay =HealthManager.instance.dayNum;
			change.newPos = pos;
			changeObjs.Add (nameTag, change);
		}
	}

	// Update is called once per frame
	void Update () {
		if (GameData.gameLevel == 0) {
			return;
		}
		// The flag is cleared before rebuilding, so each successful save leads to at most one
		// rebuild attempt.
		if (saveDone) {
			saveDone = false;
			AfterSaveReBuildData ();
			Debug.Log ("reset data success");
		}
		if (cleaning) {
			return;
		}
		if (inSaveCleaning) {
			return;
		}
		clearTime -= Time.deltaTime;
		if(clearTime<=0){
			clearTime=clearTimeBetween;
			StartCoroutine (LoadGameScene (PeoplePlayer.instance.transform.position));
		}
	}

	/// <summary>
	/// Restores state from prefs in a fixed order: hand items, tools, health, weather and day time,
	/// day number, player and camera position. Then come the database objects and the level's
	/// settings. Each prefs value is a comma list, and a missing or short value is skipped.
	/// </summary>
	private void LoadMyPlaceData(){
		string playerInfoHandThing = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerHandThings,GameData.gameLevel);
		if (playerInfoHandThing != null && !string.Empty.Equals (playerInfoHandThing)) {
			string[] thinges=playerInfoHandThing.Split (',');
			if(thinges.Length>0){
				for (int i = 0; i < thinges.Length; i++) {
					if(thinges[i]!=null&&!string.Empty.Equals(thinges[i])){
						string[] thing=thinges[i].Split (':');
						if(thing.Length>1){
							// Names that are not Wuping members are skipped; a non-numeric count
							// makes Convert.ToInt32 throw.
							if(Enum.IsDefined(typeof(Wuping),thing[0])){
								Wuping wuping = (Wuping)Enum.Parse(typeof(Wuping),thing[0]);
								HandWupingManager.instance.AddHandThing(wuping,Convert.ToInt32(thing[1]));
							}
						}
					}
				}
			}
		}
		string toolInfo = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerTool,GameData.gameLevel);
		bool iffire = false;
		if (toolInfo != null && !string.Empty.Equals (toolInfo)) {
			string[] toolInfos=toolInfo.Split (',');
			if(toolInfos.Length>0){
				for (int i = 0; i < toolInfos.Length; i++) {
					if(toolInfos[i]!=null&&!string.Empty.Equals(toolInfos[i])){
						string[] tool=toolInfos[i].Split (':');
						if(tool.Length>1){
							// These names must match the ones SaveMyPersonalData writes.
							if("ToolKnife".Equals(tool[0])){
								ToolDefaultManager.instance.knife.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolAx".Equals(tool[0])){
								ToolDefaultManager.instance.ax.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolWadiqi".Equals(tool[0])){
								ToolDefaultManager.instance.wadiqi.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolHigh".Equals(tool[0])){
								ToolDefaultManager.instance.highTool.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolFire".Equals(tool[0])){
								iffire=true;
								ToolManager.instance.toolHuoba.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolStone".Equals(tool[0])){
								ToolManager.instance.toolStone.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolZuzi".Equals(tool[0])){
								ToolManager.instance.toolZuzi.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}else if("ToolGong".Equals(tool[0])){
								ToolManager.instance.toolGong.SetSaveDataEnable(Convert.ToInt16(tool[1]));
							}
						}
					}
				}
			}
		}
		// The fire tool is switched on only after every tool has been restored.
		if(iffire){
			ToolManager.instance.SwitchHuoba (1);
		}
		string info = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerHealthInfo,GameData.gameLevel);
		if (info != null && !string.Empty.Equals (info)) {
			string[] infos=info.Split (',');
			if(infos.Length>3){
				HealthManager.instance.ReloadSaveData (Convert.ToSingle (infos [0], CultureInfo.InvariantCulture), Convert.ToSingle (infos [1], CultureInfo.InvariantCulture), Convert.ToSingle (infos [2], CultureInfo.InvariantCulture), Convert.ToSingle (infos [3], CultureInfo.InvariantCulture));
			}
		}

		string weather = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerWeather, GameData.gameLevel);
		if (weather != null && !string.Empty.Equals (weather)) {
			string[] weathers = weather.Split (',');
			if (weathers.Length > 3) {
				// Field order matches the weather string SaveMyPersonalData writes: day type, day
				// time, weather level, weather time.
				WeatherManager.instance.ReloadSaveData (Convert.ToSingle (weathers[2], CultureInfo.InvariantCulture), Convert.ToSingle (weathers[3], CultureInfo.InvariantCulture));
				DayManager.instance.ReloadSaveData (Convert.ToInt16 (weathers[0]), Convert.ToSingle (weathers[1], CultureInfo.InvariantCulture));
			}
		} 
		int dayNum = PrefsUtil.GetGameLevelDay (GameData.gameLevel);
		HealthManager.instance.ReloadDayData (dayNum);
		// Stays false without a saved position, and the spawn point from placeData is used
		// instead.
		bool ifReload=false;
		string placeInfo = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerInfo, GameData.gameLevel);
		if (placeInfo != null && !string.Empty.Equals (placeInfo)) {
			string[] placeInfos=placeInfo.Split (',');
			if(placeInfos.Length>2){
				PeoplePlayer.instance.transform.position = new Vector3 (Convert.ToSingle (placeInfos [0], CultureInfo.InvariantCulture), Convert.ToSingle (placeInfos [1], CultureInfo.InvariantCulture), Convert.ToSingle (placeInfos [2], CultureInfo.InvariantCulture));
				ifReload = true;
			}
		}
		string cameraInfo = PrefsUtil.GetPrefsPlayerInfo (PrefsPlayerInfo.PlayerCamera, GameData.gameLevel);
		if (cameraInfo != null && !string.Empty.Equals (cameraInfo)) {
			string[] cameraInfos=cameraInfo.Split (',');
			if(cameraInfos.Length>2){
				DayManager.instance.transform.position = new Vector3 (Convert.ToSingle (cameraInfos [0], CultureInfo.InvariantCulture), Convert.ToSingle (cameraInfos [1], CultureInfo.InvariantCulture), Convert.ToSingle (cameraInfos [2], CultureInfo.InvariantCulture));
			}
		}
		// Maps item name to prefab name across five tables; Dictionary.Add throws if a name
		// appears in two of them.
		Dictionary<string,string> prefabNamesMap=new Dictionary<string, string> ();
		foreach (KeyValuePair<Wuping,string> pair in Constants.traps) {
			prefabNamesMap.Add (pair.Key.ToString (), pair.Value);
		}
		foreach (KeyValuePair<BuildThing,string> pair in Constants.builds) {
			prefabNamesMap.Add (pair.Key.ToString (), pair.Value);
		}
		foreach (KeyValuePair<Wuping,string> pair in Constants.otherPuts) {
			prefabNamesMap.Add (pair.Key.ToString (), pair.Value);
		}
		foreach (KeyValuePair<Wuping,string> pair in Constants.floorAnimal) {
			prefabNamesMap.Add (pair.Key.ToString (), pair.Value);
		}
		foreach (KeyValuePair<Wuping,string> pair in Constants.waterPuts) {
			prefabNamesMap.Add (pair.Key.ToString (), pair.Value);
		}
		// Each saved object whose name has a prefab is instantiated and restores itself from its
		// record; the others are skipped.
		List<PlaceSave> myWupis = SqliteUtil.ListMySaveingData (GameData.gameLevel);
		for (int i = 0; i < myWupis.Count; i++) {
			if (prefabNamesMap.ContainsKey (myWupis [i].wpName)) {
				GameObject one = PrefabUtil.ProducePrefab (prefabNamesMap [myWupis [i].wpName]);
				one.GetComponent<BaseWupi>().RebuildSaveData(myWupis[i]);
			}
		}
		if (!ifReload) {
			PeoplePlayer.instance.transform.position = placeData.GetPeoplePos ();
		}
		DayManager.instance.SetCameraColor (placeData.GetCameraColor ());

		BuildManager.instance.SetSomeBuildHide (placeData.ListObjCanBuild ());

		PeoplePlayer.instance.ResetSpeed();
		PeoplePlayer.instance.SetHealthCuntValue (placeData.GetHeathCutValue());
		WeatherManager.instance.SetRainProperty (placeData.GetRainPropity ());
		HealthManager.instance.CheckPeopleStatus ();
		if (placeData.GetSceneSound () != null) {
			PrefabUtil.ProducePrefab (placeData.GetSceneSound());
		}
	}

	/// <summary>
	/// Clears datas and refills it through BuildAllThings without bird points. showObjs and the
	/// pool are left as they are, so shown instances stay until their cells are cleaned. In test
	/// mode nothing is rebuilt, as in the first build.
	/// </summary>
	private void AfterSaveReBuildData(){
		if (cleaning) {
			return;
		}
		if (!GameData.testModel) {
			inSaveCleaning = true;
			// Only what the save wrote is dropped; a change made while it was writing stays.
			foreach (string key in savingChangeObjs.Keys) {
				changeObjs.Remove (key);
			}
			datas.Clear ();
			PlaceUtil.BuildAllThings (datas, null, placeData, false);
			inSaveCleaning = false;
		}
	}

	/// <summary>
	/// Refreshes only on the first call or when x or z has moved more than 5 units since the last
	/// refresh. Without a yield before it, the body runs at once in StartCoroutine.
	/// </summary>
	private IEnumerator LoadGameScene(Vector3 pos){
		x = (int)pos.x;
		z = (int)pos.z;
		if (!init || Math.Abs (x - lastX) > 5 || Math.Abs (z - lastZ) > 5) {
			cleaning = true;
			if (!init) {
				//加载建筑物
				if (!GameData.testModel) {
					PlaceUtil.BuildAllThings (datas,birdPoints, placeData,true);
				}
				// The first build shows every cell and makes new instances without looking in the
				// pool.
				StartCoroutine (ShowObjs (0, 0, 0, 0,true,true));
				init = true;

			} else {
				if (lastX != x || lastZ != z) {
					// A move of more than 36 units on either axis leaves the old and new squares
					// apart, so everything is cleaned and shown again.
					if (Math.Abs (lastX - x) > limitXLong * 2 || Math.Abs (lastZ - z) > limitZLong * 2) {
						CleanObjs (0, 0, 0, 0, true);
						StartCoroutine (ShowObjs (0, 0, 0, 0,true,false));
					} else {
						// These work out to max(lastX, x) - 18 and min(lastX, x) + 18, the overlap
						// of the two squares, with no rounding. Example: lastX = 10 and x = 20
						// give minX = 2 and maxX = 28; cells in the overlap are neither cleaned
						// nor re-shown.
						int minX = (lastX + x - limitXLong * 2 + Math.Abs (lastX - x)) / 2;
						int maxX = (lastX + x + limitXLong * 2 - Math.Abs (lastX - x)) / 2;
						int minZ = (lastZ + z - limitZLong * 2 + Math.Abs (lastZ - z)) / 2;
						int maxZ = (lastZ + z + limitZLong * 2 - Math.Abs (lastZ - z)) / 2;
						CleanObjs (minX, maxX, minZ, maxZ, false);
						StartCoroutine (ShowObjs (minX, maxX, minZ, maxZ,false,false));
					}
				}
			}
			lastX = x;
			lastZ = z;
		}
		yield return 0;
	}

	/// <summary>
	/// Goes over the square around lastX and lastZ, outside the overlap unless ifCleanAll. Shown,
	/// non-frozen instances are hidden, and every cell list is emptied, so frozen instances leave
	/// showObjs but stay visible.
	/// </summary>
	private void CleanObjs(int minX,int maxX,int minZ,int maxZ,bool ifCleanAll){
		for (int i = lastX - limitXLong; i <= lastX+limitXLong; i++) {
			if(!showObjs.ContainsKey(i)){
				continue;
			}
			for (int j = lastZ - limitZLong; j <= lastZ + limitZLong; j++) {
				if(!ifCleanAll&&(i>=minX&&i<=maxX&&j>=minZ&&j<=maxZ)){
					continue;
				}
				if(!showObjs[i].ContainsKey(j)){
					continue;
				}
				for (int d = 0; d < showObjs[i][j].Count; d++) {
					if (showObjs [i][j][d].isShow&&!showObjs [i][j][d].isFrozen) {	
						showObjs [i][j][d].BeHidden ();
					}
				}
				showObjs [i][j].Clear ();
			}
		}
	}

	/// <summary>
	/// Fills cells around x and z from datas, waiting one frame after each column that has data.
	/// Clearing cleaning at the end lets Update's timer run again.
	/// </summary>
	private IEnumerator ShowObjs(int minX,int maxX,int minZ,int maxZ,bool ifShowAll,bool isFirstBuild){
		for (int i = x-limitXLong; i <= x+limitXLong; i++) {
			if(!datas.ContainsKey(i)){
				continue;
			}
			for (int j = z - limitZLong; j <= z + limitZLong; j++) {
				if(!ifShowAll&&(i>=minX&&i<=maxX&&j>=minZ&&j<=maxZ)){
					continue;
				}
				if(!datas[i].ContainsKey(j)){
					continue;
				}
				if(!showObjs.ContainsKey(i)){
					showObjs.Add (i,new Dictionary<int, List<BaseWupi>>());
				}
				if(!showObjs[i].ContainsKey(j)){
					showObjs[i].Add (j,new List<BaseWupi>());
				}
				for (int d = 0; d < datas[i][j].Count; d++) {
					AddData (datas [i] [j] [d],isFirstBuild,i,j);
				}
			}
			yield return 0;
		}
		cleaning = false;
		yield return 0;
	}

	/// <summary>
	/// Outside the first build, takes the first pooled instance of the same prefab that is neither
	/// shown nor frozen, and makes a new one only if none is free.
	/// </summary>
	private void AddData(PlaceParam param,bool isFirstBuild,int i,int j){
		if (followObjs.Contains (param.wpTag)) {
			return;
		}
		bool ifNew = true;
		if(!isFirstBuild&&gameObjs.ContainsKey(param.prefabName)){
			for (int d = 0; d < gameObjs[param.prefabName].Count; d++) {
				if(!gameObjs[param.prefabName][d].isShow&&!gameObjs[param.prefabName][d].isFrozen){
					if (changeObjs.ContainsKey (param.wpTag)) {
						// An object with status 1 comes back (status 0) once its day has come,
						// unless it lies within 8 units of a keep-away point. The status found
						// here is written into the PlaceParam held in datas.
						if(changeObjs[param.wpTag].status==1&&changeObjs[param.wpTag].beRelifeNextDay<=HealthManager.instance.dayNum&&IfAwayFromVe3(param.pos)){
							changeObjs[param.wpTag].status=0;
							changeObjs[param.wpTag].beRelifeNextDay=HealthManager.instance.dayNum;
							changeObjs[param.wpTag].beChangeDay=HealthManager.instance.dayNum;
						}
						param.status = changeObjs [param.wpTag].status;
					}
					gameObjs[param.prefabName][d].BeShow (param.pos, param.scale,param.wpTag,param.status,isFirstBuild);
					showObjs [i][j].Add (gameObjs [param.prefabName][d]);
					ifNew = false;
					break;
				}
			}
		}
		if (ifNew) {
			GameObject one = PrefabUtil.ProducePrefab (param.prefabName);
			if (changeObjs.ContainsKey (param.wpTag)) {
				if(changeObjs[param.wpTag].status==1&&changeObjs[param.wpTag].beRelifeNextDay<=HealthManager.instance.dayNum&&IfAwayFromVe3(param.pos)){
					changeObjs[param.wpTag].status=0;
					changeObjs[param.wpTag].beRelifeNextDay=HealthManager.instance.dayNum;
					changeObjs[param.wpTag].beChangeDay=HealthManager.instance.dayNum;
				}
				param.status=changeObjs[param.wpTag].status;
			}
			// wpType is set before BeShow, and the new instance joins both its cell and the pool.
			one.GetComponent<BaseWupi>().wpType=param.wpType;
			one.GetComponent<BaseWupi> ().BeShow (param.pos, param.scale,param.wpTag,param.status,isFirstBuild);
			showObjs [i][j].Add (one.GetComponent<BaseWupi>());
			if(!gameObjs.ContainsKey(param.prefabName)){
				gameObjs.Add (param.prefabName, new List<BaseWupi>());
			}
			gameObjs [param.prefabName].Add (one.GetComponent<BaseWupi>());
		}
	}

	//数据存储
	public void SaveChangeDataObj(){
		if (GameData.gameLevel == 0) {
			return;
		}
		// A level with status 1 moves to status 2 once the day reaches its main task day.
		if (GameData.gameLevel > 0 && PrefsUtil.GetLevelStatus (GameData.gameLevel) == 1) {
			int dayNum=HealthManager.instance.dayNum;
			if(Constants.sceneMainTaskDayMap.ContainsKey(GameData.gameLevel)&&Constants.sceneMainTaskDayMap[GameData.gameLevel]<=dayNum){
				PrefsUtil.SetLevelStatus (GameData.gameLevel, 2);
			}
		}
		// Tasks, personal data and placed objects are gathered on the main thread before the
		// background save starts, once the previous save has finished with its lists.
		if (save != null) {
			// Blocks the main thread until the previous save has finished with the shared lists.
			save.Join ();
		}
		needSavetasks.Clear ();
		needSavetasks=TaskManager.instance.SaveTasksAndChangeUI ();
		SaveMyPersonalData ();
		myPlaceDatas.Clear ();

		for (int i = 0; i < mySaveData.Count; i++) {
			if(mySaveData [i].GetPlaceSave ()!=null){
				myPlaceDatas.Add (mySaveData [i].GetPlaceSave ());
			}
		}
		// Snapshot of changeObjs taken now; AfterSaveReBuildData later removes its keys from
		// changeObjs.
		savingChangeObjs = new Dictionary<string, PlaceChange> (changeObjs);
		// Food history is handed to the save as it is taken, so each save stores only the days
		// added since the last save.
		savingFoodHistory = new Dictionary<int, PlaceFood> (foodHistory);
		foodHistory.Clear ();
		save=new Thread(new ThreadStart(SyncSaveAllData));
		// A background thread does not keep the process running on exit.
		save.IsBackground = true;
		save.Start ();
	}

	/// <summary>
	/// Writes tasks, change data, hidden tasks, placed objects and food history, in that order.
	/// saveDone is set only when all of them succeed, so a failed save triggers no rebuild.
	/// </summary>
	private void SyncSaveAllData(){
		// Any exception during saving is only logged; the connection is closed either way.
		try{
		Debug.Log ("start save");
		SqliteUtil.SaveMyTasks (needSavetasks, GameData.gameLevel);
		GoThreadSaveTask ();
		GoThreadSaveMyPlaceData ();
		Debug.Log ("save success");
		Debug.Log ("changeobjs:" + savingChangeObjs.Count);

		saveDone = true;
		}catch(Exception e){
			Debug.Log (e.Message);
		}finally{
			SqliteUtil.CloseDb ();
		}
	}

	private void GoThreadSaveMyPlaceData(){
		SqliteUtil.SaveingMyData (GameData.gameLevel,myPlaceDatas);
		SqliteUtil.SaveMyFoodHistory (GameData.gameLevel, savingFoodHistory);
	}

	private void GoThreadSaveTask(){
		// An empty snapshot skips the change write, but hidden tasks are saved anyway.
		if (savingChangeObjs.Count > 0) {
			SqliteUtil.SavingChangeData (GameData.gameLevel, savingChangeObjs);
		}
		HideTaskManager.instance.SaveHideTasks ();
	}

	//存储我自己的生活数据，如人的位置，血条等
	private void SaveMyPersonalData(){
		// Writes "Name:count" items joined by commas, skipping zero counts. With A = 2, B = 0 and
		// C = 1 the result is "A:2,,C:1"; LoadMyPlaceData skips the empty entry. If every count is
		// zero, an empty string is stored.
		if (HandWupingManager.instance.handThings.Count > 0) {
			string handStuff = string.Empty;
			int n = 0;
			bool ifNotNone = false;
			foreach (KeyValuePair<Wuping, int> pair in HandWupingManager.instance.handThings) {
				n++;
				if (pair.Value > 0) {
					handStuff=handStuff+pair.Key.ToString () + ":" + pair.Value;
					ifNotNone = true;
				}
				if (n < HandWupingManager.instance.handThings.Count&&ifNotNone) {
					handStuff = handStuff + ",";
				} 
			}
			PrefsUtil.SetPrefsPlayerInfo(PrefsPlayerInfo.PlayerHandThings,GameData.gameLevel,handStuff);
		} else {
			PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerHandThings,GameData.gameLevel,null);
		}

		// Numbers are written with a decimal point whatever the device's culture, as the comma
		// separates them.
		string infos = string.Format (CultureInfo.InvariantCulture, "{0},{1},{2},{3}", HealthManager.instance.myShiwuNum,
			HealthManager.instance.myWaterNum,
			HealthManager.instance.myTiliNum,
			HealthManager.instance.myHealthNum);
		PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerHealthInfo,GameData.gameLevel,infos);

		string weather = string.Format (CultureInfo.InvariantCulture, "{0},{1},{2},{3}", DayManager.instance.currentType, DayManager.instance.currentTime,
			WeatherManager.instance.level, WeatherManager.instance.time);
		PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerWeather,GameData.gameLevel,weather);

		string tools = string.Empty;
		// Only active tools with a count above zero are saved; fire stores its time instead of a
		// count.
		if (ToolDefaultManager.instance.knife.gameObject.activeSelf&&ToolDefaultManager.instance.knife.num>0) {
			tools = tools + "ToolKnife:" + ToolDefaultManager.instance.knife.num + ",";
		}
		if (ToolDefaultManager.instance.ax.gameObject.activeSelf&&ToolDefaultManager.instance.ax.num>0) {
			tools = tools + "ToolAx:" + ToolDefaultManager.instance.ax.num + ",";
		}
		if (ToolDefaultManager.instance.wadiqi.gameObject.activeSelf&&ToolDefaultManager.instance.wadiqi.num>0) {
			tools = tools + "ToolWadiqi:" + ToolDefaultManager.instance.wadiqi.num + ",";
		}
		if (ToolDefaultManager.instance.highTool.gameObject.activeSelf&&ToolDefaultManager.instance.highTool.num>0) {
			tools = tools + "ToolHigh:" + ToolDefaultManager.instance.highTool.num + ",";
		}
		if (ToolManager.instance.toolHuoba.gameObject.activeSelf&&ToolManager.instance.toolHuoba.time>0) {
			tools = tools + "ToolFire:" + ToolManager.instance.toolHuoba.time + ",";
		}
		if (ToolManager.instance.toolStone.gameObject.activeSelf&&ToolManager.instance.toolStone.num>0) {
			tools = tools + "ToolStone:" + ToolManager.instance.toolStone.num + ",";
		}
		if (ToolManager.instance.toolZuzi.gameObject.activeSelf&&ToolManager.instance.toolZuzi.num>0) {
			tools = tools + "ToolZuzi:" + ToolManager.instance.toolZuzi.num + ",";
		}
		// The Gong tool is saved whenever it is active, even with a count of zero.
		if (ToolManager.instance.toolGong.gameObject.activeSelf) {
			tools = tools + "ToolGong:" + ToolManager.instance.toolGong.num + ",";
		}
		// When no tool qualifies, null is stored, as for an empty hand.
		if (!string.Empty.Equals (tools)) {
			tools=tools.TrimEnd (',');
			PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerTool,GameData.gameLevel,tools);
		} else {
			PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerTool,GameData.gameLevel,null);
		}
		// The day number is stored apart from the other values and read back with GetGameLevelDay.
		PrefsUtil.SetGameLevelDay (GameData.gameLevel, HealthManager.instance.dayNum);
		string infosPlace = string.Format (CultureInfo.InvariantCulture, "{0},{1},{2}", PeoplePlayer.instance.transform.position.x, PeoplePlayer.instance.transform.position.y, PeoplePlayer.instance.transform.position.z);
		PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerInfo, GameData.gameLevel, infosPlace);

		string infosCamera = string.Format (CultureInfo.InvariantCulture, "{0},{1},{2}", DayManager.instance.transform.position.x, DayManager.instance.transform.position.y, DayManager.instance.transform.position.z);
		PrefsUtil.SetPrefsPlayerInfo (PrefsPlayerInfo.PlayerCamera, GameData.gameLevel, infosCamera);
	}

	//每天清晨进行的刷新数据
	public void FlushDataOneDayStart(){
		if (GameData.gameLevel == 0) {
			return;
		}
		Dictionary<string,PlaceChange> changeData=SqliteUtil.ListChangeObjCanShowData(GameData.gameLevel);
		if (changeData.Count > 0) {
			foreach (KeyValuePair<string, PlaceChange> pair in changeData) {
				if (!instance.changeObjs.ContainsKey (pair.Key)) {
					instance.changeObjs.Add (pair.Key, pair.Value);
				}
			}
		}
	}
	/// <summary>
	/// Uses 3D distance: a point 7.9 units away returns false, and an empty list returns true.
	/// </summary>
	public bool IfAwayFromVe3(Vector3 pos){
		if (GameData.gameLevel == 0) {
			return true;
		}
		for (int i = 0; i < awayFromHereVe3.Count; i++) {
			if(Vector3.Distance(pos,awayFromHereVe3[i])<8f){
				return false;
			}
		}
		return true;
	}
		
	/// <summary>
	/// Adds to today's totals: type 0 is meat, 1 fruit, 2 co3. Any other type adds nothing, but
	/// still creates today's entry.
	/// </summary>
	public void AddFoodHistory(int foodType,float foodValue){
		if (GameData.gameLevel == 0) {
			return;
		}
		int dayNum=HealthManager.instance.dayNum;
		if (!foodHistory.ContainsKey (dayNum)) {
			foodHistory.Add (dayNum, new PlaceFood ());
		}
		if (foodType == 0) {
			foodHistory [dayNum].meatFoodValue += foodValue;
		} else if (foodType == 1) {
			foodHistory [dayNum].fruitFoodValue += foodValue;
		} else if (foodType == 2) {
			foodHistory [dayNum].co3FoodValue += foodValue;
		}
	}
}
