/*
 * Swaps the textures on six shared materials between texture sets picked by a style index,
 * starting from the skin saved in PlayerPrefs and saving each new choice. Start restores the saved
 * skin, and ChangeMats steps style and calls SwitchMats, which does the swap and the save.
 */
using UnityEngine;

public class ChangeMaterials : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// A missing "skin" key reads as 0, the first set.
		skinNumber = PlayerPrefs.GetInt("skin");
		style = skinNumber;
		SwitchMats(skinNumber);
	}

	/// <summary>
	/// Needs at least six entries, as does each textureStyle array; slot n of the chosen set goes
	/// onto material n.
	/// </summary>
	public Material[] allMaterials;
	public Texture2D[] textureStyleOne;
	public Texture2D[] textureStyleTwo;
	public Texture2D[] textureStyleThree;
	public Texture2D[] textureStyleFour;
	public Texture2D[] textureStyleFive;
	public Texture2D[] textureStyleSix;

	public void ChangeMats(){
		// Styles 4 and 5 are reached only through a saved skin or a direct SwitchMats call; from a
		// saved 5 the next step gives 6, which resets to 0.
		style++;
		// Cycles style through 0..3, returning to 0 after 3 or from a saved skin past it.
		if (style >= 4) style = 0;
		SwitchMats(style);
	}

	public int style;
	public int skinNumber;
	public void SwitchMats(int val){
		// Assigning mainTexture on these material references changes every renderer sharing them.
		if (val == 0){
			allMaterials[0].mainTexture = textureStyleOne[0];
			allMaterials[1].mainTexture = textureStyleOne[1];
			allMaterials[2].mainTexture = textureStyleOne[2];
			allMaterials[3].mainTexture = textureStyleOne[3];
			allMaterials[4].mainTexture = textureStyleOne[4];
			allMaterials[5].mainTexture = textureStyleOne[5];
		}
		else if (val == 1){
			allMaterials[0].mainTexture = textureStyleTwo[0];
			allMaterials[1].mainTexture = textureStyleTwo[1];
			allMaterials[2].mainTexture = textureStyleTwo[2];
			allMaterials[3].mainTexture = textureStyleTwo[3];
			allMaterials[4].mainTexture = textureStyleTwo[4];
			allMaterials[5].mainTexture = textureStyleTwo[5];			
		}
		else if (val == 2){
			allMaterials[0].mainTexture = textureStyleThree[0];
			allMaterials[1].mainTexture = textureStyleThree[1];
			allMaterials[2].mainTexture = textureStyleThree[2];
			allMaterials[3].mainTexture = textureStyleThree[3];
			allMaterials[4].mainTexture = textureStyleThree[4];
			allMaterials[5].mainTexture = textureStyleThree[5];			
		}
		else if (val == 3){
			allMaterials[0].mainTexture = textureStyleFour[0];
			allMaterials[1].mainTexture = textureStyleFour[1];
			allMaterials[2].mainTexture = textureStyleFour[2];
			allMaterials[3].mainTexture = textureStyleFour[3];
			allMaterials[4].mainTexture = textureStyleFour[4];
			allMaterials[5].mainTexture = textureStyleFour[5];			
		}		
		else if (val == 4){
			allMaterials[0].mainTexture = textureStyleFive[0];
			allMaterials[1].mainTexture = textureStyleFive[1];
			allMaterials[2].mainTexture = textureStyleFive[2];
			allMaterials[3].mainTexture = textureStyleFive[3];
			allMaterials[4].mainTexture = textureStyleFive[4];
			allMaterials[5].mainTexture = textureStyleFive[5];			
		}
		else if (val == 5){
			allMaterials[0].mainTexture = textureStyleSix[0];
			allMaterials[1].mainTexture = textureStyleSix[1];
			allMaterials[2].mainTexture = textureStyleSix[2];
			allMaterials[3].mainTexture = textureStyleSix[3];
			allMaterials[4].mainTexture = textureStyleSix[4];
			allMaterials[5].mainTexture = textureStyleSix[5];			
		}				
		// Saved for any val, even one outside 0..5 that changed no textures, so the next Start
		// loads it again.
		PlayerPrefs.SetInt("skin",val);
		PlayerPrefs.Save();
	}
}
