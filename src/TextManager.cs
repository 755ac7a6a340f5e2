/*
 * Holds description text arrays behind a static instance, which the first constructed object
 * claims.
 */
using UnityEngine;

public class TextManager {
	public static TextManager instance = null;
	public string[] description_Item;
	public string[] description_Upgrage_Me;
	public string[] description_Upgrage_Dragon;
	public string[] description_Boost;
	
	
	public TextManager(){
		if(instance == null){
			instance = this;
		}			
	}
	
	public void SetLanguageText(CommonValue.LanguageSet lang){
		switch(lang){
		// Only Korean assigns anything, and only the dragon upgrade descriptions; other languages
		// leave the arrays unchanged.
		case CommonValue.LanguageSet.KOREAN:
			description_Upgrage_Dragon = CommonValue.TextTable.dragonUpgradeName_Desc_kr;
			break;
		case CommonValue.LanguageSet.JAPANESE:		

			break;
		case CommonValue.LanguageSet.ENGLISH:
		default:

			break;
		}
	}
	
}
