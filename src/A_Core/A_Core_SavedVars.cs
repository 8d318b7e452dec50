/*
 * Keeps the game's save state in memory and stores it through ES2 in two files. A core file holds
 * the save-pack version, the next-data list and the achievement stats. An ingame file holds the
 * player, inventory, world and quest data; its path sits in SAVE_GAME_CURENT and switches between
 * the main game, scenario and creative-mode files. Awake builds every path and collects the world
 * IDs, StartLoadData loads or creates the core file and then loads or wipes the ingame file, and
 * SAVE writes them back. Deleting ingame data also removes uConstruct scene saves, resets the
 * in-memory fields and updates the main menu's continue button.
 */
using uConstruct.Core.Saving;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A_Game;



namespace A_Core
{



	/// <summary>
	/// Contents of the core file; LoadCoreData and SaveCoreData move both fields as a whole.
	/// </summary>
	[System.Serializable]
	public class A_SavedVarsCore
	{
		/// <summary>
		/// Overwritten from the core file on load, and raised to CurrentOKSavePackVersion by
		/// UpdateCoreSaveData whenever a main menu exists.
		/// </summary>
		public int SAVE_SavePackVersion = 1;

		[Header(" - Next Data")]
		public List<A_SavedVarsNextValues> SAVE_NextData = new List<A_SavedVarsNextValues>();

	}

	/// <summary>
	/// One achievement entry; the list lives in SAVE_ACHI_STATS and goes into the core file, not
	/// the ingame file.
	/// </summary>
	[System.Serializable]
	public class A_SavedVarsAchi
	{
		public SteamState _achi;
		public int _value;
	}

	/// <summary>
	/// Entry of CORE.SAVE_NextData, read and written only as part of the whole list in the core
	/// file.
	/// </summary>
	[System.Serializable]
	public class A_SavedVarsNextValues
	{
		public A_SavedVarsNextTypes SAVE_Type;
		public int SAVE_ID;
		public string SAVE_Values;
	}



	public class A_Core_SavedVars : MonoBehaviour { //INSTANCE


		[Header("Setup")]
		public bool Debuging;
		public string GameVersion;
		/// <summary>
		/// A core file whose stored version is lower than this makes StartLoadData delete the
		/// ingame save with reason 1.
		/// </summary>
		public int CurrentOKSavePackVersion;
		public string SaveFilePrefix = "SaveData";
		public string SaveFileFolder = "Saves";
		/// <summary>
		/// Supplies the game setup, main menu, demo flag and zone setup; it must be assigned before
		/// Awake, which reads its world list.
		/// </summary>
		public A_Core_Options OPTIONS;



		public bool Saving;	// used for check visual, if saved already (playe some visual)
		public bool SaveContainsGameData;	//check if exist saved game data - used fo check on btn Prepare Main, if we want New game or run prepared special Saved Game
		/// <summary>
		/// Chooses which uConstruct scene saves DeleteIngameData removes: only _scenarioID when
		/// true, every main world ID otherwise.
		/// </summary>
		public bool _itsScenario;	// true if playing some scenario

		public int _scenarioID;
		public int _scenarioQuest;
		[Header("Runtime")]
		public string SAVE_GAME_CURENT = "";



		[Header("Island From Code")]
		public bool IslandFromCode;	//if company use some key code to get island (a lot of islands)
		public string IslandCode = "";





		/// <summary>
		/// These starting values are only suffixes; Awake replaces every file name with
		/// folder/prefix paths, e.g. "Saves/SaveData_core" with the default folder and prefix.
		/// </summary>
		private string SAVE_CORE_FILENAME = "_core";
		private string SAVE_MAINGAME_FILENAME = "_game";
		/// <summary>
		/// World IDs taken from the game setup in Awake; main-game deletes remove the uConstruct
		/// saves of each one.
		/// </summary>
		private List<int> _mainSceneIDs = new List<int>();

		private string SAVE_CREATIVEMODE_00_FILENAME = "_gameCreativeMode00";
		private string SAVE_CREATIVEMODE_01_FILENAME = "_gameCreativeMode01";


