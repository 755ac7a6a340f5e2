/*
 * Provides the shared life cycle for pooled enemies. OnEnable restarts the MoveUpdate coroutine
 * and resets HP and the score multiplier. Ready starts the Appear state, and the base appear tween
 * calls ActionReady to enter Normal. Subclasses override OnChangeState and MoveUpdate to add
 * behavior. Damage reduces HP and calls Dead at zero, and Dead pays out score, EXP, SP and a coin
 * chance before deactivating. AddBehind and RemoveBehind keep a per-enemy flag so the game
 * manager's behind count changes at most once each way.
 */
using UnityEngine;
using System.Collections;

public class EnemyBase : MonoBehaviour
{
    public enum EnemyState
    {
        None,
        Appear,
        Normal,
        Chase,
        Attack,

        Grab,

        Dead
    }

    public bool testMode = false;

    protected Vector3 appearPosition = Vector3.zero;
    protected float appearTime = 1.0f;

    public float havingScore = 10.0f;
    public int havingEXP = 10;
    public float maxHP;
    public float moveSpeed;
    public float rotationSpeed;
    public GameObject deadEffect;
    public Transform bodyTransform;
    public Transform centerTransform;       // 적이 어태그먼트, 레이저 발사시 맞출 위치
    public float havingSP;           // 이 적을 잡을 경우 충전되는 SP
    public int enemyID = 0;
    public AudioClip sfx_Dead;

    protected EnemyState _state;

    /// <summary>
    /// The score multiplier at spawn. Update lowers it by 0.025 per second, so 0.1 falls to the
    /// 0.01 floor used in Dead after 3.6 s.
    /// </summary>
    public float initMultiplier = 0.1f;
    protected float currentHP;
    protected Transform _transform;
    protected Animator _anim;

    // temp
    protected Transform targetTransform;
    protected Vector3 moveVector;
    protected float currentMultiPlier;
    protected Vector3 targetLine;

    protected bool isLastDamageMelee = false;

    protected bool isAddedEnemyBehind = false;

    public float boostSpeed = 20.0f;
    public float AP_Bullet = 1.0f;
    public float AP_Melee = 1.0f;

    protected virtual void Awake()
    {
        _transform = GetComponent<Transform>();
        _anim = GetComponent<Animator>();
        // Every enemy targets the object tagged Dragon; if no such object exists when Awake runs,
        // reading .transform throws.
        targetTransform = GameObject.FindGameObjectWithTag("Dragon").transform;

        currentHP = maxHP;

        // In testMode the enemy appears in place: the tween goes to its current position and then
        // enters Normal.
        if (testMode)
        {
            appearPosition = _transform.position;
            Ready();
        }
    }

    protected virtual void Update()
    {
        currentMultiPlier -= Time.deltaTime * 0.025f;
    }

    protected virtual void LateUpdate()
    {
        if (_state == EnemyState.Appear)
        {
            return;
        }
    }

    protected virtual IEnumerator MoveUpdate()
    {
        yield return null;
    }

    protected virtual void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, so each enable from the pool
        // starts a fresh MoveUpdate.
        StartCoroutine("MoveUpdate");
        _anim.SetTrigger("Reset");

        currentHP = maxHP;
        currentMultiPlier = initMultiplier;
    }

    protected virtual void OnDisable()
    {
        _transform.eulerAngles = Vector3.zero;
        bodyTransform.eulerAngles = Vector3.zero;

        RemoveBehind();
    }

    public void Ready()
    {
        ChangeState(EnemyState.Appear);
    }

    public void ActionReady()
    {
        ChangeState(EnemyState.Normal);
    }

    public void ChangeState(EnemyState newState)
    {
        // OnChangeState runs before _state is updated, so overrides still see the old state. Any
        // state set synchronously inside OnChangeState is overwritten here by newState.
        OnChangeState(newState);
        _state = newState;
    }

    protected virtual void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                _transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                // iTween moves the enemy in local space over appearTime with an ease-out, then
                // sends ActionReady, which moves it to Normal.
                iTween.MoveTo(gameObject, iTween.Hash("position", appearPosition, "time", appearTime, "easetype", iTween.EaseType.easeOutExpo, "islocal", true, "oncomplete", "ActionReady"));

                break;
            default:
                break;
        }
    }

    public virtual void Damage (float vDamageAmount)
    {
        Damage(vDamageAmount, false);
    }

    public virtual void Damage (float vDamageAmount, bool isMelee)
    {
        if (isMelee)
        {
            // Example: 4 melee damage with AP_Melee 1.5 removes 6 HP; the AP values scale incoming
            // damage by kind.
            currentHP -= vDamageAmount * AP_Melee;
        }
        else
        {
            currentHP -= vDamageAmount * AP_Bullet;
        }

        // Remembered for GiveEXP, which passes along whether the killing blow was melee.
        isLastDamageMelee = isMelee;

        if (currentHP <= 0)
        {
            currentHP = 0;
            // HP is clamped to 0. Later hits still call Dead, which returns early once the enemy
            // is dead.
            Dead();
        }
    }

    public virtual void Dead()
    {
        if (_state == EnemyState.Dead)
        {
            return;
        }

        ChangeState(EnemyState.Dead);

        _transform.SetParent(null);
        if (deadEffect != null)
        {
            GameObject vEffect = Instantiate(deadEffect) as GameObject;
            vEffect.transform.position = _transform.position;
        }
        // The object ends parented under the object tagged EnemyPool.
        _transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);

        GiveScore(havingScore, currentMultiPlier <= 0.01f ? 0.01f : currentMultiPlier);
        GiveEXP();
        GamePlayManager.instance.CreateCoinByRandomRate(_transform.position);
        DragonControl.instance.AddSP(havingSP);
        GamePlayManager.instance.addEnemyKillCount();

        if (sfx_Dead != null)
        {
            SoundManager.instance.PlayClip(sfx_Dead);
        }
        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy_CommonDead);

        // Removed here and again by OnDisable when SetActive(false) runs; the flag turns the
        // second call into a no-op.
        if (isAddedEnemyBehind)
        {
            RemoveBehind();
        }
        gameObject.SetActive(false);
    }

    public void SetAppearPosition(Vector3 vPosition)
    {
        appearPosition = vPosition;
    }

    public float GetHPRate()
    {
        return (currentHP / maxHP);
    }

    protected void GiveScore(float vScore, float vMultiplier)
    {
        GamePlayManager.instance.addScore(vScore);
        GamePlayManager.instance.addMultiPlier(vMultiplier);
    }

    protected void GiveEXP()
    {
        GamePlayManager.instance.addEXP(havingEXP, isLastDamageMelee);
    }

    public Transform GetCenterTransform()
    {
        return centerTransform;
    }

    public void AddBehind()
    {
        if (isAddedEnemyBehind)
        {
            return;
        }

        isAddedEnemyBehind = true;
        GamePlayManager.instance.AddEnemyBehind();
    }

    public void RemoveBehind()
    {
        if (!isAddedEnemyBehind)
        {
            return;
        }

        isAddedEnemyBehind = false;
        GamePlayManager.instance.RemoveEnmeyBehind();
    }

    public void SoundPlay(AudioClip vClip)
    {
        SoundManager.instance.PlayClip(vClip);
    }
}
