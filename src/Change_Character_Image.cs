/*
 * Fills a table of hero numbers and loads one character sprite per slot from Resources when the
 * object wakes. Awake runs Set_Char_Id first, so the load loop reads numbers that have already
 * been written.
 */
using UnityEngine;

public class Change_Character_Image : MonoBehaviour {

	public int Number_Of_Characters = 0;
	public Sprite[] loaded_sprites;
	private CharacterSelector_2D_Crossy script;
	public string[] Characters_Name;
	public string[] Characters_Info;
	public string[] Characters_Info2;
	public int[] Characters_ID;
	public string[] World;
	public int[] Price;
	public PanelHandling Window;
	public Sprite[] fond_monde;

	void Awake () {
		Set_Char_Id ();
		// Slot 0 of loaded_sprites keeps whatever the scene assigned; slot i loads the sprite for
		// Characters_ID[i-1], so slot 1 loads hero1.
		for(int i = 1;i<Number_Of_Characters;i++){
			loaded_sprites[i] = Resources.Load<Sprite>("GFX/Personnages/hero"+Characters_ID[i-1]);
		}
	}

	void Set_Char_Id () {
		for (int i = 0; i<23; i++) {
			Characters_ID[i]=i+1;
		}
		Characters_ID [23] = 53;
		Characters_ID [24] = 24;
		Characters_ID [25] = 25;
		Characters_ID [26] = 49;
		Characters_ID [27] = 43;
		// Index 28 maps to hero 54, and index 46 maps to hero 72.
		for(int i = 28; i<47; i++){
			Characters_ID[i]=i+26;
		}
		for(int i =47; i<64;i++){
			Characters_ID[i]=i-21;
		}
		for(int i = 64;i<69;i++){
			Characters_ID[i]=i-20;
		}
		for(int i =69;i<72;i++){
			Characters_ID[i]=i-19;
		}
		for(int i=72;i<Number_Of_Characters-1;i++){
			Characters_ID[i]=i+1;
		}

	}
	
	private static void Swap (ref int value1, ref int value2) {
		int temp = value1;
		
		value1 = value2;
		value2 = temp;
	}
	
}
