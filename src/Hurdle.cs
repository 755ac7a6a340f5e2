/*
 * Obstacle that plays a collapse animation once it comes nearer than collapseZPos, then reports a
 * pass and destroys itself after it has moved behind the player. Each enable restarts a position
 * check that runs every half second, so removal can come up to 0.5 s after the obstacle crosses z
 * = -5.
 */
using UnityEngine;
using System.Collections;

public class Hurdle : MonoBehaviour {

    private Animator _anim;
    private  Transform _transform;
    public int patternIndex;
    private void Awake()
    {
        _anim = GetComponent<Animator>();
        _transform = GetComponent<Transform>();
    }
    /// <summary>
    /// Makes sure Collapse fires only once per enable; OnEnable clears it so a re-enabled obstacle
    /// can collapse again.
    /// </summary>
    private bool isPlaying;
    public float collapseZPos = 150f;
    void OnEnable()
    {
        isPlaying = false;
        // Stops any check left over from an earlier enable, so only one check loop runs at a time.
        StopAllCoroutines();
        StartCoroutine(CheckProcess());
    }

    private IEnumerator CheckProcess()
    {
        while (true)
        {
            if (transform.position.z <= -5 )
            {
                Dead();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void Dead()
    {
        GamePlayManager.instance.passObstacle();
        Destroy(this.gameObject);
    }
	// Update is called once per frame
    void Update()
    {
        if (_transform.position.z < collapseZPos && isPlaying == false)
        {
            Collapse();
            isPlaying = true;
        }
    }

    void Collapse()
    {
        // Pattern 0 picks either animation with about even odds, pattern 1 always uses Collapse1,
        // and any other value uses Collapse2.
        if (patternIndex == 0)
        {
            if (Random.Range(0f, 100f) <= 50f)
            {
                _anim.SetTrigger("Collapse1");
            }
            else
            {
                _anim.SetTrigger("Collapse2");
            }
        }
        else if (patternIndex == 1)
        {
            _anim.SetTrigger("Collapse1");
        }
        else
        {
            _anim.SetTrigger("Collapse2");
        }
        SoundManager.instance.PlaySFX(CommonValue.SFX.Stage01_Collapse);
        isPlaying = true;
    }

    public void Reset()
    {
    }
}