		private string SAVE_SCENARIO_00_FILENAME = "_gameScenario00";
		private string SAVE_SCENARIO_01_FILENAME = "_gameScenario01";
		private string SAVE_SCENARIO_02_FILENAME = "_gameScenario02";





		[Header("Core Save Data")]
		public A_SavedVarsCore CORE;

		//GAME CORE DATA
		[System.NonSerialized]	public string SAVE_GameVersion;
		[System.NonSerialized]	public string SAVE_SavedTime;

		/// <summary>
		/// Stored in the core file, so it survives deletion of the ingame file.
		/// </summary>
		[System.NonSerialized]	public List<A_SavedVarsAchi> SAVE_ACHI_STATS = new List<A_SavedVarsAchi>();






		[Header("Ingame Save Data")]
		public bool SAVE_NewGame = true;
		public int SAVE_WORLD_ID = 1;	// for first IN Game LOAD btn - after run game, we want to know, on what X ID we are = special for actual version, becouse we dont have "roads" between islands (future funcionality)


		[Header(" - Player")]
		public int SAVE_PlayerCoins;
		public Vector3 SAVE_PL_pos = new Vector3(0,0,0);
		public int SAVE_DIFICULTY;

		[Header(" - Player Inventories")]
		public List<A_Game.A_ItemData> SAVE_PL_BackPack = new List<A_Game.A_ItemData>();
		public List<A_Game.A_ItemData> SAVE_PL_Bank = new List<A_Game.A_ItemData>();
		public List<A_Game.A_ItemData> SAVE_PL_MailBox = new List<A_Game.A_ItemData>();
		public List<A_Game.A_ItemData> SAVE_PL_GlobalResources = new List<A_Game.A_ItemData>();	//not use now
		public List<A_Game.A_ActualWeaponsList> SAVE_PL_WeaponsList = new List<A_Game.A_ActualWeaponsList>();
		public List<A_Game.A_ItemData> SAVE_PL_AmmoList = new List<A_Game.A_ItemData>();
		public List<A_Game.A_ItemData> SAVE_PL_EquipmentList = new List<A_Game.A_ItemData>();

		[Header(" - Stats")]
		public A_Game.A_PlayerBaseSkills SAVE_SKILLS;
		public A_Game.A_PlayerOutpostMaterials SAVE_MATERIALS;
		public int SAVE_PL_LastWeaponSlot;



		[Header(" - Carss")]
		public List<A_Game.A_GarageSlots> SAVE_CARS = new List<A_Game.A_GarageSlots>();


		[Header(" - World Props")]
		public List<A_Game.A_WorldObjectProps> SAVE_WORLD_PROPS = new List<A_Game.A_WorldObjectProps>();


		[Header(" - Quests")]
		public List<A_Game.A_QuestData> SAVE_QUESTS_DATA = new List<A_Game.A_QuestData>();
		public List<int> SAVE_QUESTS_DATA_DONE = new List<int>();


		[Header(" - Weather")]
		public int SAVE_Day;
		public float SAVE_Hours;
		public int SAVE_SurviveDays;


		[Header(" - World Cut Trees")]
		public List<A_Game.A_WorldCutTrees> SAVE_WORLD_CUT_TREES = new List<A_Game.A_WorldCutTrees>();

		[Header(" - Visited Sectors")]
		public List<A_Game.A_WorldSectorDataSAVE> SAVE_SECTORS = new List<A_Game.A_WorldSectorDataSAVE>();

		[Header(" - World POIs progress (POIs, Base)")]
		public List<A_Game.A_WorldPOIDataForSave> SAVE_WORLD_POIS_DATA = new List<A_Game.A_WorldPOIDataForSave>();
		/// <summary>
		/// Excluded from Unity serialization, yet saved and loaded with the ingame file like the
		/// other lists.
		/// </summary>
		[System.NonSerialized] public List<A_Game.A_WorldMapIconsSaveData> SAVE_WORLD_MAP_ICONS = new List<A_Game.A_WorldMapIconsSaveData>();






		//#####################################################################################################################
		//#####################################################################################################################
		//#####################################################################################################################


