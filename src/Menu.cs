/*
 * Handles the main menu: a scene loader that first shows a loading panel, buttons that open
 * external pages, the About panel and a sound toggle. Volume is stored under "Volume" as 1 for on
 * or 0 for off. checkVolume writes 1 on first run and applies the value to the global
 * AudioListener volume and the button's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

    [SerializeField]
    private Button mBtnVolume;

    [SerializeField]
    private Sprite mOn;
    [SerializeField]
    private Sprite mOff;

    [SerializeField]
    private AudioClip mButtonClickSound;

    private AudioSource mAudioSource;
    //---------------------------------------

    [SerializeField]
    private GameObject AboutBoard;

    [SerializeField]
    private GameObject loadingPanel;
    /// <summary>
    /// checkVolume plays no sound, so it can run before the audio source is fetched.
    /// </summary>
    void Start () {

        checkVolume();

        mAudioSource = GetComponent<AudioSource>();
	}

	public void LoadScene(int indexScene){
        
		loadingPanel.SetActive(true);
        ButtonClickSound();
		SceneManager.LoadScene(indexScene);
	}

    public void btnMoreGame(){
        ButtonClickSound();
        Application.OpenURL("market://search?q=pub:ExamplePublisher");

    }

    public void btnWebsite(){
        ButtonClickSound();
        Application.OpenURL("http://publisher.example");

    }
    public void btnRate(){
        ButtonClickSound();
        Application.OpenURL("market://details?id=YOUR_APP_ID");

    }

    public void btnAbout(){
        ButtonClickSound();
        AboutBoard.SetActive(true);
    }

    /// <summary>
    /// Any stored value other than 1 counts as off, so a toggle from off writes 1.
    /// </summary>
    public void btnVolume(){
        int temp = PlayerPrefs.GetInt("Volume");
        if (temp == 1) PlayerPrefs.SetInt("Volume", 0);
        else PlayerPrefs.SetInt("Volume", 1);

        checkVolume();
        
    }

    void checkVolume(){

        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetInt("Volume", 1);
        }

        int temp = PlayerPrefs.GetInt("Volume");

        if (temp == 1) {
            mBtnVolume.GetComponent<Image>().sprite = mOn;
            AudioListener.volume = 1;
        }
        else
        {
            mBtnVolume.GetComponent<Image>().sprite = mOff;
            AudioListener.volume = 0;
        }
    }

    private void ButtonClickSound()
    {
        mAudioSource.PlayOneShot(mButtonClickSound, 1);
    }
   
    public void ButtonOkAbout()
    {
        ButtonClickSound();
        AboutBoard.SetActive(false);
    }
}
