/*
 * Keeps one UI Image showing the right button glyph and tint for the input device that
 * A_Core_Options currently reports. Start and Update resolve OPTIONS, preferring GAME_CORE's
 * instance and otherwise searching the scene. Whenever the reported controller differs from the
 * cached CONTROLLER, CheckController caches it and calls UpdateSprite, which picks a sprite from
 * that device's set and hands it to ChangeIcon to assign sprite and colour. On the keyboard,
 * CheckCustomKeys can also poll a rebound key each frame and show its name over a blank sprite,
 * using _lastKeyCode so the UI is touched only when the binding changes.
 */
namespace A_Core
{
    using RenroRix_tool;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// CORE script for update controllers icon for devices
    /// </summary>
    public class A_Core_InpurGetControllerIcon : MonoBehaviour
    {
        /// <summary>
        /// Identifier passed to vp_Input.GetCustomKeyCodeForButton to ask which key is bound to
        /// this icon's button. It is only read when _checkCustomKeys is on and the cached
        /// controller is KEYBOARD.
        /// </summary>
        public string _customNamespace = "";

        /// <summary>
        /// Source of the current controller type. When GAME_CORE is set, its OPTIONS overwrites
        /// this in every Start and Update; otherwise the first A_Core_Options found in the scene is
        /// used.
        /// </summary>
        [Header("Core")]
        public A_Core_Options OPTIONS;
        /// <summary>
        /// Optional. If it is assigned but its OPTIONS is still null, Start and Update return
        /// before any lookup or icon change, so the icon waits until that core has options.
        /// </summary>
        public A_Core_GameBaseLogic GAME_CORE;
        /// <summary>
        /// Device the icon was last drawn for. Update compares it with OPTIONS.CONTROLLER to detect
        /// a switch, and CheckCustomKeys uses it to decide whether the keyboard path applies.
        /// </summary>
        public A_Core_Logic.Controllers CONTROLLER;
        /// <summary>
        /// Role of the button this icon stands for. It selects the sprite within a device set and
        /// the colour that ChangeIcon applies.
        /// </summary>
        public A_Core_Logic.ControllersIcons BUTTON_TYPE;
        /// <summary>
        /// Target Image whose sprite and colour are rewritten. It must be assigned, because
        /// ChangeIcon reads it without a null check.
        /// </summary>
        public Image ICON;

        /// <summary>
        /// Turns on the per-frame rebind polling in CheckCustomKeys and the hiding of _UI_KeyName
        /// when a non-keyboard device is selected. When it is off, _UI_KeyName is never touched.
        /// </summary>
        [Header("Input special")]
        public bool _checkCustomKeys;
        public Text _UI_KeyName;
        /// <summary>
        /// Neutral key background shown under _UI_KeyName while a custom key code is bound.
        /// </summary>
        public Sprite _cleanKeySprite;
        /// <summary>
        /// Last key code returned by the rebind query. It is reset to None on every controller
        /// switch so that the next poll redraws whenever a custom binding exists.
        /// </summary>
        private KeyCode _lastKeyCode;

        /// <summary>
        /// Initial draw. Unlike Update, it calls CheckController without comparing controllers once
        /// options are found, so the icon is set even when CONTROLLER already matches the reported
        /// device.
        /// </summary>
        private void Start()
        {
            if (GAME_CORE != null)
            {
                // CORE IS EXIST BUT IS IN ANOTHER - NOT IN GAME TIME
                if (GAME_CORE.OPTIONS == null)
                {
                    return;
                }

                OPTIONS = GAME_CORE.OPTIONS;
            }

            if (OPTIONS == null)
            {
                // Fallback when no core is linked: the first A_Core_Options found in the loaded
                // scenes. If none exists, the icon stays as authored until a later Update finds
                // one.
                OPTIONS = FindObjectOfType<A_Core_Options>();
            }

            if (OPTIONS != null)
            {
                CheckController();
            }


         
        }
      
        /// <summary>
        /// Re-resolves OPTIONS every frame so that a core becoming ready later, or a replaced
        /// options object, is picked up. The sprite work itself runs only on a device switch.
        /// </summary>
        private void Update()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (GAME_CORE != null)
            {
                 // CORE IS EXIST BUT IS IN ANOTHER - NOT IN GAME TIME
                if (GAME_CORE.OPTIONS == null)
                {
                    return;
                }

                OPTIONS = GAME_CORE.OPTIONS;
            }

