/*
 * Runs the garage screen, where the player picks a bike, sees its stored stats and unlocks or
 * upgrades it. Coins live under the PlayerPrefs key "Coin", each stat under "BikePower" + bike
 * index + stat index, and each lock under "LockBike" + bike index, where 0 means unlocked.
 * BtnBike, UpgaragePower and BuyBike change this state and then call LoadDataBike, which redraws
 * the bars and decides which buttons are enabled. Update turns the chosen model and plays two
 * animations that button handlers start by setting flags: the camera gliding to the bike and the
 * upgrade board sliding in or out. Choosing an unlocked bike writes its index to
 * C_SceneGame.m_iMotorBikeSelected, which V_MotorBike reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Garage : MonoBehaviour
{
    [SerializeField]
    private GameObject[] mArrayBike;
    [SerializeField]
    private Button[] mArrayButton;
    [SerializeField]
    private Vector2[] mArrayTransformUpgarageBoard;

    [SerializeField]
    private Image[] mPower;
    [SerializeField]
    private Button[] mbtnArrayButtonUpgrage;
    [SerializeField]
    private Text[] mTextArrayPower;

    [SerializeField]
    private GameObject mCamera;
    [SerializeField]
    private GameObject mImgBike;

    [SerializeField]
    private GameObject mUpgarageBoard;
    [SerializeField]
    private GameObject mUnlockBoard;

    [SerializeField]
    private Button btnUpgarage;

    [SerializeField]
    private Button btnPlay;
    [SerializeField]
    private Button btnBuyBike;
    [SerializeField]
    private Text mTextCoin;
    [SerializeField]
    private Text mTextPrice;
    [SerializeField]
    private AudioClip mSoundEffectButton;


    /// <summary>
    /// Direction of the next board slide; it flips only when both pieces have arrived.
    /// </summary>
    private bool isWay = true;

    private AudioSource mAudioSource;

    private int mCoin;
    private int mCurrentBike;
    /// <summary>
    /// BtnBike sets this to the same value as mCurrentBike; it indexes the model array.
    /// </summary>
    private byte mByteBikeIndex;

    private bool mBoolCameraIsMove;
    private bool mBoolUpgarageIsMove;
    private bool mBoolPaintIsMove;


    /// <summary>
    /// A stat of 50 gives a bar 176.25 wide, and a stat of 100 gives the full 352.5.
    /// </summary>
    private Vector2 mPowerVector2 = new Vector2(352.5f, 29); // 3.525 ~power(100%), 0.29~l 

    private Vector2 tempVector2;
    //-------------------------------------------------------

    void Start()
    {
        // LoadDataBike treats a missing lock key as locked, so bike 0 is written as unlocked on
        // first run.
        if (!PlayerPrefs.HasKey("LockBike0"))
        {
            PlayerPrefs.SetInt("LockBike0", 0);
        }
        mCoin = PlayerPrefs.GetInt("Coin");
        mTextCoin.text = mCoin.ToString("n0");
        mCurrentBike = 0;
        LoadDataBike(mCurrentBike);
        mAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Spins the shown model 20 degrees per second about the y axis.
        mArrayBike[mByteBikeIndex].transform.eulerAngles += new Vector3(0, 1, 0) * 20 * Time.deltaTime;
        MoveBike();
        MoveUpgarage(mImgBike, mUpgarageBoard, ref mBoolUpgarageIsMove, btnUpgarage);
    }

    private void MoveBike()
    {
        if (mBoolCameraIsMove)
        {
            Vector3 tempVector3 = mCamera.transform.position;
            tempVector3.x = mArrayBike[mByteBikeIndex].transform.position.x;
            // MoveTowards returns exactly the target once within one step, so the equality test
            // below ends the glide.
            mCamera.transform.position = Vector3.MoveTowards(mCamera.transform.position, tempVector3, 50 * Time.deltaTime);
            if (mCamera.transform.position.x == tempVector3.x)
            {
                mBoolCameraIsMove = false;
            }
        }
    }
    /// <summary>
    /// The parameters hide the fields of the same names, and Update passes those fields in. Because
    /// check is by ref, clearing it stops the animation. The image moves 500 units per second and
    /// the board 1000.
    /// </summary>
    private void MoveUpgarage(GameObject mImgBike, GameObject mboard, ref bool check, Button btnUpgarage)
    {
        if (check)
        {
            if (isWay)
            {
                mImgBike.transform.localPosition = Vector2.MoveTowards(mImgBike.transform.localPosition, mArrayTransformUpgarageBoard[1], 500 * Time.deltaTime);
                mboard.transform.localPosition = Vector2.MoveTowards(mboard.transform.localPosition, mArrayTransformUpgarageBoard[3], 1000 * Time.deltaTime);

                // Only the x values are compared, and both pieces must arrive before the direction
                // flips and the button is re-enabled.
                if (mImgBike.transform.localPosition.x == mArrayTransformUpgarageBoard[1].x)
                {
                    if (mboard.transform.localPosition.x == mArrayTransformUpgarageBoard[3].x)
                    {
                        isWay = false;
                        check = false;
                        btnUpgarage.interactable = true;
                    }

                }

            }
            else
            {
                mImgBike.transform.localPosition = Vector2.MoveTowards(mImgBike.transform.localPosition, mArrayTransformUpgarageBoard[0], 500 * Time.deltaTime);
                mboard.transform.localPosition = Vector2.MoveTowards(mboard.transform.localPosition, mArrayTransformUpgarageBoard[2], 1000 * Time.deltaTime);
                if (mImgBike.transform.localPosition.x == mArrayTransformUpgarageBoard[0].x)
                {
                    if (mboard.transform.localPosition.x == mArrayTransformUpgarageBoard[2].x)
                    {
                        isWay = true;
                        check = false;
                        btnUpgarage.interactable = true;
                    }

                }
            }
        }

    }

    /// <summary>
    /// Disables the chosen bike's button and enables all the others, so the current choice can't be
    /// clicked again.
    /// </summary>
    public void BtnBike(int index)
    {
        ButtonClickSoundEffect();

        mByteBikeIndex = (byte)index;
        for (byte i = 0; i < mArrayButton.Length; i++)
        {
            if (index == i) mArrayButton[i].interactable = false;
            else mArrayButton[i].interactable = true;
        }
        mCurrentBike = index;
        LoadDataBike(index);
        mBoolCameraIsMove = true;
    }

    public void BtnUpgarageBoard()
    {
        ButtonClickSoundEffect();
        mBoolUpgarageIsMove = true;
        // Stays disabled until MoveUpgarage finishes, so a slide can't be restarted halfway.
        btnUpgarage.interactable = false;
    }

    /// <summary>
    /// Stats are seeded from Info.mArrayIntPowerOfCar, three entries per bike; for example, bike 2,
    /// stat 1 reads entry 7. An upgrade button is disabled at a stat of exactly 100, on a locked
    /// bike, or under 2000 coins.
    /// </summary>
    private void LoadDataBike(int index)
    {
        for (byte i = 0; i < mPower.Length; i++)
        {
            if (!PlayerPrefs.HasKey("BikePower" + index + i)) // bike,power & controll , "BikePower00"=power[0].rec[0]...
            {
                PlayerPrefs.SetInt("BikePower" + index + i, Info.mArrayIntPowerOfCar[(i+(index*3))]); //power va controll mac dinh 50% va giam toc max(3) 
            }
            int temp = PlayerPrefs.GetInt("BikePower" + index + i); // lay gia tri power-> BikePower+index+i /BikePower00 tu 30-100
            mPower[i].rectTransform.sizeDelta = new Vector2(mPowerVector2.x * temp / 100, mPowerVector2.y);
            mTextArrayPower[i].text = temp.ToString();

            // The default of 1 counts a bike never seen before as locked, because its key is only
            // written further down.
            if (temp == 100 || PlayerPrefs.GetInt("LockBike" + index, 1) == 1||mCoin< 2000)
            {
                mbtnArrayButtonUpgrage[i].interactable = false;
            }
            else
            {
                mbtnArrayButtonUpgrage[i].interactable = true;
            }
        }
        if (!PlayerPrefs.HasKey("LockBike" + index))
        {
            PlayerPrefs.SetInt("LockBike" + index, 1);
        }
        if (PlayerPrefs.GetInt("LockBike" + index) == 0)
        {
            mUnlockBoard.SetActive(false);
            btnPlay.interactable = true;
            
        }
        else
        {
            
            int price = Info.mArrayIntPriceBike[index];
            mTextPrice.text = price.ToString("n0");
            mUnlockBoard.SetActive(true);
            btnPlay.interactable = false;

            // Buy is enabled only when the coins cover the price.
            if (mCoin < price)
            {
                btnBuyBike.interactable = false;
            }
            else
            {
                btnBuyBike.interactable = true;
            }
        }
        // A locked bike never becomes the race bike, so the previous choice stands.
        if (PlayerPrefs.GetInt("LockBike" + index) == 0)
        {
            C_SceneGame.m_iMotorBikeSelected = (byte)index;
        }
    }

    /// <summary>
    /// The index is the stat slot. For example, with 2500 coins and a stat of 60, the player ends
    /// with 500 coins and a stat of 65.
    /// </summary>
    public void UpgaragePower(int index)
    {
        ButtonClickSoundEffect();
        if (mCoin>= 2000)
        {
            mCoin -= 2000;
            mTextCoin.text = mCoin.ToString("n0");
            PlayerPrefs.SetInt("Coin", mCoin);
            PlayerPrefs.SetInt("BikePower" + mCurrentBike + index, PlayerPrefs.GetInt("BikePower" + mCurrentBike + index) + 5); //update power and controll 5%
        }
        // Redraws even when the purchase was refused.
        LoadDataBike(mCurrentBike);
    }

    public void BuyBike()
    {
        ButtonClickSoundEffect();
        if (mCoin >= Info.mArrayIntPriceBike[mCurrentBike])
        {
            mCoin -= Info.mArrayIntPriceBike[mCurrentBike];
            PlayerPrefs.SetInt("LockBike" + mCurrentBike, 0);
            PlayerPrefs.SetInt("Coin", mCoin);
            // The reload hides the unlock board, enables Play and selects the bike.
            LoadDataBike(mCurrentBike);
            mTextCoin.text = mCoin.ToString("n0");
        }
    }

    public void LoadScene(int index)
    {
        ButtonClickSoundEffect();
        SceneManager.LoadScene(index);

    }

    private void ButtonClickSoundEffect()
    {
        mAudioSource.PlayOneShot(mSoundEffectButton, 1);
    }
}
