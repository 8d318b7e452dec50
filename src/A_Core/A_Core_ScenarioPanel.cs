/*
 * Runs one scenario entry of the menu. On Start it asks the saved-vars instance whether this
 * scenario has a usable save, and Update enables or hides the continue button from that flag every
 * frame. Both buttons first point the save system at this scenario's file through
 * SwapSaveFileToScenario and then hand over to the main menu's new-game or continue handler.
 */
using UnityEngine;
using A_Game;
using UnityEngine.UI;



namespace A_Core
{
	public class A_Core_ScenarioPanel : MonoBehaviour { //INSTANCE




		[Header("Setup")]
		public int ScenarioID = 0;
		public SO_Quest ScenarioStartQuest;


		[Header("Runtime")]
		public bool AnySaveExist;




		[Header("UI")]
		public Button UI_BTN_NewGame;
		public Button UI_BTN_Continue;


		[Header("Setup Core")]
		public A_Core_MainMenu MAIN_MENU;






		//#####################################################################################################################
		//#####################################################################################################################
		//#####################################################################################################################

		void Start(){
			AnySaveExist = MAIN_MENU.OPTIONS.SAVED_VARS.ExistScenarioSave(ScenarioID);
		}


		void Update(){
			if(AnySaveExist){	//show save in actual for to check and freez
				UI_BTN_Continue.interactable = true;
				RenroRix_tool_vars.ActiveObject(UI_BTN_Continue.gameObject, true);	
			}else{
				UI_BTN_Continue.interactable = false;
				RenroRix_tool_vars.ActiveObject(UI_BTN_Continue.gameObject, false);
			}
		}






		public void BTN_ScenarioNewGame(){	//new game btn
			// The main menu learns the scenario ID before the swap reloads the data.
			MAIN_MENU.ScenarioID = ScenarioID;
			if(MAIN_MENU.OPTIONS.SAVED_VARS.SwapSaveFileToScenario(ScenarioID, ScenarioStartQuest)){
				MAIN_MENU.BTN_MainBtnClick();
			}
		}


		public void BTN_ScenarioContinue(){	//continue btn
			// Guards against a click while no usable save was found at Start.
			if(!AnySaveExist){ return; }

			MAIN_MENU.ScenarioID = ScenarioID;
			if(MAIN_MENU.OPTIONS.SAVED_VARS.SwapSaveFileToScenario(ScenarioID, ScenarioStartQuest)){
				MAIN_MENU.BTN_ContinueBtnClick();
			}
		}





	}

}
