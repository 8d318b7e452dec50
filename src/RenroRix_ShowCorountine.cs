/*
 * Reveals the listed objects one per second after the component is enabled, and hides all of them
 * again on disable. Each step activates one object and then starts a fresh coroutine for the next
 * index. With three objects they appear at one, two and three seconds. The list must hold at least
 * one entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class RenroRix_ShowCorountine : MonoBehaviour
{

	public List<GameObject> GO;

    void OnEnable()
    {
        StartCoroutine(ShowCorountine());
    }

    void OnDisable()
    {
        Hide();
    }

    IEnumerator ShowCorountine(int _i=0)
    {
        yield return RenroRix_tool_vars.WAIT_1_SEC;
        GO[_i].SetActive(true);
        _i++;
        if (_i < GO.Count)
        {
            StartCoroutine(ShowCorountine(_i));
        }

    }

    void Hide()
    {
        foreach (GameObject go in GO)
        {
            go.SetActive(false);
        }
    }

}