            if (OPTIONS == null)
            {
                OPTIONS = FindObjectOfType<A_Core_Options>();
            }

            // Only a change of device triggers a redraw. For example, a cached KEYBOARD with a
            // reported GAMEPAD makes CheckController swap in the gamepad sprite; equal values go
            // straight to the rebind poll.
            if (OPTIONS != null && CONTROLLER != OPTIONS.CONTROLLER)
            {
                CheckController();
             
            }

        

            // Reached even when no options were found. It runs after the switch check, so a switch
            // made this frame has already reset _lastKeyCode and the poll redraws the custom label
            // if a binding exists.
            CheckCustomKeys();

        }
        /// <summary>
        /// Keyboard-only display of a rebound key. The bound key is polled on each call, and
        /// nothing changes while it equals _lastKeyCode. Any key code other than None shows its
        /// enum name over the blank sprite, e.g. KeyCode.F shows "F". None hides the label and
        /// restores the default keyboard sprite for BUTTON_TYPE, the same mapping used by the
        /// keyboard branch of UpdateSprite.
        /// </summary>
        public void CheckCustomKeys()
        {
            // ARE WE CHECK IF VALUES BOUND TO BUTTONS ARE NOT LIKE STANDARD?
            if (!_checkCustomKeys)
            {
                return;
            }

            // PREPARE KEY PRESS RESULTS
            // Object icon: show key name text and change to clean icon / hide text and return standard icon
            if (CONTROLLER == A_Core_Logic.Controllers.KEYBOARD)
            {
                // Grab custom value
                KeyCode getValue = vp_Input.GetCustomKeyCodeForButton(_customNamespace);

                // value are the same - no change
                if (_lastKeyCode == getValue)
                {
                    // Same as the previous poll, so the label and icon already match and the UI
                    // writes are skipped.
                    return;
                }

                // Stored before the redraw so that the next frame's poll returns at the equality
                // check unless the binding changes again.
                _lastKeyCode = getValue;

                // CHANGED

                // value are not default - there are custom value
                if (getValue != KeyCode.None)
                {
                    // ToString gives the KeyCode enum member name, which becomes the label text.
                    _UI_KeyName.text = getValue.ToString();
                    RenroRix_tool_vars.ActiveObject(_UI_KeyName.gameObject, true);
                    ChangeIcon(_cleanKeySprite, BUTTON_TYPE, CONTROLLER);
                }
                // value are default - return original icons
                else
                {
                    // None means there is no custom key. The label is hidden and the sprite for
                    // the button role is restored; roles not listed below keep their current
                    // sprite.
                    RenroRix_tool_vars.ActiveObject(_UI_KeyName.gameObject, false);

                    // FIND ICON IN BUTTONS WRITE IN CUSTOM BUTTONS SPRITE
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                    {
                        ChangeIcon(Key_ACTION, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                    {
                        ChangeIcon(Key_CANCEL, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.NEXT)
                    {
                        ChangeIcon(Key_NEXT, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PREV)
                    {
                        ChangeIcon(Key_PREV, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_IN)
                    {
                        ChangeIcon(Key_ZOOM_In, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_OUT)
                    {
                        ChangeIcon(Key_ZOOM_Out, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                    {
                        ChangeIcon(Key_Primary, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                    {
                        ChangeIcon(Key_Secondary, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                    {
                        ChangeIcon(Key_Secondary2, BUTTON_TYPE, CONTROLLER);
                    }
                    if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                    {
                        ChangeIcon(Key_Secondary3, BUTTON_TYPE, CONTROLLER);
                    }

                }
            }
        }
        /// <summary>
        /// Applies a device switch: copies OPTIONS.CONTROLLER, forgets the last polled key and
        /// redraws through UpdateSprite. OPTIONS must be non-null; Start and Update check this
        /// before calling.
        /// </summary>
        public void CheckController()
        {
            // Set controller
            CONTROLLER = OPTIONS.CONTROLLER;
            // Clearing to None forces CheckCustomKeys to redraw when a custom key is bound, since
            // UpdateSprite has just put back the default keyboard sprite. With no binding the poll
            // also returns None, and the default sprite stays.
            _lastKeyCode = KeyCode.None;

            // Update
            UpdateSprite();

            // hide custom key if not keyboard used
            if (_checkCustomKeys)
            {
                // Leaving the keyboard hides the key label. CheckCustomKeys does nothing for other
                // devices, so a key name would otherwise stay visible over a gamepad glyph.
                if (CONTROLLER != A_Core_Logic.Controllers.KEYBOARD)
                {
                    RenroRix_tool_vars.ActiveObject(_UI_KeyName.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Three parallel sets, one per device, chosen by button role in UpdateSprite. Each role in
        /// use needs a sprite in each device set, or the Image is given a null sprite.
        /// </summary>
        [Header("Sprites")]
        [Header(" - Xbox")]
        public Sprite XBOX_A;
        public Sprite XBOX_B;
        public Sprite XBOX_RB;
        public Sprite XBOX_LB;
        public Sprite XBOX_ZOOM_In;
        public Sprite XBOX_ZOOM_Out;
        public Sprite XBOX_Primary;
        public Sprite XBOX_Secondary;
        public Sprite XBOX_Secondary2;
        public Sprite XBOX_Secondary3;
        [Header(" - PS")]
        public Sprite PS_X;
        public Sprite PS_O;
        public Sprite PS_R1;
        public Sprite PS_L1;
        public Sprite PS_ZOOM_In;
        public Sprite PS_ZOOM_Out;
        public Sprite PS_Primary;
        public Sprite PS_Secondary;
        public Sprite PS_Secondary2;
        public Sprite PS_Secondary3;
        [Header(" - Keyboard")]
        public Sprite Key_ACTION;
        public Sprite Key_CANCEL;
        public Sprite Key_NEXT;
        public Sprite Key_PREV;
        public Sprite Key_ZOOM_In;
        public Sprite Key_ZOOM_Out;
        public Sprite Key_Primary;
        public Sprite Key_Secondary;
        public Sprite Key_Secondary2;
        public Sprite Key_Secondary3;

        /// <summary>
        /// Tints per device and role, applied in ChangeIcon. Roles without a dedicated colour use
        /// the *_OTHERS tint of their device.
        /// </summary>
        [Header("Colors")]
        public Color GAMEPAD_ACTION;
        public Color GAMEPAD_CANCEL;
        public Color GAMEPAD_OTHERS;
        public Color GAMEPAD_OTHERS2;
        public Color PS_ACTION;
        public Color PS_CANCEL;
        public Color PS_OTHERS;
        public Color PS_OTHERS2;
        public Color NEXT_ACTION;
        public Color NEXT_CANCEL;
        public Color NEXT_OTHERS;
        public Color NEXT_OTHERS2;
        public Color Primary;
        public Color Secondary;
        public Color Secondary2;
        public Color Secondary3;

        /// <summary>
        /// Picks the sprite for BUTTON_TYPE from the set of the cached CONTROLLER. The three device
        /// blocks are mutually exclusive because they test the same value. A controller other than
        /// GAMEPAD, DUALSHOCK_CONTROLLER or KEYBOARD, or an unlisted role, leaves the Image
        /// unchanged.
        /// </summary>
        private void UpdateSprite()
        {
            if (CONTROLLER == A_Core_Logic.Controllers.GAMEPAD)
            {
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ChangeIcon(XBOX_A, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ChangeIcon(XBOX_B, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.NEXT)
                {
                    ChangeIcon(XBOX_RB, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PREV)
                {
                    ChangeIcon(XBOX_LB, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_IN)
                {
                    ChangeIcon(XBOX_ZOOM_In, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_OUT)
                {
                    ChangeIcon(XBOX_ZOOM_Out, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ChangeIcon(XBOX_Primary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ChangeIcon(XBOX_Secondary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ChangeIcon(XBOX_Secondary2, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ChangeIcon(XBOX_Secondary3, BUTTON_TYPE, CONTROLLER);
                }

            }

            // Example: DUALSHOCK_CONTROLLER with role NEXT selects PS_R1, which ChangeIcon then
            // tints with PS_OTHERS.
            if (CONTROLLER == A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER)
            {
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ChangeIcon(PS_X, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ChangeIcon(PS_O, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.NEXT)
                {
                    ChangeIcon(PS_R1, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PREV)
                {
                    ChangeIcon(PS_L1, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_IN)
                {
                    ChangeIcon(PS_ZOOM_In, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_OUT)
                {
                    ChangeIcon(PS_ZOOM_Out, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ChangeIcon(PS_Primary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ChangeIcon(PS_Secondary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ChangeIcon(PS_Secondary2, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ChangeIcon(PS_Secondary3, BUTTON_TYPE, CONTROLLER);
                }

            }

            // Same keyboard mapping that CheckCustomKeys restores when a custom binding is
            // removed; both lists must be kept in step when a role is added.
            if (CONTROLLER == A_Core_Logic.Controllers.KEYBOARD)
            {
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ChangeIcon(Key_ACTION, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ChangeIcon(Key_CANCEL, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.NEXT)
                {
                    ChangeIcon(Key_NEXT, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PREV)
                {
                    ChangeIcon(Key_PREV, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_IN)
                {
                    ChangeIcon(Key_ZOOM_In, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ZOOM_OUT)
                {
                    ChangeIcon(Key_ZOOM_Out, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ChangeIcon(Key_Primary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ChangeIcon(Key_Secondary, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ChangeIcon(Key_Secondary2, BUTTON_TYPE, CONTROLLER);
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ChangeIcon(Key_Secondary3, BUTTON_TYPE, CONTROLLER);
                }
            }

        }

        /// <summary>
        /// The parameters shadow the fields of the same names, and every caller here passes those
        /// fields. The sprite is assigned only when it differs, but the colour is recomputed on
        /// every call: first the device default, then a role-specific override.
        /// </summary>
        private void ChangeIcon(Sprite SPRITE, A_Core_Logic.ControllersIcons BUTTON_TYPE, A_Core_Logic.Controllers CONTROLLER)
        {
            // Change sprite if different
            if (ICON.sprite != SPRITE)
            {
                ICON.sprite = SPRITE;
            }

            // On the keyboard, NEXT, PREV, ZOOM_IN and ZOOM_OUT keep NEXT_OTHERS. ACTION, CANCEL
            // and the four PRIMARY/SECONDARY roles each get their own colour.
            if (CONTROLLER == A_Core_Logic.Controllers.KEYBOARD)
            {
                ICON.color = NEXT_OTHERS;
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ICON.color = NEXT_ACTION;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ICON.color = NEXT_CANCEL;
                }

                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ICON.color = Primary;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ICON.color = Secondary;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ICON.color = Secondary2;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ICON.color = Secondary3;
                }
            }
            else if (CONTROLLER == A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER)
            {
                // DUALSHOCK_CONTROLLER reuses its action and cancel tints: PRIMARY takes PS_ACTION
                // and SECONDARY takes PS_CANCEL, so a SECONDARY icon has the same tint as CANCEL.
                ICON.color = PS_OTHERS;
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ICON.color = PS_ACTION;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ICON.color = PS_CANCEL;
                }

                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ICON.color = PS_ACTION;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ICON.color = PS_CANCEL;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ICON.color = PS_OTHERS;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ICON.color = PS_OTHERS2;
                }

            }
            else
            {
                // Every controller other than KEYBOARD and DUALSHOCK_CONTROLLER lands here,
                // including GAMEPAD. It uses the same role-to-tint pattern as the
                // DUALSHOCK_CONTROLLER branch, with the GAMEPAD_ colours.
                ICON.color = GAMEPAD_OTHERS;
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.ACTION)
                {
                    ICON.color = GAMEPAD_ACTION;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.CANCEL)
                {
                    ICON.color = GAMEPAD_CANCEL;
                }

                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.PRIMARY)
                {
                    ICON.color = GAMEPAD_ACTION;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY)
                {
                    ICON.color = GAMEPAD_CANCEL;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY2)
                {
                    ICON.color = GAMEPAD_OTHERS;
                }
                if (BUTTON_TYPE == A_Core_Logic.ControllersIcons.SECONDARY3)
                {
                    ICON.color = GAMEPAD_OTHERS2;
                }
            }
        }

    }
}
