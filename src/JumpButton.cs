/*
 * Handles presses that start play or a jump. While enabled, each press clears the rocket
 * selection, starts the hero's jump, closes the main-menu and pre-game panels, marks the title as
 * playing and shows the in-game panel IGButton. Update also keeps IGButton shown while the hero
 * has scored, is alive and the "coeurs" count is nonzero, and hidden once the hero is dead.
 * changeActive switches whether presses do anything.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpButton : MonoBehaviour, IPointerDownHandler
{
	private bool isActive;
	private HeroBehaviour hero;
	public GameObject IGUserInterface;
	public GameObject MainMenuInterface;
	public GameObject PreIGUInterface;
	public TitleHandling TitleInterface;
	private PanelHandling mainMenuPanel;
	private PanelHandling PreIGUIPanel;
	public PanelHandling pausePanel;
	public PanelHandling IGButton;
	public Other_Rocket_Buttons rocket;
	public Rocket_Buttons button_rocket;

	
	void Start()
	{
		isActive = true;
		ResetHero ();
		mainMenuPanel = MainMenuInterface.GetComponent<PanelHandling> ();
		PreIGUIPanel = PreIGUInterface.GetComponent<PanelHandling> ();
		// Zeroing the score stops Update from showing IGButton before the first point.
		hero.Heros_Score = 0;
	}
	
	void Update()
	{
		if (hero.Heros_Score != 0 && !IGButton.getPanelDisplayState() && !hero.isDead && PlayerPrefs.GetInt("coeurs") != 0) {
			IGButton.switchChildActive();
		}
		if (hero.isDead && IGButton.getPanelDisplayState())
		{	
			IGButton.switchChildActive();
		}
	}

	/// <summary>
	/// Fires on press rather than release, so the jump starts the moment the pointer goes down.
	/// </summary>
	public void OnPointerDown(PointerEventData data)
	{
		Click_on_button(true);	
	}

	/// <summary>
	/// Call again after the Player-tagged hero is replaced, or jumps go to the old one.
	/// </summary>
	public void ResetHero()
	{
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
	}

	public void changeActive()
	{
		isActive = !isActive;
	}

	public void Click_on_button(bool jumping)
	{
		if (isActive == true) {
			// With rocket.selected at 0, only button_rocket.selected is cleared to -1; otherwise
			// the rocket is fully deactivated and button_rocket.value is set to -1.
			if(rocket.selected == 0){
				button_rocket.selected = -1;}
			else{
				rocket.Desactivate_full();
				rocket.Desactivate();
				button_rocket.value = -1;}
			if (jumping) {
				hero.StartJump ();
			}
			if (mainMenuPanel.getPanelDisplayState())
			{
				mainMenuPanel.switchChildActive();
			}
			if (TitleInterface.getActive() && !TitleInterface.isPlaying)
			{
				TitleInterface.isPlaying = true;
			}
			if (PreIGUIPanel.getPanelDisplayState())
			{
				PreIGUIPanel.switchChildActive();
			}
			// Same test as in Update but without the score check, so the first press shows
			// IGButton without waiting for a point.
			if (!IGButton.getPanelDisplayState() && !hero.isDead && PlayerPrefs.GetInt("coeurs") != 0)
			{
				IGButton.switchChildActive();
			}
		}
	}
}
