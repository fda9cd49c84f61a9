/*
 * Shows a loading screen. After a fixed 2 s wait it starts loading the scene named in
 * StaticVariables.sv_sLoadScene asynchronously, and Update fills the progress bar from that
 * operation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour {

    public Image _progressBar;
    public Text _LoadingText;
    private AsyncOperation _AsyncProcess;
    public Image[] _FootArray;
    public Sprite _enabledSpr;
	// Use this for initialization
    

	void Start ()
    {
        GameObject gb = new GameObject();


        iTween.MoveTo(gb, iTween.Hash("x", 10, "time", 1.0f));

        if (_progressBar)
        {
            _progressBar.fillAmount = 0;
        }
        StartCoroutine(ChangeSceneWithDelay(2.0f));
	}

    private IEnumerator ChangeSceneWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        _AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables.sv_sLoadScene);
        _AsyncProcess.allowSceneActivation = true;
    }

	// Update is called once per frame
	void Update ()
    {
        if (_AsyncProcess != null)
        {
            // Unity's async progress holds at 0.9 until activation, so dividing by 0.9 maps it to
            // the range 0 to 1. For example, a progress of 0.45 fills half the bar.
            if (_progressBar) _progressBar.fillAmount = _AsyncProcess.progress / 0.9f;
            _LoadingText.text = "loading... ";
        }
	}
}
