/*
 * Shows a weapon picker that slides in from the left. openPopup fills the rows from the weapons
 * array, Update eases the panel into place and reads mouse and controller input, and
 * selectedWeapon hands the chosen row's pref to playerWeapons before closing. Filled rows form a
 * contiguous run from index 0, and that run bounds cursor moves. curSelected is the highlighted
 * row and curActive is the current weapon's row; every recolouring reads these two.
 */
using UnityEngine;
using System.Collections;
using Rewired;
using UnityEngine.UI;

public class weaponsPopup : MonoBehaviour {

	/// <summary>
	/// One UI row. active says whether buildList placed a weapon in it, and curPref holds that
	/// weapon's pref for selectedWeapon.
	/// </summary>
	[System.Serializable]
	public class slot {
		public Text name;
		public Image[] lines;
		public Image bg;
		internal bool active;
		internal string curPref;
	}
	
	[System.Serializable]
	public class weapon {
		public string name;
		public string pref;
	}
	
	public static weaponsPopup popup;
	
	public GameObject parent;
	
	public weapon[] weapons;
	public slot[] slots;
	/// <summary>
	/// Select colours mark the cursor row, active colours mark the current weapon's row, and idle
	/// colours mark every other filled row.
	/// </summary>
	public Color selectColor = Color.green;
	public Color bgSelectColor = Color.clear;
	public Color idleColor = Color.white;
	public Color bgIdleColor = Color.clear;
	public Color activeColor = Color.blue;
	public Color bgActiveColor = Color.clear;
	
	RectTransform rect;
	bool isActive;
	float closeCounter;
	Player player;
	bool moved;
	int curSelected;
	int curActive;
	
	
	void OnEnable() {
		//We check the ratio of the screen and change the size of the parent accordingly
		float rati = ((Screen.height/9f)/(Screen.width/16f));
		if (rati < 1) {
			parent.transform.localScale = Vector3.one*rati;
		}
		Debug.Log("Screen ratio: "+rati);
	}
	
	void Start() {
		parent.SetActive(isActive);
		popup = this;
		rect = GetComponent<RectTransform>();
		if (ReInput.isReady) 
			player = ReInput.players.GetPlayer(0);
	}
	
	public void openPopup() {
		if (playerControls.player.GetComponent<playerControls>().inVehicle|| podManager.pod.playerHere || !playerControls.canMove)
			return;
				
		if (!isActive) {
			if (controllerTypeManager.usingKeyboard)
				mouseManager.manager.setOverrideState(true);
			// Restarting the counter gives 0.25 s before a mouse release can close the panel.
			closeCounter = 0;
			buildList();
			isActive = true;
			parent.SetActive(true);
			Debug.Log("Time off");
		}
	}
	
	public void closePopup() {
		StartCoroutine(DelayedClose());
	}

    /// <summary>
    /// Runs a frame later; the isActive check makes repeated close requests harmless.
    /// </summary>
    private IEnumerator DelayedClose()
    {
        yield return null;
        if (isActive) {
            mouseManager.manager.setOverrideState(false);
            isActive = false;
            parent.SetActive(false);
            Debug.Log("Time on");
        }
    }
	
	public void selectedWeapon(int slotIndex) {
		if (playerControls.inTunnel) {
			closePopup();
			return;
		}
		
		if (isActive) {
			playerControls.player.GetComponent<playerWeapons>().canEquip = true;
			playerControls.player.GetComponent<playerWeapons>().setPopupWeapon(slots[slotIndex].curPref);
			
			setAsActive(slotIndex);
			
			closePopup();
		}
	}
	
	void Update() {
		if (isActive) {
			if (player == null && ReInput.isReady)
				player = ReInput.players.GetPlayer(0);
			
			if (player != null && player.GetButtonDown("Pause")) {
				closePopup();
				return;
			}
			
			// Unscaled time keeps the slide moving when timeScale is zero; the panel eases in at
			// rate 16 and out to x = -300 at rate 4.
			rect.localPosition = Vector3.Lerp(rect.localPosition, Vector3.zero, Time.unscaledDeltaTime*16);
			closeCounter+= Time.unscaledDeltaTime;
			
			if (closeCounter > 0.25f && Input.GetMouseButtonUp(0)) {
				// Only releases in the left eighth of the screen keep the panel open; at 1920 wide
				// that is x up to 240.
				if (Input.mousePosition.x > Screen.width/8f) {
					closePopup();
				}
			}
			
			//Controller
			if (player != null) {
				if (player.GetAxis("MoveVertical") > 0.25f || player.GetButtonDown("DpadUp")) {
					if (!moved) {
						moved = true;
						selectUp();
					}
				}
				if (player.GetAxis("MoveVertical") < -0.25f || player.GetButtonDown("DpadDown")) {
					if (!moved) {
						moved = true;
						selectDown();
					}
				}
				// The latch clears once the stick is back within ±0.1, so a d-pad press with the
				// axis at rest steps once per press.
				if (moved && player.GetAxis("MoveVertical") > -0.1f && player.GetAxis("MoveVertical") < 0.1f)
					moved = false;
				if (player.GetButtonDown("Jump")) 
					selectedWeapon(curSelected);
			}
			
		} else {
			rect.localPosition = Vector3.Lerp(rect.localPosition, new Vector3(-300,0,0), Time.unscaledDeltaTime*4);
		}
		
	}
	