		private void Awake(){
			// Paths are built once here, so SaveFileFolder and SaveFilePrefix must hold their
			// final values before Awake runs.
			SAVE_CORE_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_core";
			SAVE_MAINGAME_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_game";
			SAVE_SCENARIO_00_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_gameScenario00";
			SAVE_SCENARIO_01_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_gameScenario01";
			SAVE_SCENARIO_02_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_gameScenario02";
			SAVE_CREATIVEMODE_00_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_gameCreativeMode00";
			SAVE_CREATIVEMODE_01_FILENAME = SaveFileFolder+"/"+SaveFilePrefix+"_gameCreativeMode01";

			SAVE_GAME_CURENT = SAVE_MAINGAME_FILENAME;
			foreach(A_Game.SO_GameWorlds _w in OPTIONS.GAME_SETUP.GAME_WORLDS){
				_mainSceneIDs.Add(_w.WORLD_ID);
			}
		}



		/// <summary>
		/// Loads or creates the core file first. In a demo build it wipes the ingame save and
		/// stops; with an older save-pack version it wipes the ingame save, rewrites the core file
		/// with the current version and then checks the ingame file; otherwise it checks the ingame
		/// file directly.
		/// </summary>
		public void StartLoadData(){
			if(Debuging){
				Debug.Log("-------------- <color=yellow>CALL LOAD DATA</color> ----------------"); 
			} 

			if(CheckCoreData()){
				if(OPTIONS.DEMO){	// want to delete ingame data, if we have save
					DeleteIngameData(7);
					return;
				}else{
					if(CORE.SAVE_SavePackVersion < CurrentOKSavePackVersion){
						// Both calls return true, so CheckIngameData always runs here; the ingame
						// file was just deleted, so it hides the continue button.
						if( DeleteIngameData(1) && SaveCoreData() ){	//DeleteIngameData(1); = wrong data in save
							CheckIngameData();
						}
						
					}else{
						CheckIngameData();
					}
				}
			}
		}



		/// <summary>
		/// Reads the current ingame file directly, with no core or version check; false means the
		/// file lacked the coins tag and was deleted as corrupted.
		/// </summary>
		public bool LoadInGameInstant(){
			return LoadIngameData();
		}  






		/// <summary>
		/// An existing core file is loaded; a missing one is first written from the in-memory
		/// values and then read back, so CORE always reflects the file afterwards.
		/// </summary>
		private bool CheckCoreData(){	//no save at all
			if(ES2.Exists(SAVE_CORE_FILENAME)) {
				// the file exists!
				if(LoadCoreData()){
					return true;
				}
			}else{
				// no file
				if(SaveCoreData() && LoadCoreData()){
					return true;
				}
			}
			return false;
		}







		private bool LoadCoreData(){
			if(Debuging){
				Debug.Log("<color=yellow>Load</color> core"); 
			} 

			using (ES2Reader reader = ES2Reader.Create(SAVE_CORE_FILENAME)) {

				// Tag names here must match the ones SaveCoreData writes.
				CORE.SAVE_SavePackVersion = reader.Read<int>("SAVE_SavePackVersion");

				CORE.SAVE_NextData = reader.ReadList<A_SavedVarsNextValues>("SAVE_NextData");

				SAVE_ACHI_STATS = reader.ReadList<A_SavedVarsAchi>("SAVE_ACHI_STATS");


				reader.Dispose();
			}
			return true;
		}






		/// <summary>
		/// Stamps the version through UpdateCoreSaveData before writing; it returns true whether or
		/// not the write branch ran.
		/// </summary>
		private bool SaveCoreData(){
			if(Debuging){
				Debug.Log("<color=green>Save</color> core"); 
			} 

			if(UpdateCoreSaveData()){
				using (ES2Writer writer = ES2Writer.Create(SAVE_CORE_FILENAME)) {

					writer.Write(CORE.SAVE_SavePackVersion, "SAVE_SavePackVersion");

					writer.Write(CORE.SAVE_NextData, "SAVE_NextData");


					writer.Write(SAVE_ACHI_STATS, "SAVE_ACHI_STATS");


					writer.Save();
					writer.Dispose();
				}
			}
			return true;
		}


