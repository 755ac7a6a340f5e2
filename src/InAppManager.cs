/*
 * Keeps one InAppManager instance and starts the store's in-app billing with logging on when it
 * wakes. It then turns a gem pack slot number into a store product purchase.
 */
using UnityEngine;

/// <summary>
/// 인앱 결제 관련 처리 매니저입니다.
/// </summary>
public class InAppManager : MonoBehaviour {
	public static InAppManager instance;
	
	void Awake(){
		if( instance == null ){
			instance = this;
		}else{
			Destroy(this.gameObject);
		}

		// 먼저 상점 관련 초기화를 진행합니다.
		GoogleIAB.init("YOUR_BASE64_PUBLIC_KEY");
		GoogleIAB.enableLogging(true);
	}


	/// <summary>
	/// Slots 1 to 5 each map to one product name; slot 3, for example, buys gem6000. Any other
	/// number matches no case, so nothing is bought.
	/// </summary>
	public void BuyCashItem( int index ){
		switch( index ){
		case 1: GoogleIAB.purchaseProduct( "gem1000" ); break;
		case 2: GoogleIAB.purchaseProduct( "gem2750" ); break;
		case 3: GoogleIAB.purchaseProduct( "gem6000" ); break;
		case 4: GoogleIAB.purchaseProduct( "gem20000" ); break;
		case 5: GoogleIAB.purchaseProduct( "gem70000" ); break;
		}
	}	
}
