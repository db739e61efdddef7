using UnityEngine;

/// <summary>
/// Shows the tutorial's panels in turn. Each panel sets the FishController flag of what it
/// teaches, and the shark sends startTutorial again once the player has done it.
/// </summary>
public class TutorialContoller : MonoBehaviour {
	public static int step;
	public GameObject[] panels;

	public void startTutorial() {
		if (step < 0 || step >= panels.Length)
			return;
		HideAttackPanel();
		panels[step].SetActive(true);
		FishController fish = GameObject.FindGameObjectWithTag("Player").GetComponent<FishController>();
		if (panels[step].name == "Forward")
			fish.tutorialforwardstate = true;
		else if (panels[step].name == "Move")
			fish.tutorialmovestate = true;
		else if (panels[step].name == "Attack")
			fish.tutorialattackstate = true;
		step++;
	}

	public void HideAttackPanel() {
		foreach (GameObject panel in panels)
			panel.SetActive(false);
	}
}
