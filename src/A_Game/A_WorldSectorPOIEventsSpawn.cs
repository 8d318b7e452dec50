/*
 * Runs a chain of point-of-interest spawns while the component is enabled. Enabling registers it
 * in the core's POI_EVENTS_ACTIVE list and starts ActiveEvent. ActiveEvent spawns one special,
 * waits a random time and starts itself again until MaxEvenetsLimit runs have happened or the
 * player is underground. Disabling unregisters it, destroys every object still held in the three
 * runtime lists and stops the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_WorldSectorPOIEventsSpawn : MonoBehaviour
    {
        [Header("Setup")]
        public float WaitFrom = 15;

        public float WaitTO = 60;
        public int MaxEvenetsLimit = 5;
        public List<A_SpawnSpecial> TO_SPAWN = new List<A_SpawnSpecial>();
        /// <summary>
        /// When this list has any entries it is used instead of TO_SPAWN, and each entry's chance
        /// is a percentage tested against one roll in SelectWinner.
        /// </summary>
        public List<_spawnSpecialChance> TO_SPAWN_CHANCE = new List<_spawnSpecialChance>();

        [System.Serializable]
        public class _spawnSpecialChance
        {
            public A_SpawnSpecial _special;
            [Range(0, 100)] public float chance = 100;
        }

        [Header("Runtime")]
        public bool _active;
        public int _n_activeEvenets;
        public List<GameObject> ACTIVE_NPC_AI = new List<GameObject>();
        public List<GameObject> ACTIVE_PREFABS = new List<GameObject>();
        public List<GameObject> ACTIVE_REST_TRIGGERS = new List<GameObject>();

        private void OnEnable()
        {
            Active();
        }

        private void OnDisable()
        {
            DeActive();
        }

        public void Active()
        {
            // Activation is refused during the tutorial, underground, or when five or more
            // components are already registered, even if this one is among them; a refused call
            // leaves any running chain going.
            if (RenroRix_tool_vars.GetCore().QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial)) return;
            if (RenroRix_tool_vars.GetCore().ENV.POI_EVENTS_ACTIVE.Count > 4) return;
            if (RenroRix_tool_vars.GetCore()._PlayerInUndeground) return;
            if (!RenroRix_tool_vars.GetCore().ENV.POI_EVENTS_ACTIVE.Contains(this)) RenroRix_tool_vars.GetCore().ENV.POI_EVENTS_ACTIVE.Add(this);

            ACTIVE_NPC_AI.Clear();
            // Stopping coroutines before starting a new one keeps a repeated Active call from
            // running two spawn chains at once.
            StopAllCoroutines();

            _active = true;
            _n_activeEvenets = 0;

            StartCoroutine(ActiveEvent());
        }

        public void DeActive()
        {
            if (RenroRix_tool_vars.GetCore().ENV.POI_EVENTS_ACTIVE.Contains(this)) RenroRix_tool_vars.GetCore().ENV.POI_EVENTS_ACTIVE.Remove(this);

            foreach (GameObject _Go_hide in ACTIVE_NPC_AI)
            {
                if (_Go_hide != null)
                {
                    vp_Utility.Destroy(_Go_hide);
                }
            }

            ACTIVE_NPC_AI.Clear();

            foreach (GameObject _Go_hide in ACTIVE_REST_TRIGGERS)
            {
                if (_Go_hide != null)
                {
                    vp_Utility.Destroy(_Go_hide);
                }
            }

            ACTIVE_REST_TRIGGERS.Clear();

            foreach (GameObject _Go_hide in ACTIVE_PREFABS)
            {
                if (_Go_hide != null)
                {
                    vp_Utility.Destroy(_Go_hide);
                }
            }

            ACTIVE_PREFABS.Clear();
            StopAllCoroutines();

            _active = false;
            _n_activeEvenets = 0;
        }

        /// <summary>
        /// Each run counts itself before spawning, so with MaxEvenetsLimit 5 the runs count 1 to 5
        /// and the fifth does not restart; a limit of 0 or less still gives one spawn.
        /// </summary>
        IEnumerator ActiveEvent()
        {
            _n_activeEvenets++;

            if (TO_SPAWN_CHANCE.Count > 0)
            {
                SelectWinner(Random.Range(0f, 1f)).Spawn(transform, this);
            }
            else
            {
                // Without chance entries a uniform pick is made, so TO_SPAWN must then hold at
                // least one special.
                TO_SPAWN[Random.Range(0, TO_SPAWN.Count)].Spawn(transform, this);
            }

            yield return new WaitForSeconds(Random.Range(WaitFrom, WaitTO));

            if (_n_activeEvenets < MaxEvenetsLimit && !RenroRix_tool_vars.GetCore()._PlayerInUndeground) StartCoroutine(ActiveEvent());
        }

        /// <summary>
        /// Picks a random entry and keeps it if the roll is within its chance, otherwise retries
        /// with the same roll; if no entry's chance reaches the roll, the first pick is kept.
        /// Example: roll 0.7 with chances 50 and 80 always ends on the 80 entry, since 0.7 &gt;
        /// 0.5.
        /// </summary>
        A_SpawnSpecial SelectWinner(float _roll)
        {
            int _cachedRandom = Random.Range(0, TO_SPAWN_CHANCE.Count);
            if (_roll <= TO_SPAWN_CHANCE[_cachedRandom].chance / 100 || !TO_SPAWN_CHANCE.Exists(x => _roll <= x.chance / 100))
            {
                return TO_SPAWN_CHANCE[_cachedRandom]._special;
            }
            else
            {
                return SelectWinner(_roll);
            }
        }
    }
}
