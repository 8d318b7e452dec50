/*
 * An interactable that resolves at most one input-driven action per TryInteract call, in fixed
 * priority order. Weapon or ammo items are picked up on the primary button and also recorded in
 * the weapon list or the ammo weapons. Otherwise the primary or secondary button sends a
 * configured message to its target. If nothing fires, the core's player-interaction handler
 * decides. Start can play a random clip, and it lifts and rotates fallen-tree items once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace A_Game
{
    public class A_Interact : vp_Interactable
    {
        [Header("This Script vars")]
        public GameObject PrimaryTarget;
        public string PrimaryTargetMessage = "";
        public GameObject SecondaryTarget;
        public string SecondaryTargetMessage = "";
        [Header("This Script Sounds")]
        public bool m_UseAudio;
        public bool _playOnStartSounds;
        public List<AudioClip> AwakeSounds = new List<AudioClip>();
        public Vector2 SoundsPitch = new Vector2(1f, 1.5f);
        public AudioSource m_Audio;

        [Header("Weapon Ammo")]
        public vp_ItemPickup _pickUp;

        private void Awake()
        {
            // Falls back to an AudioSource on this GameObject only when audio is wanted; the log
            // fires before the lookup, even if one is then found.
            if (m_Audio == null && m_UseAudio)
            {
                Debug.Log("A_Interact - Nema Audio Source a vyzaduje ho !");
                m_Audio = GetComponent<AudioSource>();
            }
        }
        protected override void Start()
        {
            base.Start();
            if (m_Audio != null && _playOnStartSounds)
            {
                vp_AudioUtility.PlayRandomSound(m_Audio, AwakeSounds, SoundsPitch);
            }
            // Fallen-tree items are raised a quarter unit and rotated by
            // RenroRix_tool_vars.Vector3three, once at start.
            if (ITEM != null && ITEM.ITEM_DATA._itemFamily == _item_Family.fallenTree)
            {
                transform.position += Vector3.up / 4;
                transform.Rotate(RenroRix_tool_vars.Vector3three);
            }
        }
        public override bool TryInteract(vp_PlayerEventHandler player)
        {

            // Keeps the first player that interacts; later callers never replace it.
            if (m_Player == null)
            {
                m_Player = player;
            }
            return TrySpecialInteract();
        }
        private bool TrySpecialInteract()
        {
            // Weapon and ammo are checked first, so they take the primary button before
            // PrimaryTarget can.
            if (ITEM != null && (ITEM.ITEM_DATA._itemFamily == _item_Family.weapon || ITEM.ITEM_DATA._itemFamily == _item_Family.ammo))
            {
                if (vp_Input.GetButtonDown("PrimaryAction"))
                {
                    // The pickup amount is set from this item's Units before giving, so each world
                    // item hands over its own count.
                    _pickUp.Amount = ITEM.Units;
                    _pickUp.TryGiveTo(CORE.PLAYER.GetComponent<Collider>());
                    if (ITEM.ITEM_DATA._itemFamily == _item_Family.ammo)
                    {
                        CORE.UI.WeaponList.AddToInventory(true, ITEM.CreateNewItemData(CORE), 0f, _pickUp.Amount, false);
                    }
                    else
                    {
                        CORE.AMMO.AddWeapon(ITEM.ITEM_DATA, false, true, ITEM.Durability);
                    }
                    return true;
                }
            }
            // DontRequireReceiver means a missing receiver or method name is silently ignored.
            if (PrimaryTarget != null && vp_Input.GetButtonDown("PrimaryAction"))
            {

                PrimaryTarget.SendMessage(PrimaryTargetMessage, SendMessageOptions.DontRequireReceiver);

                return true;
            }
            if (SecondaryTarget != null && vp_Input.GetButtonDown("SecondaryAction"))
            {
                SecondaryTarget.SendMessage(SecondaryTargetMessage, SendMessageOptions.DontRequireReceiver);
                return true;
            }
            // No button action fired this frame, so the core's interaction handler decides the
            // result.
            return CORE.PLAYER_INTERACT.CompileActions(m_Player, this);
        }
    }
}
