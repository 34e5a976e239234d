/*
 * Builds the level selection screen as a GridLayoutGroup of buttons inside the parent ScrollRect.
 * InitLevelSelection destroys the previous buttons and sizes the content RectTransform. It also
 * sets the scroll axis for the chosen disposition, then CreateItems makes one button per level
 * from GameManager data, either locked or showing its stars. A click stores the level in
 * GameManager and changes the game state to a control menu. While a next or previous flag is set,
 * Update scrolls horizontally.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class LevelSelectionManager : MonoBehaviour
{
	public enum e_diposition
	{
		GRID_VERTICAL,
		GRID_HORIZONTAL,
		HORIZONTAL,
		VERTICAL
	};

	public e_diposition disposition = e_diposition.HORIZONTAL;
	public int NbColumnForGridVertical = 3;
	public int NbRowForGridHorizontal = 3;
	public GridLayoutGroup.Axis StartAxis;
	public RectOffset padding;
	public Vector2 CellSize = Vector2.zero;
	/// <summary>
	/// Copied from the GridLayoutGroup's spacing in InitLevelSelection, so inspector values are
	/// replaced.
	/// </summary>
	Vector2 spaceBetween = Vector2.zero;
	public GameObject itemPrefab;

	private int itemCount;
	List<GameObject> itemsList = new List<GameObject>();
	public Scrollbar ScrollBarHorizontalComponent;
	public Scrollbar ScrollBarVerticalComponent;
	GridLayoutGroup glg;

	Image savedButtonImage;
	Sprite lockButtonImage;

	/// <summary>
	/// Set through the two setters. While one is true, Update moves the horizontal bar 0.05 per
	/// frame, and next takes priority over previous.
	/// </summary>
	bool _isPressingNextLevel = false;
	bool _isPressingPrevLevel = false;

	public void SetPressingNextLevel(bool on)
	{
		_isPressingNextLevel = on;
	}

	public void SetPressingPrevLevel(bool on)
	{
		_isPressingPrevLevel = on;
	}

	void Update()
	{
		if (_isPressingNextLevel)
		{
			HorizontalScrollBarForward();
		}
		else if (_isPressingPrevLevel)
		{
			HorizontalScrollBarBackward();
		}
	}

	public void InitLevelSelection()
	{
		// Clearing old buttons first lets this method run again without duplicating items.
		foreach (GameObject item in itemsList)
		{
			Destroy(item);
		}
		itemsList.Clear();
		itemCount = GameManager.instance.NbLevel;
		
		glg = gameObject.GetComponent<GridLayoutGroup>();
		// The component must sit directly under a ScrollRect, whose scroll axes are chosen per
		// disposition below.
		ScrollRect scrollRect = transform.parent.GetComponent<ScrollRect>();
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		
		float cellWidth = CellSize.x;
		float cellHeight = CellSize.y;
		float width = 0f;
		float height = 0f;
		
		spaceBetween = glg.spacing;
		
		glg.cellSize = CellSize;
		glg.startAxis = StartAxis;
		glg.padding = padding;
		
		if (disposition == e_diposition.HORIZONTAL)
		{
			scrollRect.vertical = false;
			scrollRect.horizontal = true;
			
			glg.constraint = GridLayoutGroup.Constraint.FixedRowCount;
			glg.constraintCount = 1;
			// The content is centred: 10 levels with 100-wide cells and 10 spacing give width
			// 1100, spanning -550 to 550.
			width = (cellWidth + spaceBetween.x) * itemCount;
			rt.offsetMin = new Vector2(-width / 2, rt.offsetMin.y);
			rt.offsetMax = new Vector2(width / 2, rt.offsetMax.y);
		}
		else if (disposition == e_diposition.VERTICAL)
		{
			scrollRect.vertical = true;
			scrollRect.horizontal = false;
			
			glg.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			glg.constraintCount = 1;
			// A single column: the content spans from -width to the anchor and is centred
			// vertically on height.
			width = cellWidth + spaceBetween.x;
			height = itemCount * (cellHeight + spaceBetween.y);
			rt.offsetMin = new Vector2(-width, -height / 2);
			rt.offsetMax = new Vector2(0, height / 2);
		}
		else if (disposition == e_diposition.GRID_VERTICAL)
		{
			scrollRect.vertical = true;
			scrollRect.horizontal = false;
			
			glg.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			glg.constraintCount = NbColumnForGridVertical;
			width = (cellWidth + spaceBetween.x) * NbColumnForGridVertical;
			// Rows are rounded up so a partial last row counts. For example, 10 items in 3 columns
			// give 4 rows of height.
			height = ((itemCount + NbColumnForGridVertical - 1) / NbColumnForGridVertical) * (cellHeight + spaceBetween.y);
			rt.offsetMin = new Vector2(-width, -height / 2);
			rt.offsetMax = new Vector2(0, height / 2);
		}
		else if (disposition == e_diposition.GRID_HORIZONTAL)
		{
			scrollRect.vertical = false;
			scrollRect.horizontal = true;
			
			glg.constraint = GridLayoutGroup.Constraint.FixedRowCount;
			glg.constraintCount = NbRowForGridHorizontal;
			glg.childAlignment = TextAnchor.MiddleCenter;
			// Padding is counted once. As above, a partial last column is rounded up.
			width = (cellWidth + spaceBetween.x) * ((itemCount + NbRowForGridHorizontal - 1) / NbRowForGridHorizontal) + glg.padding.left + glg.padding.right;
			height = NbRowForGridHorizontal * (cellHeight + spaceBetween.y);
			rt.offsetMin = new Vector2(-width, -height / 2);
			rt.offsetMax = new Vector2(0, height / 2);
		}
		CreateItems();
		Invoke ("ResetScrollBar", .01f);
	}


	void CreateItems()
	{
		List<Transform> starsListContainer = new List<Transform>();
		for (int i = 0; i < itemCount; i++)
		{
			// Level ids are 1-based while names, unlock flags and stars use the 0-based i. levelId
			// is a fresh copy each pass, so each click handler captures its own number.
			int levelId = i+1;
			GameObject newItem = (GameObject)Instantiate(itemPrefab);
			newItem.name = "level" + i;
			Transform trans = newItem.transform;
			
			Button button = trans.GetComponent<Button>();
			Image buttonImage = trans.GetComponent<Image>();
			savedButtonImage = buttonImage;
			// Only listeners added at runtime are removed; persistent ones set in the prefab
			// remain.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(()=>{ LaunchLevel(levelId);});
			
			Texture2D tex = Resources.Load("lockImage") as Texture2D;
			// Without a lockImage texture, lockButtonImage keeps its earlier value, which is null
			// on first use.
			if (tex!=null)
				lockButtonImage = Sprite.Create(tex, new Rect(0,0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			
			Transform title = trans.FindChild("LevelTitle");
			Text label = title.GetComponent<Text>();
			starsListContainer.Clear();
			// The prefab needs children named star0 to star3; the star count below picks which one
			// is shown.
			starsListContainer.Add(newItem.transform.FindChild("star0"));
			starsListContainer.Add(newItem.transform.FindChild("star1"));
			starsListContainer.Add(newItem.transform.FindChild("star2"));
			starsListContainer.Add(newItem.transform.FindChild("star3"));

			// A level is locked only when UnlockedLevels has an entry for it equal to 0; levels
			// beyond that array's length count as unlocked.
			if (i<GameManager.instance.UnlockedLevels.Length && GameManager.instance.UnlockedLevels[i] == 0)
			{
				label.text = string.Empty;
				foreach (Transform starTrans in starsListContainer)
				{
					starTrans.gameObject.SetActive(false);
				}
				button.transition = Selectable.Transition.None;
				button.interactable = false;
				buttonImage.sprite = lockButtonImage;
			}
			else
			{
				label.text = string.Empty + levelId;
				foreach (Transform starTrans in starsListContainer)
				{
					starTrans.gameObject.SetActive(false);
				}
				int nbstars = GameManager.instance.LevelStars[i];
				Debug.Log("levelstars : "+nbstars);
				// LevelStars[i] must be 0 to 3 because it indexes the four star objects; for
				// example, 2 shows only star2.
				starsListContainer[nbstars].gameObject.SetActive(true);
				
				button.interactable = true;
				buttonImage.sprite = savedButtonImage.sprite;
			}
			
			
			// Passing false drops the instance's world position, so the grid layout places it.
			newItem.transform.SetParent(gameObject.transform, false);
			itemsList.Add(newItem);
		}
	}


	public void LaunchLevel(int id){
		GameManager.instance.CurrentLevel = id;
		if (!GameManager.instance.forWeb)
		{
			GameManager.instance.ChangeGameState("ControlMenu");
		}
		else
		{
			GameManager.instance.ChangeGameState("WebControlMenu");
		}
	}
	
	public void HorizontalScrollBarForward()
	{
		ScrollBarHorizontalComponent.value += 0.05f;
		// Each step is 0.05 of the range, so about 20 frames cross the whole list; the value is
		// kept within 0 to 1.
		if (ScrollBarHorizontalComponent.value > 1) {
			ScrollBarHorizontalComponent.value = 1;
		}
	}
	
	public void HorizontalScrollBarBackward()
	{
		ScrollBarHorizontalComponent.value -= 0.05f;
		if (ScrollBarHorizontalComponent.value < 0) {
			ScrollBarHorizontalComponent.value = 0;
		}
	}

	public void ResetScrollBar()
	{
		// With the scroll bars' default directions, 0 is the left end and 1 the top, so both
		// layouts show their first levels.
		ScrollBarHorizontalComponent.value = 0f;
		ScrollBarVerticalComponent.value = 1f;
	}
	
}
