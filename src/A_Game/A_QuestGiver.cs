/*
 * Shows a board of quest items, hides those whose quests are already active, and picks an
 * any-quests or no-quests indicator from a count of visible items. Start links each item's
 * A_Interact back to this board, and Update lays the board out once the core is ready. NewDayCome
 * drops repeatable daily wait quests before laying out again.
 */
using MyCoolCodes;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
	public class A_QuestGiver : MonoBehaviour
	{
		[Header("Quests setUp")]
		public List<A_Item> QUESTS = new List<A_Item>();

		[Header("Others")]
		public GameObject ANY_ACTIVE_QUEST;
		public GameObject NOTANY_ACTIVE_QUEST;

		private A_GameCore CORE;
		private bool _questsReorganize;
		private int _activeQcount;

		//***
		private void Start()
		{
			CORE = RenroRix_tool_vars.GetCore();
			_activeQcount = QUESTS.Count;
			RenroRix_tool_vars.ActiveObject(NOTANY_ACTIVE_QUEST, false);
			foreach (A_Item item in QUESTS)
			{
				A_Interact _interact = item.GetComponent<A_Interact>();
				_interact.MyQuestTabule = this;
			}
		}

		//***
		private void Update()
		{
			if (CORE.GameREADY == false) return;
			if (_questsReorganize == false)
			{ 
				_questsReorganize = true;
				ReorganizeQuests();
			}
		}

		//***
		public bool RemoveQuest(SO_Quest _quest)
		{
			foreach (A_Item item in QUESTS)
			{
				if (item.ITEM_DATA.QUESTs.Contains(_quest))
				{
					RenroRix_tool_vars.ActiveObject(item.gameObject, false);
					_activeQcount--;
					// When the last visible item is taken, the count reaches zero and the
					// no-quests indicator is shown.
					if (_activeQcount > 0) break;
					NoQuestAvailable();
					break;
				}
			}
			return true;
		}

		//***
		private bool ReorganizeQuests()
		{
			//* MAKE ALL VISIBLE
			foreach (A_Item item in QUESTS)
			{
				RenroRix_tool_vars.ActiveObject(item.gameObject, true);
			}
			
			//* CHECK ACTIVE QOUESTS AND TURN OFF
			foreach (A_QuestData q_item in CORE.QUESTS.ACTIVE_QUESTS)
			{
				foreach (A_Item item in QUESTS)
				{
					if (item.ITEM_DATA.QUESTs.Contains(q_item.Q_OBJECT))
					{
						RenroRix_tool_vars.ActiveObject(item.gameObject, false);
						// The count only goes down here and starts from QUESTS.Count, so it must
						// be reset before each layout; NewDayCome does this reset.
						_activeQcount--;
					}
				}
			}

			//* SHOW ALERT
			if (_activeQcount <= 0)
			{
				NoQuestAvailable();
			}
			else
			{
				AnyQuestAvailable();
			}
			return true;
		}

		//***
		private void NoQuestAvailable()
		{
			RenroRix_tool_vars.ActiveObject(ANY_ACTIVE_QUEST, false);
			RenroRix_tool_vars.ActiveObject(NOTANY_ACTIVE_QUEST, true);
		}

		//***
		private void AnyQuestAvailable()
		{
			RenroRix_tool_vars.ActiveObject(ANY_ACTIVE_QUEST, true);
			RenroRix_tool_vars.ActiveObject(NOTANY_ACTIVE_QUEST, false);
		}

		//***
		public void NewDayCome()
		{
			_activeQcount = QUESTS.Count;
			bool _reloadQuest = false;
			foreach (A_QuestData q_item in CORE.QUESTS.ACTIVE_QUESTS)
			{
				if (q_item.Q_OBJECT.Q_CAT == _questCategory.Daily && q_item.Q_OBJECT.Q_TYPE == _questType.WaitQuest && q_item.Q_OBJECT.repeatEveryIngameDay == true)
				{
					CORE.QUESTS.ACTIVE_QUESTS.Remove(q_item);
					_reloadQuest = true;
					// Breaking right after Remove avoids changing the list during foreach, which
					// would throw; the recursive call then searches again until no matching quest
					// is left.
					break;
				}
			}
			if (_reloadQuest == true)
			{
				NewDayCome();
				return;
			}
			ReorganizeQuests();
		}
	}
}
