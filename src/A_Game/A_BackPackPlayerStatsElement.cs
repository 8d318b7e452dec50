/*
 * Drives one row of a backpack stats panel, showing a status breakdown for the player stat chosen
 * in TYPE. Each frame while the object is active, Update copies NAME into TITLE, fetches the
 * current player stats from the core object into STATS, then calls the one Info method that
 * matches TYPE. Each Info method rebuilds DESCRIPTION.text from scratch, so nothing carries over
 * between frames. Green and red rich-text color tags are built once in Start, and Unity runs Start
 * before the first Update. The consumption sections gather red penalty lines in _cacheDes and show
 * a green "Everything is alright" when no penalty applies.
 */
using UnityEngine;
using UnityEngine.UI;
using A_Core;

namespace A_Game
{
    public class A_BackPackPlayerStatsElement : MonoBehaviour
    {
        /// <summary>
        /// Selects which section this element shows; None matches no switch case, so only the title
        /// is updated and the description keeps whatever text it already had.
        /// </summary>
        [System.Serializable]
        public enum A_PlayerStatsValue
        {
            None,
            HP,
            UNAVA,
            HLAD,
            ZIZEN,
            TEPLOTA,
            WARM
        }
        
		public A_PlayerStatsValue TYPE;
		public string NAME;

		public Text TITLE;
		public Text DESCRIPTION;

		/// <summary>
		/// Reassigned in every Update before the Info call, so the Info methods read it without a
		/// null check and depend on Update having run.
		/// </summary>
		private A_PlayerStats STATS;

		/// <summary>
		/// Scratch buffer for penalty lines; the Info methods that use it treat an empty buffer as
		/// the green "Everything is alright" case.
		/// </summary>
		private string _cacheDes;

		/// <summary>
		/// C_R and C_G are opening color tags and C_e is the closing tag; all three stay null until
		/// Start runs.
		/// </summary>
		string C_R;
		string C_G;

		string C_e;

        private void Start ()
		{
			// The constant supplies only the part after '#', giving "<color=#" + value + ">".
			C_R = "<color=#" + RenroRix_tool_vars.StringColorRED + ">";
			C_G = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">";
			C_e = "</color>";
		}

        private void Update ()
		{
			if (!gameObject.activeSelf)
			{
                return;
            }

            TITLE.text = NAME;
			// Fetched fresh every frame so the panel follows live stat changes without any
			// subscription.
			STATS = RenroRix_tool_vars.GetCore().PlayerStats;

			switch (TYPE)
			{
				case A_PlayerStatsValue.HP:
					InfoHP ();
					break;
                case A_PlayerStatsValue.UNAVA:
					InfoUNAVA();
					break;
                case A_PlayerStatsValue.HLAD:
					InfoHLAD();
					break;
                case A_PlayerStatsValue.ZIZEN:
					InfoZIZEN();
					break;
                case A_PlayerStatsValue.TEPLOTA:
					InfoTEPLOTA();
					break;
                case A_PlayerStatsValue.WARM:
					InfoWARM();
					break;
            }
        }

		void InfoHP ()
		{
			// Both are cleared because this runs every frame; without the reset, the += appends
			// below would grow the text each frame.
			DESCRIPTION.text = "";
			_cacheDes = "";

			if (STATS._hpUPOverTime > 0)
			{
				// Written into the buffer, so healing alone also suppresses the "alright" line; F1
				// shows one decimal, e.g. 2.34 becomes "2.3", and the number sits outside the
				// color tags.
				_cacheDes += C_G + "Healing " + C_e + STATS._hpUPOverTime.ToString ("F1") + "\n";
            }

			if (STATS.RADIACE)
			{
				_cacheDes += C_R + "Radiation\n" + C_e;
            }

			// In the HP section, starvation, dehydration, temperature and choking are flagged only
			// once the stat is at or below zero.
			if (STATS.SKILLS.HLAD <= 0)
			{
				_cacheDes += C_R + "Starvation\n" + C_e;
            }

			if (STATS.SKILLS.ZIZEN <= 0)
			{
				_cacheDes += C_R + "Dehydration\n" + C_e;
            }

			if (STATS.SKILLS.WARM <= 0)
			{
				_cacheDes += C_R + "Body temperature\n" + C_e;
            }

			if (STATS.SKILLS.O2 <= 0)
			{
				_cacheDes += C_R + "Choking\n" + C_e;
            }

			if (STATS._hpDOWNOverTime > 0)
			{
				_cacheDes += C_R + "Poison" + C_e + STATS._hpDOWNOverTime.ToString ("F1") + "\n";
            }

			// Only the empty check tells the two branches apart, so every line appended above
			// counts as a reason not to show the green fallback.
			if (_cacheDes == "")
			{
				DESCRIPTION.text += C_G + "Everything is alright" + C_e;
            }
			else
			{
				DESCRIPTION.text += _cacheDes;
            }
        }

