/*
 * After the object named "Bar" is clicked, shows a label counting down four seconds. At zero it
 * recalibrates the player's fish controller, removes the calibration menu and switches to
 * gameplay.
 */
using System;
using UnityEngine;

public class CalibrationListener : MonoBehaviour {
	public GameObject counterLabel;
	private bool isTaped;
	private float counter;

	private void Start() {
		isTaped = false;
		counter = 4f;
	}

	private void Update() {
		if (isTaped)
			setCounter();
	}

	private void OnClick() {
		if (name.Equals("Bar") && !isTaped) {
			counterLabel.SetActive(true);
			isTaped = true;
		}
	}

	private void setCounter() {
		string str = "0";
		if (counter <= 0f) {
			GameObject.FindGameObjectWithTag("Player").GetComponent<FishController>().recalibrate();
			Destroy(GameObject.FindGameObjectWithTag("CalibrationMenu"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
				GameManager.GameState.GAMEPLAY);
		} else {
			counter -= Time.deltaTime;
			// Truncation shows whole seconds only, e.g. 2.7 seconds left displays "2".
			str = Math.Truncate(counter).ToString();
		}

		counterLabel.GetComponent<UILabel>().text = "Please wait..  " + str;
	}
}