		/// <summary>
		/// Outside the main menu (MAIN_MENU null) the loaded version is kept, so only saves made
		/// from the menu raise it.
		/// </summary>
		public bool UpdateCoreSaveData(){
			//checking data validity with this core version
			// if this is not part, then main menu is null
			if(OPTIONS.MAIN_MENU != null){
				CORE.SAVE_SavePackVersion = CurrentOKSavePackVersion;

			}
			
			return true;
		}







		/// <summary>
		/// The ID only picks the log text and reaches CleanIngameData, where ID 2 keeps the coins.
		/// Order: delete the file, hide the continue button, delete the uConstruct scene saves,
		/// reset the in-memory data.
		/// </summary>
		public bool DeleteIngameData(int delID){ //for example on you click New Game, and you have some ingame data
			string _toConsole = "nezname";

			if(delID == 1){	_toConsole = "CORE.SAVE_SavePackVersion < CurrentOKSavePackVersion"; }
			if(delID == 2){	_toConsole = "SAVE_CurIsland == 0";	}
			if(delID == 3){	_toConsole = "BTN_LoadNextIslandMenuBtnClick()";	}
			if(delID == 4){	_toConsole = "GAME OVER - BTN_GameOverBackToMainMenuBtnClick()";	}
			if(delID == 5){	_toConsole = "NEW GAME";	}
			if(delID == 6){	_toConsole = "Corrupted saved game data";	}
			if(delID == 7){	_toConsole = "Demo version";	}
			if(delID == 99){	_toConsole = "Swap Files Data (main game & to Scenario)";	}



			Debug.Log("<color=red>Delete</color> ingame FROM: "+_toConsole); 


			if(ES2.Exists(SAVE_GAME_CURENT)) {
				ES2.Delete(SAVE_GAME_CURENT);
			}

			if(OPTIONS.MAIN_MENU != null){
				OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.interactable = false;
				OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.gameObject.SetActive(false);
				OPTIONS.MAIN_MENU.UI.MM_MAIN_BTN.Select();
			}
			

			// A scenario removes only its own scene saves; the main game removes those of every
			// world ID gathered in Awake.
			if(_itsScenario){
				UCSavingManager.DeleteSceneSaves(_scenarioID);
			}else{
				foreach(int _sID in _mainSceneIDs){
					UCSavingManager.DeleteSceneSaves(_sID);
				}
			}



			return CleanIngameData(delID);
		}







		/// <summary>
		/// Resets position, time, props, quests, trees, sectors, POIs and map icons; inventories,
		/// cars, skills, materials, world ID and SAVE_NewGame are left as they are.
		/// </summary>
		private bool CleanIngameData(int delID){
			if(delID != 2){
				SAVE_PlayerCoins = 0;
			}

			SAVE_PL_pos = new Vector3(0,0,0);

			SAVE_Day = 0;
			SAVE_Hours = 0f;
			SAVE_SurviveDays = 0;

			SAVE_WORLD_PROPS.Clear();

			SAVE_QUESTS_DATA.Clear();
			SAVE_QUESTS_DATA_DONE.Clear();

			SAVE_WORLD_CUT_TREES.Clear();
			SAVE_SECTORS.Clear();

			SAVE_WORLD_POIS_DATA.Clear();
			SAVE_WORLD_MAP_ICONS.Clear();

			return true;
		}















		/// <summary>
		/// When no file exists, OPTIONS.MAIN_MENU must be set, because the continue button is
		/// reached through it without a check.
		/// </summary>
		public void CheckIngameData(){	//no save at all
			if(ES2.Exists(SAVE_GAME_CURENT)) {
				// the file exists!
				LoadIngameData();

			}else{
				// no file
				OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.interactable = false;
				OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.gameObject.SetActive(false);	
			}
		}