		void InfoUNAVA ()
		{
			// The per-day baseline is written straight to the text and not to the buffer, so it
			// shows every time and the fallback or penalties follow beneath it.
			DESCRIPTION.text = "Basic consume per day: " + STATS.UNAVA_perDay + "\n";
            _cacheDes = "";

			if (STATS.RADIACE)
			{
				_cacheDes += C_R + "Radiation\n" + C_e;
            }

			if (STATS.SKILLS.HLAD <= 0)
			{
				_cacheDes += C_R + "Starvation\n" + C_e;
            }

			if (STATS.SKILLS.ZIZEN <= 0)
			{
				_cacheDes += C_R + "Dehydration\n" + C_e;
            }

			// The threshold here is 25, not 0 as in the HP section, so a WARM of 20 is flagged in
			// this section but not under HP.
			if (STATS.SKILLS.WARM <= 25)
			{
				_cacheDes += C_R + "Body temperature\n" + C_e;
            }

			if (STATS.SKILLS.O2 <= 0)
			{
				_cacheDes += C_R + "Choking\n" + C_e;
            }

			if (STATS._unavaPostihTeplota)
			{
				_cacheDes += C_R + "Ambient temperature\n" + C_e;
            }

			// Stamina is turned into a percent of its maximum and compared with the threshold;
			// Running and Swimming are nested, so they appear only while stamina is also low.
			if (STATS.GetCorrectPercentVallue (STATS.SKILLS.ST, STATS.SKILLS.maxST) <= STATS.ST_HitUnavaFrom)
			{
				_cacheDes += C_R + "Low Stamina\n" + C_e;

				if (STATS.CORE.PlayerController.vpPlayer.Run.Active)
				{
					_cacheDes += C_R + "Running\n" + C_e;
                }

				if (STATS._swimming)
				{
					_cacheDes += C_R + "Swimming\n" + C_e;
                }
            }

			if (_cacheDes == "")
			{
				DESCRIPTION.text += C_G + "Everything is alright" + C_e;
            }
			else
			{
				DESCRIPTION.text += _cacheDes;
            }
        }

		void InfoHLAD ()
		{
			// Same layout as the UNAVA section, but there is no starvation check, only stat and
			// ambient penalties, and low stamina is labelled "Fatigue".
			DESCRIPTION.text = "Basic consume per day: " + STATS.HLAD_perDay + "\n";
			_cacheDes = "";

			if (STATS.RADIACE)
			{
				_cacheDes += C_R + "Radiation\n" + C_e;
            }

            if (STATS.SKILLS.ZIZEN <= 0)
			{
				_cacheDes += C_R + "Dehydration\n" + C_e;
            }

            if (STATS.SKILLS.WARM <= 25)
			{
				_cacheDes += C_R + "Body temperature\n" + C_e;
            }

			if (STATS._hladPostihTeplota)
			{
				_cacheDes += C_R + "Ambient temperature\n" + C_e;
            }

			if (STATS.GetCorrectPercentVallue (STATS.SKILLS.ST, STATS.SKILLS.maxST) <= STATS.ST_HitUnavaFrom)
			{
				_cacheDes += C_R + "Fatigue\n" + C_e;

				if (STATS.CORE.PlayerController.vpPlayer.Run.Active)
				{
					_cacheDes += C_R + "Running\n" + C_e;
                }

				if (STATS._swimming)
				{
					_cacheDes += C_R + "Swimming\n" + C_e;
                }
            }

			if (_cacheDes == "")
			{
				DESCRIPTION.text += C_G + "Everything is alright" + C_e;
            }
			else
			{
				DESCRIPTION.text += _cacheDes;
            }
        }

