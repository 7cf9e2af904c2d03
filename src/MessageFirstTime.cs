/*
 * Two seconds after start, activates tmp, but only when the saved "first_tuto" preference is zero
 * or has never been set.
 */
using System.Collections;
using UnityEngine;

public class MessageFirstTime : MonoBehaviour
{
    public GameObject tmp;

    private void Start()
    {
        if (PlayerPrefs.GetInt("first_tuto") == 0)
            StartCoroutine(onCoroutine());
    }

    private IEnumerator onCoroutine()
    {
        yield return new WaitForSeconds(2);
        tmp.SetActive(true);
    }
}