		//LOAD INGAME DATA
		private bool LoadIngameData(){
			// Reads each tag written by SaveIngameData; the coins tag is checked before any player
			// data is read.
			if(Debuging){
				Debug.Log("<color=yellow>Load - "+SAVE_GAME_CURENT+"</color> ingame"); 
			} 

			using (ES2Reader reader = ES2Reader.Create(SAVE_GAME_CURENT)) {
				SAVE_NewGame =  reader.Read<bool>("SAVE_NewGame");

					SAVE_GameVersion = reader.Read<string>("SAVE_GameVersion");
					SAVE_SavedTime = reader.Read<string>("SAVE_SavedTime");

					// SaveIngameData(false) writes only the new-game flag, version and time, so
					// such a file lacks this tag and is deleted here as corrupted (reason 6).
					if(!reader.TagExists("SAVE_PlayerCoins")){
						reader.Dispose();
						DeleteIngameData(6);
						return false;
					}

					SAVE_PlayerCoins = reader.Read<int>("SAVE_PlayerCoins");
					SAVE_PL_pos = reader.Read<Vector3>("SAVE_PL_pos");

					SAVE_SKILLS = reader.Read<A_PlayerBaseSkills>("SAVE_SKILLS");

					SAVE_Day = reader.Read<int>("SAVE_Day");
					SAVE_SurviveDays = reader.Read<int>("SAVE_SurviveDays");
					SAVE_Hours = reader.Read<float>("SAVE_Hours");



					if(reader.TagExists("SAVE_WORLD_ID")){	// a save from the dev zone or a long trip keeps the world it had
						SAVE_WORLD_ID =  reader.Read<int>("SAVE_WORLD_ID");
					}


				// These tags are read without an existence check, since SaveIngameData writes them
				// in the same branch as the coins.
				SAVE_PL_BackPack = reader.ReadList<A_ItemData>("SAVE_PL_BackPack");
				SAVE_PL_Bank = reader.ReadList<A_ItemData>("SAVE_PL_Bank");
				SAVE_PL_MailBox = reader.ReadList<A_ItemData>("SAVE_PL_MailBox");
				SAVE_PL_GlobalResources = reader.ReadList<A_ItemData>("SAVE_PL_GlobalResources");
				SAVE_PL_LastWeaponSlot =  reader.Read<int>("SAVE_PL_LastWeaponSlot");
				SAVE_PL_WeaponsList = reader.ReadList<A_ActualWeaponsList>("SAVE_PL_WeaponsList");
				SAVE_PL_AmmoList = reader.ReadList<A_ItemData>("SAVE_PL_AmmoList");
				SAVE_PL_EquipmentList = reader.ReadList<A_ItemData>("SAVE_PL_EquipmentList");


				SAVE_CARS = reader.ReadList<A_GarageSlots>("SAVE_CARS");


				SAVE_WORLD_PROPS = reader.ReadList<A_WorldObjectProps>("SAVE_WORLD_PROPS");


				SAVE_QUESTS_DATA = reader.ReadList<A_QuestData>("SAVE_QUESTS_DATA");
				SAVE_QUESTS_DATA_DONE = reader.ReadList<int>("SAVE_QUESTS_DATA_DONE");

				SAVE_WORLD_CUT_TREES = reader.ReadList<A_WorldCutTrees>("SAVE_WORLD_CUT_TREES");

				SAVE_SECTORS = reader.ReadList<A_WorldSectorDataSAVE>("SAVE_SECTORS");

				SAVE_WORLD_POIS_DATA = reader.ReadList<A_WorldPOIDataForSave>("SAVE_WORLD_POIS_DATA");
				SAVE_WORLD_MAP_ICONS = reader.ReadList<A_WorldMapIconsSaveData>("SAVE_WORLD_MAP_ICONS");




				// Without this tag SAVE_MATERIALS keeps its current value.
				if(reader.TagExists("SAVE_MATERIALS")){
					SAVE_MATERIALS = reader.Read<A_PlayerOutpostMaterials>("SAVE_MATERIALS");
				}




				reader.Dispose();


				//filed ingame button
				if(OPTIONS.MAIN_MENU != null){
					// A backpack slot count of 0 counts as no game progress, so continue stays
					// hidden; 1 or more shows and selects it.
					SaveContainsGameData = SAVE_SKILLS.curPlayerInvBackpackSlots > 0;	//we have some ingame save data

					if(SaveContainsGameData){	//we have some ingame save data
						OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.interactable = true;
						OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.gameObject.SetActive(true);
						OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.Select();
					}else{
						OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.interactable = false;
						OPTIONS.MAIN_MENU.UI.MM_CONTINUE_BTN.gameObject.SetActive(false);
						OPTIONS.MAIN_MENU.UI.MM_MAIN_BTN.Select();
					}

					if(OPTIONS.MAIN_MENU != null){
						OPTIONS.SaveDificulty(SAVE_DIFICULTY);
					}
					
				}
				
			}
			
			return true;

		}








