/*
 * Builds and runs a level. Start resets the checkpoint counters, instantiates the current level
 * prefab from Resources and wakes the other scene objects with DelayedStart messages. It also
 * registers the checkpoint children under Spots. NextCp advances Ccp and points the arrow at the
 * next checkpoint or, near the end, at the garage. GameOver, sent by the garage, turns off the
 * minimap and rear cameras and the controls.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public Camera MiniMapCam;
    public Camera RearCam;
    public Canvas Ctlr;

    bool _isOver;
    public bool _hasWon;
    public List<GameObject> CheckPointList = new List<GameObject>();
    public GameObject CLevel;
    /// <summary>
    /// These are static so BikeGarage can read them. Start resets both because statics keep their
    /// values when the scene reloads.
    /// </summary>
    public static int Ccp;
    public static int TotalCp = 0;
    public LookAt lookatscript;
    public bool debugMode;
    public int CurrentLevel = 0;

    void Start()
    {
        TotalCp = 0;
        Ccp = 0;
        _isOver = false;

		GameManager.instance.UpdateNbGamePlayed ();
		GameManager.instance.CheckLoadingAd ();

		CurrentLevel = GameManager.instance.CurrentLevel;
		// Falls back to level 9 when Resources has no prefab for the requested level number.
		if (Resources.Load ("levels/level_" + CurrentLevel)==null)
			CurrentLevel = 9;
		CLevel = (GameObject)Instantiate (Resources.Load ("levels/level_" + CurrentLevel));
        CLevel.name = "CurrentLevel" + CurrentLevel;
       
        GameObject.Find("IaWatcher").SendMessage("DelayedStart");
        GameObject.Find("arrow").SendMessage("DelayedStart", GameObject.Find("Spot_0").transform);

        CLevel = GameObject.Find("Spots");
        CLevel.transform.position = new Vector3(CLevel.transform.position.x, CLevel.transform.position.y - 1, CLevel.transform.position.z);
        int k = CLevel.transform.childCount;
        for (int i = 0; i < k; i++)
        { 
            GameObject childn = CLevel.transform.GetChild(i).gameObject;
            if (childn.tag == "CheckPoint")
            {
                TotalCp++;
                childn.SendMessage("DelayedStart");
                // Checkpoints other than the first child stay hidden until NextCp enables them one
                // by one.
                if (i > 0) childn.SetActive(false);
                CheckPointList.Add(childn);
            }
        }
        lookatscript = GameObject.Find("arrow").GetComponent<LookAt>();
        GameObject.Find("PlayerBIKE").SendMessage("DelayedStart");

    }
    public void NextCp()
    {

        Ccp++;

        // With TotalCp 4, the first two calls move Ccp to 1 and 2 and show those checkpoints. The
        // third call makes Ccp 3, which retargets the arrow to the garage and matches BikeGarage's
        // end condition.
        if (Ccp > TotalCp - 2)
        {
            lookatscript.ChangeTarget(GameObject.Find("GARAGE(Clone)").transform);

        }
        else
        {
            //enable the next objective 
            CheckPointList[Ccp].gameObject.SetActive(true);
            lookatscript.ChangeTarget(CheckPointList[Ccp].gameObject.transform);
        }
    }
    void GameOver()
    {  
        Debug.Log("GameOver");
        Time.timeScale = 1;
        MiniMapCam.enabled = false;
        RearCam.enabled = false;

        Ctlr.enabled = false;

        //disable Ctlr
        UnityEngine.UI.Button[] childButtons = Ctlr.GetComponentsInChildren<UnityEngine.UI.Button>();
        // Also makes every button under Ctlr non-interactable, so none stays clickable.
        foreach (UnityEngine.UI.Button item in childButtons)
        {
            item.interactable = false;
        }
        _isOver = true;

    }
}
