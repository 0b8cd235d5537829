/*
 * Runs the map selection screen from PlayerPrefs: a "map" + index key of 1 marks a map unlocked,
 * and "Coin" holds the balance. Info supplies prices and scene indices. Selecting a map sets
 * Info.mCurrentMap; unlocking one spends coins and refreshes the lock overlays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChooseMap : MonoBehaviour
{
	//we need to order two arrays.
	[SerializeField]
	private Text m_myCoin;
	[SerializeField]
	private GameObject[] m_ArrayUnlockMap;
	[SerializeField]
	private GameObject m_Selector;
	[SerializeField]
	private Vector2[] m_ArrayMapPosition;
	[SerializeField]
	private AudioClip m_AudioClipClickSound;
	private AudioSource m_AudioSource;
	#region btn
	private void Start()
	{
		updateInfo();
		// The AudioSource is fetched here, so the button handlers rely on Start having run.
		m_AudioSource = GetComponent<AudioSource>();
	}
	public void btnSelectMap(int mapIndex)
	{
		// Map 0 is always selectable and others need their unlock flag; otherwise only the click
		// sound plays.
		if (PlayerPrefs.GetInt("map" + mapIndex) == 1 || mapIndex == 0)
		{
			m_Selector.transform.localPosition = m_ArrayMapPosition[mapIndex];
			Info.mCurrentMap = Info.mArrayMapSceneIndex[mapIndex];
		}
		ButtonClickSoundEffect();
	}
	public void btnUnlockMap(int mapIndex)
	{
		int coin = PlayerPrefs.GetInt("Coin");
		// The price is deducted only when the balance covers it.
		if (coin >= Info.mArrayMapPrice[mapIndex])
		{
			PlayerPrefs.SetInt("map" + mapIndex, 1);
			PlayerPrefs.SetInt("Coin", coin - Info.mArrayMapPrice[mapIndex]);
			updateInfo();
		}
		ButtonClickSoundEffect();
	}
	#endregion
	//update
	private void updateInfo()
	{
		//update coin.
		m_myCoin.text = PlayerPrefs.GetInt("Coin").ToString("n0");
		//check and init the status hidden.
		for (byte i = 0; i < m_ArrayUnlockMap.Length; i++)
		{
			// Overlay i belongs to map i + 1, since map 0 has none; missing flags are stored as 0.
			if (!PlayerPrefs.HasKey("map" + (i + 1)))
			{
				PlayerPrefs.SetInt("map" + (i + 1), 0);
			}
			if (PlayerPrefs.GetInt("map" + (i + 1)) == 1)
			{
				m_ArrayUnlockMap[i].SetActive(false);
			}
		}
	}

	public void LoadScene(int index)
	{
		ButtonClickSoundEffect();
		SceneManager.LoadScene(index);
	}

	private void ButtonClickSoundEffect()
	{
		m_AudioSource.PlayOneShot(m_AudioClipClickSound, 1);
	}
}
