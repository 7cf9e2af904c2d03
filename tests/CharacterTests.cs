/*
 * Drives the character selection screen through its buttons and drag calls, then checks what it
 * shows and what it saves to PlayerPrefs. Each test seeds PlayerPrefs through the callback given
 * to Open, which loads the game scene, clicks the character button and waits sixty frames before
 * returning the selector. The tests share the engine collection, so xUnit runs them one at a time
 * against the same Host. GameObject.Find only returns active objects, so a null result here means
 * a panel or button is hidden.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Ui;
using Object = UnityEngine.Object;

// The character selection carousel, buying and choosing a character, and the elevator.
[Collection("engine")]
public class CharacterTests
{
	/// <summary>
	/// A null argument becomes an empty callback, so GameSceneWith always gets a save action. The
	/// sixty frames pass before the caller inspects the carousel.
	/// </summary>
	static CharacterSelector_2D_Crossy Open(Action save = null)
	{
		StartTests.GameSceneWith(save ?? (() => { }));
		GameObject.Find("CharacterSelect").GetComponent<Button>().onClick.Invoke();
		Host.Frames(60);
		return Object.FindObjectOfType<CharacterSelector_2D_Crossy>();
	}

	static Text Label(string name) { return GameObject.Find(name).GetComponent<Text>(); }



	[Fact]
	public void TheButtonTogglesTheSelectionPanel()
	{
		Open();
		Assert.NotNull(GameObject.Find("CharaSelectBlock"));
		// A second click on the same button closes the panel, and Find then returns null.
		GameObject.Find("CharacterSelect").GetComponent<Button>().onClick.Invoke();
		Assert.Null(GameObject.Find("CharaSelectBlock"));
	}

	[Fact]
	public void TheSlotNearestTheCentreIsSelectedDrawnLargerAndShownWithItsPriceAndLock()
	{
		// Saving slot 2 as the last selection opens the carousel centred on it. The centred slot
		// is scaled to 2.7, while its neighbour stays at 1.5.
		CharacterSelector_2D_Crossy selector = Open(() => PlayerPrefs.SetInt("Lst_Slct_Chara", 2));
		Assert.Equal(2, selector.GetCurrentCharacter());
		Assert.Equal(2.7f, selector.m_Characters[2].transform.localScale.x);
		Assert.Equal(1.5f, selector.m_Characters[1].transform.localScale.x);
		Assert.Equal("Character 2", Label("Name").text);
		Assert.Equal(("World", Scene.Worlds[3], "500"), (Label("WorldBase").text, Label("World").text, Label("Price").text));
		// A locked slot shows the buy button and the lock, and its wheel image uses the Greyscale
		// material.
		Assert.NotNull(GameObject.Find("BuyChara"));
		Assert.NotNull(GameObject.Find("Lock"));
		Assert.Equal("Greyscale", selector.m_Characters[2].transform.Find("Wheels/wheel").GetComponent<Image>().material.name);
		AudioSource tick = selector.GetComponent<AudioSource>();
		// Opening the panel has already played the tick once.
		Assert.Single(tick.played);

		// Dragged, the row stays where it is put; let go, it eases the nearest slot to the middle.
		selector.StartDrag();
		selector.m_ScrollPanel.anchoredPosition = new Vector2(2.5f, 0);
		// While the drag is held, thirty frames leave the panel at exactly 2.5. The selection
		// still moves to slot 0, and a second tick plays.
		Host.Frames(30);
		Assert.Equal(2.5f, selector.m_ScrollPanel.anchoredPosition.x);
		Assert.Equal(0, selector.GetCurrentCharacter());
		Assert.Equal(2, tick.played.Count);
		selector.EndDrag();
		Host.Frames(120);
		// After release the panel eases to about 2.6536 and shows Character 0, which has neither a
		// buy button nor a lock. The tick count stays at two.
		Assert.Equal(2.6536f, selector.m_ScrollPanel.anchoredPosition.x, 2);
		Assert.Equal("Character 0", Label("Name").text);
		Assert.Null(GameObject.Find("BuyChara"));
		Assert.Null(GameObject.Find("Lock"));
		Assert.Equal(2, tick.played.Count);
	}

	[Fact]
	public void AThresholdReachedByTheHighscoreBecomesALastingUnlock()
	{
		// A saved highscore of 60 makes opening write perso3 as 1. Slot 2 is then unlocked and its
		// hero image has no material, while slot 3 stays locked.
		CharacterSelector_2D_Crossy selector = Open(() => PlayerPrefs.SetInt("highscore", 60));
		Assert.Equal(1, PlayerPrefs.GetInt("perso3"));
		Assert.True(selector.m_Characters[2].GetComponent<SelectableCharacter>().isUnlockedCharacter());
		Assert.Null(selector.m_Characters[2].transform.Find("Wheels/Hero").GetComponent<Image>().material);
		Assert.False(selector.m_Characters[3].GetComponent<SelectableCharacter>().isUnlockedCharacter());
	}

	[Fact]
	public void BuyingAsksTwiceTakesThePriceAndShortOfCoinsOffersTheShop()
	{
		// With 499 coins against the 500 price, the first Yes confirms the purchase question and
		// the second Yes accepts the offer to open the shop.
		CharacterSelector_2D_Crossy selector = Open(() => { PlayerPrefs.SetInt("Lst_Slct_Chara", 2); PlayerPrefs.SetInt("nb_coins", 499); });
		GameObject.Find("BuyChara").GetComponent<Button>().onClick.Invoke();
		Yes();
		Assert.StartsWith("Not enough coins...", Shown());
		Yes();
		Assert.NotNull(GameObject.Find("ShopPanelContent"));
		Host.CloseNotifications();

		// At exactly 500 coins the purchase goes through and leaves zero coins, both on the hero
		// and in PlayerPrefs. Slot 2 is saved as perso3 and as player id 3, one above its index.
		Host.Hero.Heros_Coins = 500;
		GameObject.Find("BuyChara").GetComponent<Button>().onClick.Invoke();
		Yes();
		Assert.Contains("character with your coins?", Shown());
		Yes();
		Assert.Equal("Character Purchased!", Shown());
		Assert.Equal((0, 0, 1, 3), (Host.Hero.Heros_Coins, PlayerPrefs.GetInt("nb_coins"), PlayerPrefs.GetInt("perso3"), PlayerPrefs.GetInt("Lst_Plyr_ID")));
		// The buy button only disappears after one more frame.
		Host.Frame();
		Assert.Null(GameObject.Find("BuyChara"));
	}

	[Fact]
	public void ChoosingSavesTheCharacterAndTheFullRetryDressesTheHero()
	{
		CharacterSelector_2D_Crossy selector = Open();
		HeroBehaviour hero = Host.Hero;
		selector.StartDrag();
		// Minus 1.3268 is half of 2.6536, negated. Released there, the carousel settles on slot 3,
		// so Select saves selection 3 and player id 4.
		selector.m_ScrollPanel.anchoredPosition = new Vector2(-1.3268f, 0);
		Host.Frame();
		selector.EndDrag();
		GameObject.Find("Select").GetComponent<Button>().onClick.Invoke();
		Assert.Equal((3, 4), (PlayerPrefs.GetInt("Lst_Slct_Chara"), PlayerPrefs.GetInt("Lst_Plyr_ID")));
		GameObject.Find("TitleFilter").GetComponent<Image>().color = Color.white;
		// With the title filter set to opaque white, three frames later the hero uses texture
		// hero4 and Scene.Worlds[4], which matches player id 4.
		Host.Frames(3);
		Assert.Equal("hero4", hero.GetComponentInChildren<SpriteRenderer>().sprite.texture.name);
		Assert.Equal(Scene.Worlds[4], hero.world);
	}

	[Fact]
	public void ASlotLeavingTheRowWrapsToTheOtherEndWithTheNextCharacterAndItsWorld()
	{
		CharacterSelector_2D_Crossy selector = Open();
		selector.StartDrag();
		// At minus 1.5, slot 0 leaves the row and wraps to the right past x 2. It takes id and
		// image 6, and the background switches to fond0. Moving back to 1.5 gives it id 1 again.
		selector.m_ScrollPanel.anchoredPosition = new Vector2(-1.5f, 0);
		Host.Frames(2);
		SelectableCharacter first = selector.m_Characters[0].GetComponent<SelectableCharacter>();
		Assert.Equal((6, 6), (first.id, first.image_id));
		Assert.True(first.transform.position.x > 2f);
		Assert.Equal("fond0", GameObject.Find("CharaSelectBlock/background").GetComponent<Image>().sprite.name);
		selector.m_ScrollPanel.anchoredPosition = new Vector2(1.5f, 0);
		Host.Frames(2);
		Assert.Equal((1, 1), (first.id, first.image_id));
	}

	[Fact]
	public void TheChipShowsTheNewCharactersUntilTapped()
	{
		// A saved count of 2 shows as the chip text. Tapping the chip hides it and resets the
		// count to zero.
		Open(() => PlayerPrefs.SetInt("newcharanotif", 2));
		Assert.Equal("2", Label("Amount").text);
		GameObject.Find("NewCharaChip").GetComponent<Button>().onClick.Invoke();
		Assert.Null(GameObject.Find("NewCharaChip"));
		Assert.Equal(0, PlayerPrefs.GetInt("newcharanotif"));
	}

	[Fact]
	public void TheElevatorSellsARandomCharacterBehindItsDoors()
	{
		// With 150 coins the call button is hidden. With 450 coins each call costs 200, leaving
		// 250 and then 50, after which the button is hidden again.
		Open(() => PlayerPrefs.SetInt("nb_coins", 150));
		Assert.Null(GameObject.Find("ElevatorCall"));
		Open(() => PlayerPrefs.SetInt("nb_coins", 450));
		HeroGenerate generate = Object.FindObjectOfType<HeroGenerate>();
		Animator cabin = GameObject.Find("Cabin").GetComponent<Animator>();
		foreach (int left in new[] { 250, 50 })
		{
			Press("ElevatorCall");
			Assert.Equal(left, PlayerPrefs.GetInt("nb_coins"));
			// Each call writes 1 to the perso key of the generated character.
			Assert.Equal(1, PlayerPrefs.GetInt("perso" + generate.getGottenCharaID()));
			Host.Frames(2);
			// The doors' clip ends open, and the new character is shown.
			cabin.Play("ElevatorDoorOpened");
			Host.Frames(2);
			Assert.Equal(generate.gottenName, Label("CharacterName").text);
			// Back closes the result screen and puts the cabin into the ElevatorCloseDoor state.
			Press("ElevatorBack");
			Host.Frames(2);
			Assert.Null(GameObject.Find("GetCharacterScreen"));
			Assert.True(cabin.GetCurrentAnimatorStateInfo(0).IsName("ElevatorCloseDoor"));
		}
		Assert.Null(GameObject.Find("ElevatorCall"));
	}
}