		//SAVE INGAME DATA
		private bool SaveIngameData(bool ItsFromGame){
			// With ItsFromGame false only the header tags are written, which LoadIngameData later
			// treats as a corrupted save.
			if(Debuging){
				Debug.Log("<color=green>Save</color> ingame"); 
			} 

			using (ES2Writer writer = ES2Writer.Create(SAVE_GAME_CURENT)) {



				writer.Write(SAVE_NewGame, "SAVE_NewGame");	//we want first if is new game


					SAVE_GameVersion = GameVersion;
					writer.Write(SAVE_GameVersion, "SAVE_GameVersion");
					// Hour:minute, then day, month and year, in local time.
					SAVE_SavedTime = System.DateTime.Now.ToString("HH:mm dd MM, yyyy");
					writer.Write(SAVE_SavedTime, "SAVE_SavedTime");


					if(ItsFromGame){
						writer.Write(SAVE_PlayerCoins, "SAVE_PlayerCoins");

						writer.Write(SAVE_PL_pos, "SAVE_PL_pos");

						writer.Write(SAVE_SKILLS, "SAVE_SKILLS");

						writer.Write(SAVE_Day, "SAVE_Day");
						writer.Write(SAVE_SurviveDays, "SAVE_SurviveDays");
						writer.Write(SAVE_Hours, "SAVE_Hours");


						// Long-trip and dev zones skip the world ID, so the next load keeps the
						// world it already had.
						if(!OPTIONS.GAME_UI.GAME_CORE.GAME_CORE.ZONE_SETUP.itsLongTrip && !OPTIONS.GAME_UI.GAME_CORE.GAME_CORE.ZONE_SETUP.itsDevZone){
							writer.Write(SAVE_WORLD_ID, "SAVE_WORLD_ID");
						}





						writer.Write(SAVE_PL_BackPack, "SAVE_PL_BackPack");
						writer.Write(SAVE_PL_Bank, "SAVE_PL_Bank");
						writer.Write(SAVE_PL_MailBox, "SAVE_PL_MailBox");
						writer.Write(SAVE_PL_GlobalResources, "SAVE_PL_GlobalResources");
						writer.Write(SAVE_PL_LastWeaponSlot, "SAVE_PL_LastWeaponSlot");
						writer.Write(SAVE_PL_WeaponsList, "SAVE_PL_WeaponsList");
						writer.Write(SAVE_PL_AmmoList, "SAVE_PL_AmmoList");
						writer.Write(SAVE_PL_EquipmentList, "SAVE_PL_EquipmentList");


						writer.Write(SAVE_CARS, "SAVE_CARS");


						writer.Write(SAVE_WORLD_PROPS, "SAVE_WORLD_PROPS");


						writer.Write(SAVE_QUESTS_DATA, "SAVE_QUESTS_DATA");
						writer.Write(SAVE_QUESTS_DATA_DONE, "SAVE_QUESTS_DATA_DONE");

						writer.Write(SAVE_WORLD_CUT_TREES, "SAVE_WORLD_CUT_TREES");

						writer.Write(SAVE_SECTORS, "SAVE_SECTORS");

						writer.Write(SAVE_WORLD_POIS_DATA, "SAVE_WORLD_POIS_DATA");
						writer.Write(SAVE_WORLD_MAP_ICONS, "SAVE_WORLD_MAP_ICONS");


						writer.Write(SAVE_MATERIALS, "SAVE_MATERIALS");

						if(!OPTIONS.GAME_UI.GAME_CORE.GAME_CORE.ZONE_SETUP.itsLongTrip && !OPTIONS.GAME_UI.GAME_CORE.GAME_CORE.ZONE_SETUP.itsDevZone){
							// Writes the uConstruct scene data; skipped in the same zones as the
							// world ID.
							UCSavingManager.Save();
						}
						


					}


				// Nothing reaches the file until Save is called on the writer.
				writer.Save();
				writer.Dispose();
			}
			
			return true;
		}







