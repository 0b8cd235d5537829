/*
 * Places pooled cars and trucks in three rows, with at most three vehicles per row across four
 * lane slots. Vehicles are inactive entries from mCarArray, shuffled first so the pick order
 * varies.
 */
using UnityEngine;

public class GenerateCar : MonoBehaviour
{
	[SerializeField]
	private GameObject[] mCarArray;
	private void Start(){}

	private void reMixCarIndex()
	{
		// Swaps each position with a randomly chosen one.
		for (byte i = 0; i < mCarArray.Length; i++)
		{
			int randomIndex = Random.Range(0, mCarArray.Length);
			GameObject temp = mCarArray[i];
			mCarArray[i] = mCarArray[randomIndex];
			mCarArray[randomIndex] = temp;
		}
	}

	public void generateCarAndTruck()
	{
		// Rows sit at local z 3.5, 1.0 and -1.5.
		float line = 3.5f;
		reMixCarIndex();
		for (byte j = 0; j < 3; j++)
		{
			float[] boundary =
			{
				Random.Range(-3.8f, -3.5f),
				Random.Range(-1.6f, -0.8f),
				Random.Range(3.8f , 3.6f ),
				Random.Range(1.6f , 0.8f)
			};
			byte index = 0;
			///
			/// one for left and one for right.
			/// 
			for (byte i = 0; i < 4; i++)
			{
				bool xong = false;
				if (index < 3)
				{
					// index counts the vehicles placed in this row, capping it at three. The
					// integer range excludes 3, so each slot is filled two times in three.
					int random = Random.Range(0, 3);
					if (random != 2)
					{
						// Takes the first inactive vehicle; if none is left, the slot stays empty.
						for (byte k = 0; k < mCarArray.Length; k++)
						{
							if (!xong && !mCarArray[k].activeSelf)
							{
								GameObject gameTarget = mCarArray[k].transform.parent.gameObject;
								mCarArray[k].SetActive(true);
								// Parented here so that boundary and line are local to this
								// generator, then moved back under its own parent with its world
								// position kept.
								mCarArray[k].transform.SetParent(transform);
								carDriving driving = mCarArray[k].GetComponent<carDriving>();
								if (driving.isTruck)
								{
									driving.maxSpeed = Random.Range(10f, 20f);
								}
								else
								{
									driving.maxSpeed = Random.Range(15f, 25f);
								}
								driving.resetData();
								// Slots 0 and 1 are left lanes, turned 180 degrees with way false;
								// slots 2 and 3 face forward with way true.
								if (i < 2)
								{
									mCarArray[k].transform.localPosition = new Vector3(boundary[i], mCarArray[k].transform.localPosition.y, line);
									mCarArray[k].transform.localEulerAngles = new Vector3(0, 180, 0);
									driving.way = false;
								}
								else
								{
									mCarArray[k].transform.localPosition = new Vector3(boundary[i], mCarArray[k].transform.localPosition.y, line);
									mCarArray[k].transform.localEulerAngles = Vector3.zero;
									driving.way = true;
								}
								index++;
								mCarArray[k].transform.SetParent(gameTarget.transform);
								xong = true;
							}
						}
					}
				}
			}
			line -= 2.5f;
		}

	}
}
