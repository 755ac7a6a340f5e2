/*
 * Scrolls one material's main texture by sampling two curves over a repeating period. Awake
 * converts any old per-axis speed into a curve and period, then Update advances the clock and
 * applies the offset while playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FX_UVscroll : MonoBehaviour {

	public int targetMaterialSlot;
	public AnimationCurve AxisX = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 0.0f);
	public AnimationCurve AxisY = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 0.0f);
	public float MaxTime = 1.0f;

	float _cur_time = 0.0f;
	protected ParticleSystemRenderer ps;

	/// <summary>
	/// Holding this value marks a speed as unused; CheckVersion restores it after converting.
	/// </summary>
	public float speedY = 1.7014117e+38f;
	public float speedX = 1.7014117e+38f;	

	private void Awake()
	{
		CheckVersion();
		this._cur_time = 0.0f;
		ps = transform.GetComponent<ParticleSystemRenderer>();
	}

	protected virtual void Update()
	{		
		var normTime = _cur_time / MaxTime;
		if (_cur_time > MaxTime)
			_cur_time -= MaxTime;

		if (Application.isPlaying)
				{
					
			GetComponent<Renderer>().materials[targetMaterialSlot].SetTextureOffset ("_MainTex", new Vector2(AxisX.Evaluate(normTime), AxisY.Evaluate(normTime)));
				}
		_cur_time += Time.deltaTime;
	}

	public void CheckVersion()
	{
		if(!speedX.Equals(1.7014117e+38f))
		{						
			var sign = (speedX > 0.0f) ? 1 : ((speedX < 0.0f) ? -1 : 0);			
			// E.g. speedX 0.5 gives sign 1, MaxTime 2 and a curve rising 0 to 1, so one texture
			// width every two seconds; speed 0 gives a flat curve.
			MaxTime = 1.0f / ((Mathf.Abs(speedX) > 0.0f) ? Mathf.Abs(speedX) : 1.0f);
			this.AxisX = AnimationCurve.Linear (0.0f, 0.0f, 1.0f, sign);
			this.speedX = 1.7014117e+38f;
		}
		if(!speedY.Equals(1.7014117e+38f))
		{			
			var sign = (speedY > 0.0f) ? 1 : ((speedY < 0.0f) ? -1 : 0);			
			// Overwrites any period set from speedX, so a set speedY decides MaxTime.
			MaxTime = 1.0f / ((Mathf.Abs(speedY) > 0.0f) ? Mathf.Abs(speedY) : 1.0f);
			this.AxisY = AnimationCurve.Linear (0.0f, 0.0f, 1.0f, sign);
			this.speedY = 1.7014117e+38f;
		}
	}
}