	void selectUp() {
		// Up moves to the next higher index and stops at the array end or at the first empty slot,
		// which ends the filled run.
		int sizeUp = (curSelected+1);
		if (sizeUp > slots.Length-1)
			return;
		if (!slots[sizeUp].active)
			return;
		applySelect(sizeUp);
	}
	
	void selectDown() {
		int sizeDown = (curSelected-1);
		if (sizeDown < 0)
			return;
		if (!slots[sizeDown].active)
			return;
		applySelect(sizeDown);
	}
	
	/// <summary>
	/// Colours are written inside the lines loop, so a slot with no lines keeps its old name and
	/// background colours.
	/// </summary>
	void applySelect(int s) {
		for (int i=0;i<slots.Length;i++) {
			for (int u=0;u<slots[i].lines.Length;u++) {
				if (i == s) {
					slots[i].lines[u].color = selectColor;
					slots[i].bg.color = bgSelectColor;
					slots[i].name.color = selectColor;
				}
				else {
					if (slots[i].active) {
						if (i == curActive) {
							slots[i].lines[u].color = activeColor;
							slots[i].bg.color = bgActiveColor;
							slots[i].name.color = activeColor;
						}
						else {
							slots[i].lines[u].color = idleColor;
							slots[i].bg.color = bgIdleColor;
							slots[i].name.color = idleColor;
						}
					}
					else {
						slots[i].lines[u].color = Color.clear;
						slots[i].bg.color = Color.clear;
						slots[i].name.color = Color.clear;
					}
				}
			}
		}
		
		curSelected = s;
	}
	
	/// <summary>
	/// Clears every row, then packs each listed weapon into the next free slot in array order. A
	/// weapon is listed when its saved value is above zero or its pref is empty. For A (empty
	/// pref), B (saved 0) and C (saved 1), rows 0 and 1 show A and C. ix indexes slots unchecked,
	/// so there must be at least as many slots as listed weapons.
	/// </summary>
	void buildList() {
		string prefCur = playerControls.player.GetComponent<playerWeapons>().getCurrentWeaponPref();
		
		for (int i=0;i<slots.Length;i++) {
			slots[i].name.text = string.Empty;
			for (int u=0;u<slots[i].lines.Length;u++) {
				slots[i].lines[u].enabled = false;
			}
			slots[i].active = false;
		}
		
		int ix = 0;
		
		for (int i=0;i<weapons.Length;i++) {
			if (saveManager.GetInt(weapons[i].pref) > 0 || weapons[i].pref == string.Empty) {
				slots[ix].curPref = weapons[i].pref;
				
				slots[ix].name.text = weapons[i].name;
				if (weapons[i].pref == prefCur){
					slots[ix].name.color = activeColor;
					slots[ix].bg.color = bgActiveColor;
					// If no listed weapon matches the current pref, curSelected and curActive keep
					// their earlier values.
					curSelected = ix;
					curActive = ix;
				}
				else {
					slots[ix].name.color = idleColor;
					slots[ix].bg.color = bgIdleColor;
				}
				for (int u=0;u<slots[ix].lines.Length;u++) {
					slots[ix].lines[u].enabled = true;
					
					if (weapons[i].pref == prefCur)
						slots[ix].lines[u].color = activeColor;
					else
						slots[ix].lines[u].color = idleColor;
				}
				slots[ix].active = true;
				ix++;
			}
		}
	}
	
	/// <summary>
	/// Only slotIndex keeps the active colours and every other slot goes idle, including empty slots.
	/// </summary>
	void setAsActive(int slotIndex) {
		for (int i=0;i<slots.Length;i++) {
			if (i == slotIndex) {
				curSelected = slotIndex;
				curActive = slotIndex;
				slots[i].name.color = activeColor;
				slots[i].bg.color = bgActiveColor;
				for (int u=0;u<slots[i].lines.Length;u++) {
					slots[i].lines[u].color = activeColor;
				}
			}
			else {
				slots[i].name.color = idleColor;
				slots[i].bg.color = bgIdleColor;
				for (int u=0;u<slots[i].lines.Length;u++) {
					slots[i].lines[u].color = idleColor;
				}
			}
		}
	}
	
}
