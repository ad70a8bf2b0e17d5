/*
 * Shows a level's stars from its saved levelStars entry. The saved value picks which of children 0
 * and 1 each star shows.
 */
using UnityEngine;



public class StarLevelSelection_Handler : MonoBehaviour {

	public int currentLevel;
	public int currentPos;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	void Start () {


		// The default -1 matches no branch, so the stars keep their scene state. With 1 saved,
		// star1 and star2 show child 0 and star3 shows child 1.
		currentPos = PlayerPrefs.GetInt ("levelStars" + currentLevel, -1);
	
	
	if (currentPos == 0) {

			starStats_InChild (0, true, true, true);
			starStats_InChild (1, false, false, false);
		} else if (currentPos == 1) {

			starStats_InChild (0, true, true, false);
			starStats_InChild (1, false, false, true);

		
		}else if (currentPos >= 2) {
		starStats_InChild (0, true, false, false);
		starStats_InChild (1, false, true, true);

		}
	}
	private void starStats_InChild(int temp, bool s1, bool s2, bool s3)
	{
		star1.transform.GetChild (temp).gameObject.SetActive (s1);
		star2.transform.GetChild (temp).gameObject.SetActive (s2);
		star3.transform.GetChild (temp).gameObject.SetActive (s3);

	}
}
