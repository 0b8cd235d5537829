/*
 * Runs the race HUD and the tally after a failed run. Awake publishes the instance in self, so the
 * bike can write speed and distance and report failure. While C_SceneGame.self.m_bEndGame is
 * false, Update advances the timer. Once it is true and waitingForDialog has captured the results,
 * each frame moves the tally on in stages: distance, then coins for the distance, then the cup
 * counter, then coins for the points. At the end it saves the coins and best distance, shows the
 * buttons and requests an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class V_SceneGame : MonoBehaviour
{
    public static V_SceneGame self;
    
    [SerializeField]
    [Header("V_SceneGame")]
    private GameObject[] m_LevelMaps;
    [SerializeField]
    private Transform[] m_StartCameraPosition;
    [SerializeField]
    private V_MotorBike[] m_Bikes;

    [SerializeField]
    private Text mTxTCoin;
    [SerializeField]
    private Text mTxtCup;
    [SerializeField]
    private Text mTxTRoad;
    [SerializeField]
    private Text mTxTBestScore;

    [SerializeField]
    private Admob mAdmob;

    private int mCoin;
    [Header("Pause Game")]
    [SerializeField]
    private Image m_imgPause;
    [SerializeField]
    private Sprite[] m_sprPause;
    [SerializeField]
    private GameObject m_goPause;

    [Header("Level info")]
    [SerializeField]
    private Text m_txtLevelInfo;

    [SerializeField]
    [Header("Timer")]
    private float m_fTimeEslapsed;
    [SerializeField]
    private Text m_txtTime;

    [SerializeField]
    [Header ("Mission Failed")]
    private GameObject mPanel;
    [SerializeField]
    private GameObject m_goMissionFailed;
    [SerializeField]
    public Text m_txtKPH;
    [SerializeField]
    public Text m_txtDistance;
    /// <summary>
    /// Set only after the result values are captured; cleared when the tally finishes.
    /// </summary>
    private bool isUpdateWhenFail;
    /// <summary>
    /// These flags make each coin target get computed once, on the first frame of its stage.
    /// </summary>
    private bool plusCoinMove;
    private bool plusCoinCup;

    private float mCupFail;
    private float mRoadFail;
    private int tempCoinPlus;

    [SerializeField]
    private GameObject m_ButtonFail;

    private AudioSource mAudiosource;
    [SerializeField]
    private AudioClip mButtonSound;
    [SerializeField]
    private AudioClip twoklaxon;
    [SerializeField]
    private AudioClip klaxon;
    void Start(){
        if (!PlayerPrefs.HasKey("Coin"))
        {
            PlayerPrefs.SetInt("Coin", 0);
        }
        mCoin = PlayerPrefs.GetInt("Coin");
        mTxTCoin.text = mCoin.ToString("n0");

        mAudiosource = GetComponent<AudioSource>();
    }

    void Awake()
    {
        self = this;
    }

    void Update()
    {
        if (C_SceneGame.self.m_bEndGame ==true)
        {
            UpdateInfoWhenFail();
        }
        else
        {
            UpdateTime();
        }
    
    }

    public void ButtonPause_OnClick()
    {
        // The sprite itself records the pause state: sprite 0 means paused. A timeScale of 0 also
        // stops the timer.
        if (m_imgPause.sprite == m_sprPause[0])
        {
            m_imgPause.sprite = m_sprPause[1];
            m_goPause.SetActive(false);
            Time.timeScale = 1;
        }
        else
        {
            m_imgPause.sprite = m_sprPause[0];
            m_goPause.SetActive(true);
            Time.timeScale = 0;
        }

        btnClickSound();
    }

    void UpdateTime()
    {
        m_fTimeEslapsed += Time.deltaTime;
        m_txtTime.text = m_fTimeEslapsed.ToString("0.0");
    }

    public void OnMissionFailed(){
        StartCoroutine(waitingForDialog());
    }

    /// <summary>
    /// The results are parsed from the HUD text, so the tally uses the same figures the player saw.
    /// </summary>
    IEnumerator waitingForDialog() {
        yield return new WaitForSeconds(0.75f);
        mPanel.SetActive(true);

        yield return new WaitForSeconds(1f);
        m_goMissionFailed.SetActive(true);
        mCupFail = float.Parse(C_SceneGame.self.txtPoint.text);
        mRoadFail = float.Parse(m_txtDistance.text);

        isUpdateWhenFail = true;
    }

    /// <summary>
    /// Any nonzero index is replaced by the current map, so 0 means home and anything else means
    /// restart. The timeScale reset undoes a pause.
    /// </summary>
    public void RestartAndGoHome(int ScenIndex)
    {
        if (ScenIndex != 0)
        {
            ScenIndex = Info.mCurrentMap;
        }
        btnClickSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(ScenIndex);
        mAdmob.DestroyBannerAds();
    }

    private void UpdateInfoWhenFail()
    {
        if (!isUpdateWhenFail) {
            return;
        }
        float tempRoad = float.Parse(mTxTRoad.text);

        if (tempRoad < mRoadFail)
        {
            // Above 1 km, each frame adds a twentieth of the total; 4.0 km takes 20 frames at 0.2.
            // An overshoot is corrected by the snap in the else branch.
            if (mRoadFail <= 1) tempRoad += 0.1F;
            else tempRoad += mRoadFail / 20;// 35.7/20 =1.785/tick, 1.89/14, fake ngẫu nhiên 
            mTxTRoad.text = tempRoad.ToString("0.0");
        }
        else
        {
            mTxTRoad.text = mRoadFail.ToString("0.0");
            if (!plusCoinMove)
            {
                // For example, 4.0 km earns 400 coins, counted up 20 per frame, with a snap to the
                // exact target.
                tempCoinPlus = mCoin + (int)(mRoadFail * 100); // thuat toan cong ngau nhien fake theo tick
                plusCoinMove = true;
            }
            if (mCoin < tempCoinPlus)
            {
                mCoin += 20;
                mTxTCoin.text = mCoin.ToString("n0");
            }
            else
            {
                mCoin = tempCoinPlus;
                mTxTCoin.text = mCoin.ToString("n0");

                float tempCup = float.Parse(mTxtCup.text);

                if (tempCup < mCupFail)
                {
                    // The cup counter also climbs a twentieth per frame; 300 points takes 15
                    // frames.
                    tempCup += mCupFail/20;
                    mTxtCup.text = tempCup.ToString();
                }
                else
                {
                    mTxtCup.text = mCupFail.ToString();
                    if (!plusCoinCup)
                    {
                        // Points turn into coins one for one.
                        tempCoinPlus = mCoin + (int)mCupFail;
                        plusCoinCup = true;
                    }
                    if (mCoin < tempCoinPlus)
                    {
                        mCoin += 20;
                        mTxTCoin.text = mCoin.ToString("n0");
                    }
                    else
                    {
                        mCoin = tempCoinPlus;
                        mTxTCoin.text = mCoin.ToString("n0");
                        isUpdateWhenFail = false;
                        m_ButtonFail.SetActive(true);
                        PlayerPrefs.SetInt("Coin", mCoin);

                        if (!PlayerPrefs.HasKey("BestScore"))
                        {
                            PlayerPrefs.SetFloat("BestScore", 0);
                        }
                        float bestScore = PlayerPrefs.GetFloat("BestScore");

                        // The best score holds the longest distance, not the points.
                        if (bestScore< mRoadFail)
                        {
                            bestScore = mRoadFail;
                            PlayerPrefs.SetFloat("BestScore", bestScore);
                        }

                        mTxTBestScore.text = "best score : " + bestScore + " km";
                        mTxTBestScore.gameObject.SetActive(true);

                        mAdmob.DestroyBannerAds();
                        mAdmob.ShowInterstitialAd();
                    }
                }
            }
        }
    }

    public void btnClickSound()
    {
        mAudiosource.PlayOneShot(mButtonSound, 1);
    }

    public void klaxonCar(byte type)
    {

        // Type 0 plays the double horn; any other value plays the single one.
        if (type == 0)
        {
            mAudiosource.PlayOneShot(twoklaxon, 1);
        }
        else
        {
            mAudiosource.PlayOneShot(klaxon, 1);
        }
    }

}
