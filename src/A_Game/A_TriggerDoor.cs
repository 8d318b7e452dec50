/*
 * Opens and closes a door when an object tagged as the player enters or leaves this object's
 * trigger collider, either by rotating DOOR around one local axis or by sliding it along that
 * axis. The trigger callbacks start the Open or Close coroutine. Each coroutine moves the door one
 * step, waits, and tests whether the end has been passed; it then either snaps to the end pose or
 * starts itself again. The flags _running, _opened and _closePending are shared by the callbacks
 * and coroutines, so no callback starts a second move while one runs. If the player leaves while
 * the door is opening, the door closes once the opening finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A_GameTools.Mustachio;
using A_Core;

namespace A_Game
{
    public class A_TriggerDoor : MonoBehaviour
    {
        /// <summary>
        /// _running is true from the moment Open or Close is started until that coroutine snaps the
        /// door to its end pose; while it is set, trigger events only adjust _closePending.
        /// </summary>
        [Header("SetUp")]
        bool _running;
        /// <summary>
        /// Set only when the full-open pose is snapped and cleared only when the closed pose is
        /// snapped, so during a move it still tells an opening door (false) from a closing one
        /// (true).
        /// </summary>
        bool _opened;
        /// <summary>
        /// Set when the player leaves mid-opening; Open starts Close as soon as the door is fully
        /// open, and re-entering before then clears it.
        /// </summary>
        bool _closePending;
        /// <summary>
        /// Only the chosen axis of its local rotation or local position is driven; the other two
        /// axes are written as zero on every step.
        /// </summary>
        public GameObject DOOR;
        /// <summary>
        /// When rotating, this many degrees are added per step, not scaled by frame time; when
        /// sliding, the step is _speed * Time.deltaTime units.
        /// </summary>
        public float _speed = 3;
        public RenroRix_tool_vars.XYZ _angle = RenroRix_tool_vars.XYZ.Y;
        /// <summary>
        /// Sign picks the direction: positive opens by raising the angle, negative by lowering it,
        /// e.g. -90 opens until the wrapped angle reads 270.
        /// </summary>
        public float _maxOpenAngle = 105;
        public float _maxOpenValue = 2;
        /// <summary>
        /// Chooses between _maxOpenAngle with localEulerAngles and _maxOpenValue with localPosition
        /// throughout.
        /// </summary>
        [Header("Rotate OR Move")]
        public bool _rotate;
        [Header("Sounds")]
        public AudioSource m_Audio;
        public Vector2 SoundsPitch = new Vector2(1f, 1.5f);
        public List<AudioClip> OpenSounds = new List<AudioClip>();
        public List<AudioClip> CloseSounds = new List<AudioClip>();
    
        /// <summary>
        /// During a move this only cancels a pending close, so a player stepping back in while the
        /// door opens keeps it open.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player) == false)
            {
                return;
            }
            if (_running == true)
            {
                _closePending = false;
                return;
            }
            if (_opened == true)
            {
                return;
            }
            _running = true;
            StartCoroutine(Open());
            vp_AudioUtility.PlayRandomSound(m_Audio,OpenSounds,SoundsPitch);
        }
    
        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player) == false)
            {
                return;
            }
            if (_running == true)
            {
                // This schedules a close only when the door is opening (_opened still false) and
                // clears it when the door is closing.
                _closePending = _opened == false;
                return;
            }
            if (_opened == false)
            {
                return;
            }
            _running = true;
            StartCoroutine(Close());
            vp_AudioUtility.PlayRandomSound(m_Audio,CloseSounds,SoundsPitch);
        }
    
        /// <summary>
        /// A full opening is a chain of nested coroutines, one per step, each waiting on the next.
        /// With _rotate, _speed 3 and _maxOpenAngle 105, the angle goes 3, 6, ... 105; at 105 the
        /// &gt;= test passes after 35 steps.
        /// </summary>
        IEnumerator Open()
        {
            if (_rotate == true)
            {
                DOOR.transform.localEulerAngles = GetRotateOpenVector();
            }
            if (_rotate == false)
            {
                DOOR.transform.localPosition = GetRotateOpenVector();
            }
    
            yield return RenroRix_tool_vars.WAIT_0_01_SEC;
    
            // The test runs after the step, so the last step may overshoot the limit (e.g. a slide
            // to 2.04 with limit 2); the snap to GetMaxVector removes the overshoot.
            if (CheckOpenRequest() == true)
            {
                if (_rotate == true)
                {
                    DOOR.transform.localEulerAngles = GetMaxVector();
                }
                if (_rotate == false)
                {
                    DOOR.transform.localPosition = GetMaxVector();
                }
                _opened = true;
                _running = false;
                if (_closePending == true)
                {
                    _closePending = false;
                    _running = true;
                    StartCoroutine(Close());
                    vp_AudioUtility.PlayRandomSound(m_Audio,CloseSounds,SoundsPitch);
                }
                yield return true;
                
            }
            else
            {
                yield return StartCoroutine(Open());
            }
        }
    
        /// <summary>
        /// Starts the same stepped Close as OnTriggerExit but plays no sound; it is ignored while a
        /// move runs or when the door is not fully open.
        /// </summary>
        public void CloseInstant()
        {
            if (_running == true)
            {
                return;
            }
            if (_opened == false)
            {
                return;
            }
            _running = true;
            StartCoroutine(Close());
        }

        /// <summary>
        /// Mirror of Open toward zero. Callers must set _running first, since Close clears it at
        /// the end. With _rotate, _speed 3 and _maxOpenAngle 105, the angle falls 102, ... 0, then
        /// -3, which localEulerAngles reads back as 357; 357 &gt; 105 ends the loop and the door
        /// snaps to 0.
        /// </summary>
        public IEnumerator Close()
        {
            if (_rotate == true)
            {
                DOOR.transform.localEulerAngles = GetRotateCloseVector();
            }
            if (_rotate == false)
            {
                DOOR.transform.localPosition = GetRotateCloseVector();
            }
            
            yield return RenroRix_tool_vars.WAIT_0_01_SEC;
    
            if (CheckCloseRequest() == true)
            {
                if (_rotate == true)
                {
                    DOOR.transform.localEulerAngles = GetZeroVector();
                }
                if (_rotate == false)
                {
                    DOOR.transform.localPosition = GetZeroVector();
                }
                
                _opened = false;
                _running = false;
                yield return true;
            }
            else
            {
                yield return StartCoroutine(Close());
            }
        }
        
        Vector3 GetZeroVector()
        {
            return RenroRix_tool_vars.Vector3zero;
        }
    
        /// <summary>
        /// Full-open pose: the limit on the chosen axis and zero elsewhere, e.g. (0, 105, 0) with
        /// the default Y axis and _rotate.
        /// </summary>
        Vector3 GetMaxVector()
        {
            if (_angle == RenroRix_tool_vars.XYZ.X)
            {
                return new Vector3(_rotate == true ? _maxOpenAngle : _maxOpenValue, 0, 0);
            }
            if (_angle == RenroRix_tool_vars.XYZ.Y)
            {
                return new Vector3(0,_rotate == true ? _maxOpenAngle : _maxOpenValue, 0);
            }
            return  new Vector3(0,0,_rotate == true ? _maxOpenAngle : _maxOpenValue) ;
        }
        
        /// <summary>
        /// Steps opposite to GetRotateOpenVector: a positive limit means forward opening, so
        /// closing subtracts; a zero or negative limit means closing adds.
        /// </summary>
        Vector3 GetRotateCloseVector()
        {
            bool _isForwardOpen = false;
            if (_rotate == true && _maxOpenAngle > 0)
            {
                _isForwardOpen = true;
            }
                
            if (_rotate == false && _maxOpenValue > 0)
            {
                _isForwardOpen = true;
            }
            
            if (_isForwardOpen == true)
            {
                if (_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return new Vector3(_rotate == true ? DOOR.transform.localEulerAngles.x - (_speed) : DOOR.transform.localPosition.x - (_speed * Time.deltaTime), 0, 0);
                }
                if (_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return new Vector3(0,_rotate == true ? DOOR.transform.localEulerAngles.y - (_speed) : DOOR.transform.localPosition.y - (_speed * Time.deltaTime) , 0);
                }
                return new Vector3(0,0,_rotate == true ? DOOR.transform.localEulerAngles.z - (_speed) : DOOR.transform.localPosition.z - (_speed * Time.deltaTime));
            }
            if (_angle == RenroRix_tool_vars.XYZ.X)
            {
                return new Vector3(_rotate == true ? DOOR.transform.localEulerAngles.x + (_speed) : DOOR.transform.localPosition.x + (_speed * Time.deltaTime), 0, 0);
            }
            if (_angle == RenroRix_tool_vars.XYZ.Y)
            {
                return new Vector3(0,_rotate == true ? DOOR.transform.localEulerAngles.y + (_speed) : DOOR.transform.localPosition.y + (_speed * Time.deltaTime) , 0);
            }
            return new Vector3(0,0,_rotate == true ? DOOR.transform.localEulerAngles.z + (_speed) : DOOR.transform.localPosition.z + (_speed * Time.deltaTime));
        }
    
        /// <summary>
        /// Sliding compares position with zero directly. Rotation must cope with localEulerAngles
        /// wrapping into 0..360: a forward door is closed once its angle drops below 0 and wraps
        /// above the limit; a backward door is closed once it passes 360 and wraps into [0, 360 -
        /// |limit|).
        /// </summary>
        bool CheckCloseRequest()
        {
            //MOVE :
            if (_rotate == false)
            {
                ///FORWARD OPEN :
                if (_maxOpenValue > 0)
                {
                    if(_angle == RenroRix_tool_vars.XYZ.X)
                    {
                        return DOOR.transform.localPosition.x <= 0;
                    }
                    if(_angle == RenroRix_tool_vars.XYZ.Y)
                    {
                        return DOOR.transform.localPosition.y <= 0;
                    }
                    return DOOR.transform.localPosition.z <= 0;
                }
                if(_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return DOOR.transform.localPosition.x >= 0;
                }
                if(_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return DOOR.transform.localPosition.y >= 0;
                }
                return DOOR.transform.localPosition.z >= 0;
            }    
            
            //ROTATE :
            /// FULL ROTATE (FORWARD) :
            if (_maxOpenAngle > 0)
            {
                if(_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return DOOR.transform.localEulerAngles.x > _maxOpenAngle;
                }
                if(_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return DOOR.transform.localEulerAngles.y > _maxOpenAngle;
                }
                return DOOR.transform.localEulerAngles.z > _maxOpenAngle;
            }
            //PARTY ROTATE (BACKWARDS) :
            if(_angle == RenroRix_tool_vars.XYZ.X)
            {
                // Example for _maxOpenAngle -90: the angle rises 273, ... 357, then 360 reads back
                // as 0, which lies in [0, 270), so closing ends.
                return DOOR.transform.localEulerAngles.x >= 0 && DOOR.transform.localEulerAngles.x < 360 - Mathf.Abs(_maxOpenAngle) ;
            }
            if(_angle == RenroRix_tool_vars.XYZ.Y)
            {
                return DOOR.transform.localEulerAngles.y >= 0 && DOOR.transform.localEulerAngles.y < 360 - Mathf.Abs(_maxOpenAngle) ;
            }
            
            return DOOR.transform.localEulerAngles.z >= 0 && DOOR.transform.localEulerAngles.z < 360 - Mathf.Abs(_maxOpenAngle) ;
        }
    
        Vector3 GetRotateOpenVector()
        {
            bool _isForwardOpen = false;
            if (_rotate == true && _maxOpenAngle > 0)
            {
                _isForwardOpen = true;
            }
                
            if (_rotate == false && _maxOpenValue > 0)
            {
                _isForwardOpen = true;
            }
            
            if (_isForwardOpen == true)
            {
                if (_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return new Vector3(_rotate == true ? DOOR.transform.localEulerAngles.x + _speed : DOOR.transform.localPosition.x + (_speed * Time.deltaTime), 0, 0);
                }
                if (_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return new Vector3(0,_rotate == true ? DOOR.transform.localEulerAngles.y + _speed : DOOR.transform.localPosition.y + (_speed * Time.deltaTime), 0);
                }
                return new Vector3(0,0,_rotate == true ? DOOR.transform.localEulerAngles.z + _speed : DOOR.transform.localPosition.z + (_speed * Time.deltaTime));
            }
            if (_angle == RenroRix_tool_vars.XYZ.X)
            {
                return new Vector3(_rotate == true ? DOOR.transform.localEulerAngles.x - _speed : DOOR.transform.localPosition.x - (_speed * Time.deltaTime), 0, 0);
            }
            if (_angle == RenroRix_tool_vars.XYZ.Y)
            {
                return new Vector3(0,_rotate == true ? DOOR.transform.localEulerAngles.y - _speed : DOOR.transform.localPosition.y - (_speed * Time.deltaTime) , 0);
            }
            return new Vector3(0,0,_rotate == true ? DOOR.transform.localEulerAngles.z - _speed : DOOR.transform.localPosition.z - (_speed * Time.deltaTime));
        }
    
        /// <summary>
        /// For a backward rotation the first step wraps 0 to just under 360, so the test is against
        /// 360 - |limit|: with -90 and _speed 3 the angle reads 357, 354, ... and opening stops at
        /// 270.
        /// </summary>
        bool CheckOpenRequest()
        {
            //MOVE :
            if (_rotate == false)
            {
                ///FORWARD OPEN :
                if (_maxOpenValue > 0)
                {
                    if(_angle == RenroRix_tool_vars.XYZ.X)
                    {
                        return DOOR.transform.localPosition.x >= _maxOpenValue;
                    }
                    if(_angle == RenroRix_tool_vars.XYZ.Y)
                    {
                        return DOOR.transform.localPosition.y >= _maxOpenValue;
                    }
                    return DOOR.transform.localPosition.z >= _maxOpenValue;
                }
                if(_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return DOOR.transform.localPosition.x <= _maxOpenValue;
                }
                if(_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return DOOR.transform.localPosition.y <= _maxOpenValue;
                }
                return DOOR.transform.localPosition.z <= _maxOpenValue;
            }    
            
            //ROTATE : :
            /// FULL ROTATE (FORWARD) :
            if (_maxOpenAngle > 0)
            {
                if(_angle == RenroRix_tool_vars.XYZ.X)
                {
                    return DOOR.transform.localEulerAngles.x >= _maxOpenAngle;
                }
                if(_angle == RenroRix_tool_vars.XYZ.Y)
                {
                    return DOOR.transform.localEulerAngles.y >= _maxOpenAngle;
                }
                return DOOR.transform.localEulerAngles.z >= _maxOpenAngle;
            }
            //PARTY ROTATE (BACKWARDS) :
            if(_angle == RenroRix_tool_vars.XYZ.X)
            {
                return DOOR.transform.localEulerAngles.x <= 360 - Mathf.Abs(_maxOpenAngle);
            }
            if(_angle == RenroRix_tool_vars.XYZ.Y)
            {
                return DOOR.transform.localEulerAngles.y <= 360 - Mathf.Abs(_maxOpenAngle);
            }
            return DOOR.transform.localEulerAngles.z <= 360 - Mathf.Abs(_maxOpenAngle);
        }
    }
}
