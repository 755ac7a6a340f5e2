/*
 * Eases the Light's intensity toward a requested value and moves the scene fog distances toward
 * boss fight values. Each runs in a coroutine started by string name, so a new call can stop the
 * old one first. Both loops step once per frame with Mathf.MoveTowards. The fog loop ends when it
 * reaches its targets, while the intensity loop runs until it is stopped. ResetFog sets the fog
 * straight back to the defaults.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 조명 효과에 대해 처리합니다.
/// </summary>
public class LightManager : MonoBehaviour {
	public static LightManager instance = null;

	float defaultIntensity = 1.5f;

	private float targetLightIntensity;
	private float changeLightSpeed = 3f;

	void Awake(){
		if( instance == null ){
			instance = this;
		}

		_light = GetComponent<Light>();
	}

	Light _light;

	/// <summary>
	/// 조명의 강도를 변경합니다.
	/// </summary>
	public void ChangeLightIntensity( float vValue ){
		targetLightIntensity = vValue;

		// Stopping by the same string name keeps only one easing loop running, so the new target
		// replaces the old one.
		StopCoroutine( "ChangeIntensityProcess" );
		StartCoroutine( "ChangeIntensityProcess" );
	}

	float defaultfogStart;
	float defaultfogEnd = 450;

	float fog_boss02FightStart;
	float fog_boss02FightEnd = 37.5f;

	/// <summary>
	/// Boss02 레이드용 fog를 적용합니다.
	/// </summary>
	public void SetFog_Boss02(){
		StopCoroutine( "ChangeFogProcess" );

		StartCoroutine( "ChangeFogProcess" );
	}

	
	/// <summary>
	/// 동적으로 fog 거리를 변경합니다.
	/// </summary>
	IEnumerator ChangeFogProcess(){
		yield return null;

		while( true ){
			// Each step is the whole gap between default and fight values per second. Starting
			// from the default, the end distance goes from 450 to 37.5 at 412.5 per second, which
			// takes about one second.
			RenderSettings.fogStartDistance = 
				Mathf.MoveTowards( RenderSettings.fogStartDistance, fog_boss02FightStart, Mathf.Abs( defaultfogStart - fog_boss02FightStart ) * Time.deltaTime );	

			RenderSettings.fogEndDistance =
				Mathf.MoveTowards( RenderSettings.fogEndDistance, fog_boss02FightEnd,  Mathf.Abs( defaultfogEnd - fog_boss02FightEnd  ) * Time.deltaTime );			


			if( RenderSettings.fogStartDistance == fog_boss02FightStart && RenderSettings.fogEndDistance == fog_boss02FightEnd ){
				break;
			}

			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Fog 설정을 초기화합니다.
	/// </summary>
	public void ResetFog(){
		RenderSettings.fogStartDistance = defaultfogStart;

		RenderSettings.fogEndDistance = defaultfogEnd;
	}

	/// <summary>
	/// 조명 강도를 동적으로 변경합니다.
	/// </summary>
	IEnumerator ChangeIntensityProcess(){
		yield return null;

		while( true ){
			_light.intensity = 
				Mathf.MoveTowards( _light.intensity, targetLightIntensity, changeLightSpeed * Time.deltaTime );			

			yield return new WaitForEndOfFrame();
		}
	}
}
