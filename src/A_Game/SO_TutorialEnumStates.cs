/*
 * Asset pairing a tutorial type with its title and multi-line description; SO_Quest.ShowTutorial
 * takes it.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "TUTORIAL_", menuName = "GAME Scriptable Objects/TUTORIAL TYPE", order = 1)]
    public class SO_TutorialEnumStates : ScriptableObject
    {
        public _tutorialType TYPE;
        public string Title;
        [TextArea]
        public string Description;
    }
}