		void InfoZIZEN ()
		{
			// Mirrors the HLAD section but checks starvation instead of dehydration; it has no
			// choking check.
			DESCRIPTION.text = "Basic consume per day: " + STATS.ZIZEN_perDay + "\n";
			_cacheDes = "";

			if (STATS.RADIACE)
			{
				_cacheDes += C_R + "Radiation\n" + C_e;
            }

			if (STATS.SKILLS.HLAD <= 0)
			{
				_cacheDes += C_R + "Starvation\n" + C_e;
            }

            if (STATS.SKILLS.WARM <= 25)
			{
				_cacheDes += C_R + "Body temperature\n" + C_e;
            }

			if (STATS._zizenPostihTeplota)
			{
				_cacheDes += C_R + "Ambient temperature\n" + C_e;
            }

			if (STATS.GetCorrectPercentVallue (STATS.SKILLS.ST, STATS.SKILLS.maxST) <= STATS.ST_HitUnavaFrom)
			{
				_cacheDes += C_R + "Fatigue\n" + C_e;

				if (STATS.CORE.PlayerController.vpPlayer.Run.Active)
				{
					_cacheDes += C_R + "Running\n" + C_e;
                }

				if (STATS._swimming)
				{
					_cacheDes += C_R + "Swimming\n" + C_e;
                }
            }

			if (_cacheDes == "")
			{
				DESCRIPTION.text += C_G + "Everything is alright" + C_e;
            }
			else
			{
				DESCRIPTION.text += _cacheDes;
            }
        }

		void InfoTEPLOTA ()
		{
			// The temperature section uses no color tags and no fallback line, because it only
			// lists values.
			DESCRIPTION.text = "";

			DESCRIPTION.text += "Outside temperature: " + STATS.TEPLOTA_OUTSIDE + "℃\n";
			DESCRIPTION.text += "Cold resist (Equipment): " + STATS.CORE.WEATHER.TEPLOTA_ZimaResist + "\n";

			// Cold resist is always listed, but heat resist appears only when it is above zero.
			if (STATS.CORE.WEATHER.TEPLOTA_HorkoResist > 0)
			{
				DESCRIPTION.text += "Heat resist (Equipment): " + STATS.CORE.WEATHER.TEPLOTA_HorkoResist + "\n";
            }

			DESCRIPTION.text += "Bonus (Car engine heat, Interior, Fire, etc.): " + STATS.CORE.WEATHER.TEPLOTA_Bonus + "\n";

            // Perceived value is the sum, e.g. TEPLOTA -10 with TEPLOTA_CurResist 4 gives "-6℃".
            DESCRIPTION.text += "Perceived temperature: " + (STATS.TEPLOTA + STATS.TEPLOTA_CurResist) + "℃\n";
        }

		void InfoWARM ()
		{
			DESCRIPTION.text = "";


			// The two checks are complementary, so exactly one of Indoors or Outdoors is printed.
			if (STATS.CORE.WEATHER.insideInterier)
			{
				DESCRIPTION.text += C_G + "Indoors\n" + C_e;
            }

			if (!STATS.CORE.WEATHER.insideInterier)
			{
				DESCRIPTION.text += C_R + "Outdoors\n" + C_e;
            }

			// Bonus and resist are shown as absolute values after a fixed "+", so a bonus of -3
			// reads "+ 3"; punishment below is printed with its own sign.
			DESCRIPTION.text += C_G + "Bonus: + " + C_e + Mathf.Abs(STATS._warmBonus) +"\n";
            DESCRIPTION.text += C_G + "Resist: + " + C_e + Mathf.Abs(STATS._warmResist) +"\n";
            DESCRIPTION.text += C_R + "Punishment: " + C_e + STATS._warmPostih + "\n";
        }
    }
}
