/*
 * Shows a logo for two seconds, destroys it and reveals the loading object, then after two more
 * seconds loads the "GamePlay" scene asynchronously. The coroutine only raises m_bLoading; Update
 * picks it up and clears it, so LoadingGame starts once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KakaoLogin : MonoBehaviour {
    public GUITexture m_GImgKakaoLogoScr;
    public GameObject m_GameLoading;

    // Use this for initialization
    void Start () {        
        m_GameLoading.SetActive(false);
        StartCoroutine(KakaoLogoScr());        
	}

    IEnumerator KakaoLogoScr()
    {
        yield return new WaitForSeconds(2);
        Destroy(m_GImgKakaoLogoScr.gameObject);
        m_GameLoading.SetActive(true);

        yield return new WaitForSeconds(2);
        m_bLoading = true;        
    }

    IEnumerator LoadingGame()
    {
        yield return null;
        AsyncOperation async = Application.LoadLevelAsync("GamePlay");
        yield return async;
    }

    bool m_bLoading = false;

	// Update is called once per frame
	void Update () {
        if (m_bLoading == true)
        {
            m_bLoading = false;
            StartCoroutine(LoadingGame());
        }	
	}
}
