/*
 * Each frame moves a traffic vehicle along z, forward or backward depending on way, and
 * deactivates it once it drifts outside a window around the rider. When a backward-moving vehicle
 * comes near, its front light is set by type and a truck may sound its horn once. A trigger tagged
 * "safe" stops the vehicle and turns on the back light; on exit it waits, then ramps speed back up
 * to maxSpeed. resetData restores this state so the object can be reused.
 */
using UnityEngine;
using System.Collections;

public class carDriving : MonoBehaviour {

	[SerializeField]
	float speed;
	[SerializeField]
	GameObject mBackLed;
	[SerializeField]
	GameObject mFontLed;
	int type;
	bool checkSpeed;
	bool checkKalaxon;
	public bool way;
	public bool isTruck;
	public float maxSpeed;

	void Start () {
		// type 0 keeps the front light off, 1 keeps it on, and 2 flashes it for half a second.
		type = Random.Range (0, 3);
	}
	public V_Rider v_Rider
	{
		get { return C_SceneGame.self.v_Rider; }
	}
	void Update () {
		if (C_SceneGame.self.m_bEndGame)
		{
			enabled = false;
			return;
		}

		float fDestination = v_Rider.transform.position.z;
		float temp = transform.position.z;
		if(way == true){
			transform.position += Vector3.forward * speed * Time.deltaTime;
		}else{
			transform.position -= Vector3.forward * speed * Time.deltaTime;
		}
		// Uses the position from before this frame's move. With the rider at z 100, the vehicle
		// hides below 80 or above 700.
		if(temp < fDestination - 20 || temp > fDestination + 600){
			gameObject.SetActive(false);
		}
		if(temp - fDestination < 90){
			if(!way){
				if(this.gameObject.activeSelf)
					typeLight();
			}
		}
		// After leaving a safe zone, speed grows by 20 per second until it reaches maxSpeed.
		if(checkSpeed){
			if(speed < maxSpeed)
				speed += 20 * Time.deltaTime;
			else
				checkSpeed = false;
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "safe"){
			speed = 0;
			mBackLed.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "safe"){
			StartCoroutine(upSpeed());
		}
	}
	void typeLight(){
		if(type == 1){
			if(checkKalaxon == false && isTruck == true){
				V_SceneGame.self.klaxonCar(1);
				checkKalaxon = true;
			}
			mFontLed.SetActive(true);
		}else if(type == 2){
			if(checkKalaxon == false && isTruck == true){
				V_SceneGame.self.klaxonCar(0);
				checkKalaxon = true;
			}
			mFontLed.SetActive(true);
			StartCoroutine(turnOffLight());
		}else{
			mFontLed.SetActive(false);
		}
	}
	IEnumerator turnOffLight(){
		yield return new WaitForSeconds(0.5f);
		mFontLed.SetActive(false);
		type = -1;
	}
	IEnumerator upSpeed(){
		yield return new WaitForSeconds(0.3f);
		mBackLed.SetActive(false);
		checkSpeed = true;
	}
	public void resetData(){
		mBackLed.SetActive(false);
		mFontLed.SetActive(false);
		type = Random.Range (0, 3);
		speed = maxSpeed;
		checkKalaxon = false;
	}
}