		//###################################################

		public bool SAVE(bool onlyCore, bool ItsFromGame){
			// onlyCore writes just the core file; otherwise the core file is written first and
			// then the ingame file. Both helpers return true, so a completed call returns true and
			// raises Saving.
			if(Debuging){
				Debug.Log("-------------- <color=green>CALL SAVE DATA - From Game:"+ItsFromGame+"</color> ----------------"); 
			} 

			if(onlyCore){

				if(SaveCoreData()){	//for new game or next island
					Saving = true;
					StartCoroutine(SaveDone());
					return true;
				}
				
			}else{

				if(SaveCoreData() && SaveIngameData(ItsFromGame)){
					Saving = true;
					StartCoroutine(SaveDone());
					return true;
				}
			}
			return false;
		}




		//for save/load panel
		IEnumerator SaveDone(){
	        // Realtime wait, so the flag still clears while Time.timeScale is 0.
	        yield return new WaitForSecondsRealtime(2);
	        Saving = false;
		}












		/// <summary>
		/// Clears the scenario state, points at the main game file, resets the in-memory data
		/// (reason 99, so coins reset too) and reruns StartLoadData to load that file. Always
		/// returns true.
		/// </summary>
		public bool SwapSaveFileToMainGame(){

			_itsScenario = false;
			_scenarioID = 0;

			SAVE_GAME_CURENT = SAVE_MAINGAME_FILENAME;



			if(CleanIngameData(99)){
				StartLoadData();
			}
			

			return true;
		}




		/// <summary>
		/// Only IDs 7, 4 and 5 map to files; with any other ID, SAVE_GAME_CURENT keeps its previous
		/// path while _itsScenario becomes true.
		/// </summary>
		public bool SwapSaveFileToScenario(int _sID, A_Game.SO_Quest _sQID){	//menu scenario call

			_itsScenario = true;
			_scenarioID = _sID;	// set ID

			// Without a start quest, the scenario quest is 0.
			if(_sQID != null){
				_scenarioQuest = _sQID.Q_ID;
			}else{
				_scenarioQuest = 0;
			}

			if(_scenarioID == 7){
				SAVE_GAME_CURENT = SAVE_SCENARIO_00_FILENAME;

			}

			if(_scenarioID == 4){
				SAVE_GAME_CURENT = SAVE_CREATIVEMODE_00_FILENAME;
			}
			if(_scenarioID == 5){
				SAVE_GAME_CURENT = SAVE_CREATIVEMODE_01_FILENAME;
			}



			// In-memory data is reset before StartLoadData, so fields the new file lacks do not
			// keep values from the previous save.
			if(CleanIngameData(99)){
				StartLoadData();
			}
			


			return true;

		}


		/// <summary>
		/// Uses the same ID-to-file mapping as SwapSaveFileToScenario; true only if the file has
		/// the coins tag and more than 0 backpack slots, the same test LoadIngameData uses for
		/// SaveContainsGameData.
		/// </summary>
		public bool ExistScenarioSave(int _sID){	//menu scenario call

			string _file = "";

			if(_sID == 7){ _file = SAVE_SCENARIO_00_FILENAME; }
			if(_sID == 4){ _file = SAVE_CREATIVEMODE_00_FILENAME; }
			if(_sID == 5){ _file = SAVE_CREATIVEMODE_01_FILENAME; }
			

			if(ES2.Exists(_file)) {

				using (ES2Reader reader = ES2Reader.Create(_file)) {
					if(!reader.TagExists("SAVE_PlayerCoins")){
						reader.Dispose();
						return false;
					}

					if(reader.Read<A_PlayerBaseSkills>("SAVE_SKILLS").curPlayerInvBackpackSlots > 0){	//we have some ingame save data
						reader.Dispose();
						return true;
					}
					
					reader.Dispose();
					return false;
				}
				
			}else{
				return false;
			}
			
		}




	}

}
