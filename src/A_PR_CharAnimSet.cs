/*
 * Drives a character preview stand from inspector values checked every frame. SetCharacter shows
 * the prefabs of the chosen character, and SetWeapon shows the chosen weapon's prefabs and
 * restarts the animator's Weapon integer. SetPose places the object at fixed positions for pistol
 * poses. The _cur fields remember what was last applied, so model and weapon changes run only when
 * the chosen value differs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class A_PR_CharAnimSet : MonoBehaviour
{
    [System.Serializable]
    public class CharactersModels
    {
        public Character _character;
        public List<GameObject> _prefabs = new List<GameObject>();
    }
    [System.Serializable]
    public class CharactersWeapons
    {
        public Weapon _weapon;
        public List<GameObject> _prefabs = new List<GameObject>();
    }

    public enum Character
    {
        None,
        FemalePunk,
        MaleWanderer,
    }
    
    public enum Pose
    {
        A,  // Pistol
        B,  // Pistol
        C,  // Pistol
    }

    public enum Weapon
    {
        None,
        Pistol,
        Crossbow,
        Palka,
    }

    [Header("Setup")] public Animator _animator;
    /// <summary>
    /// Each entry lists the scene objects shown for one character; every other entry's objects are
    /// hidden.
    /// </summary>
    [Header("Setup Chars")] public List<CharactersModels> _models = new List<CharactersModels>();

    public List<CharactersWeapons> _weapons = new List<CharactersWeapons>();

    [Header("Runtime")] 
    public Character _character;
    /// <summary>
    /// Starts as None, so with _character also None no model is toggled until a different value is
    /// picked.
    /// </summary>
    private Character _curCharacter;

    public Pose _pose;

    public Weapon _weapon;
    private Weapon _curWeapon;

    private void Update()
    {
        // Weapon runs before pose, so a pose change applies on the frame _curWeapon becomes
        // Pistol.
        SetCharacter();
        SetWeapon();
        SetPose();
    }

    /// <summary>
    /// Sets Weapon to -2, then after 0.05 s to the target number, so the animator sees the value
    /// change even when it was already that number.
    /// </summary>
    private IEnumerator _InstantWeaponSwitch(int weaponNumber)
    {
        _animator.SetInteger("Weapon", -2);
        
        yield return RenroRix_tool_vars.WAIT_0_05_SEC;
        
        _animator.SetInteger("Weapon", weaponNumber);
        
        yield return true;
    }
    
    private void SetWeapon()
    {
        // Pistol maps to 1, Crossbow to 2 and Palka to 3 in the animator.
        if (_curWeapon != _weapon)
        {
            if (_weapon == Weapon.Pistol)
            {
                _curWeapon = _weapon;
                StartCoroutine(_InstantWeaponSwitch(1));
            }
            if (_weapon == Weapon.Crossbow)
            {
                _curWeapon = _weapon;
                StartCoroutine(_InstantWeaponSwitch(2));
            }
            if (_weapon == Weapon.Palka)
            {
                _curWeapon = _weapon;
                StartCoroutine(_InstantWeaponSwitch(3));
            }
            
            _curWeapon = _weapon;
            
            // Hides every weapon prefab first, so only the matching group stays visible.
            foreach (var weapon in _weapons)
            {
                foreach (var obj in weapon._prefabs)
                {
                    obj.SetActive(false);
                }
            }
            
            foreach (var weapon in _weapons)
            {
                if (weapon._weapon == _curWeapon)
                {
                    foreach (var obj in weapon._prefabs)
                    {
                        obj.SetActive(true);
                    }
                    // Stops at the first matching entry; later entries for the same weapon stay
                    // hidden.
                    return;
                }
            }
        }
    }

    private void SetPose()
    {
        // Only pistol poses exist. The world position and rotation are rewritten every frame,
        // overriding any other movement of this object.
        if (_curWeapon == Weapon.Pistol)
        {
            if (_pose == Pose.A)
            {
                gameObject.transform.position = new Vector3(-0.191f, -0.818f,2.207f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(-7.041f,-143.492f,6.693f));
            }
            if (_pose == Pose.B)
            {
                gameObject.transform.position = new Vector3(-0.191f, -0.818f,2.207f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(-9.703f,-99.815f,0.013f));
            }
            if (_pose == Pose.C)
            {
                gameObject.transform.position = new Vector3(-0.427f, -1.052f,2.165f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(-6.335001f,-214.4f,-8.994f));
            }
        }
    }

    private void SetCharacter()
    {
        // Picking Character.None hides every model, since no entry is expected to match it.
        if (_curCharacter == _character) return;

        foreach (var model in _models)
        {
            foreach (var obj in model._prefabs)
            {
                obj.SetActive(false);
            }
        }
        
        foreach (var model in _models)
        {
            if (model._character == _character)
            {
                foreach (var obj in model._prefabs)
                {
                    obj.SetActive(true);
                }
                break;
            }
        }

        _curCharacter = _character;
    }
}
