/*
 * Loads Info.mCurrentMap asynchronously; each frame it shows the progress as a whole percent and
 * fills the bar to the same fraction until the load is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    [SerializeField]
    private Text mTxtPercent;
    [SerializeField]
    private Image mImgProcess;
    void Start()
    {
        StartCoroutine(loadLevel());
    }

    IEnumerator loadLevel()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(Info.mCurrentMap);
        while (!async.isDone)
        {
            int progress = (int)(async.progress  * 100);
           
            mTxtPercent.text = "" + progress;
            mImgProcess.fillAmount = (float)progress /100;
            Debug.Log("ok");
            yield return 0;
           
        }
    }

}
