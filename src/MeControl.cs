/*
 * Drives the rider character that starts parented to the object named "SaddlePosition". A Wind2
 * hit through Damage throws it off into a physics-driven Flying state, and it is re-parented and
 * made kinematic again when it falls onto an object tagged "Dragon" or "Ride". Setting State runs
 * OnChangeState before storing the value, so animation, rigidbody and camera changes happen at
 * each transition. Update acts only in Flying: it clamps x between two lines and ends the game
 * below y = -10. Melee attacks pick the nearest object in a zone and choose one of six offset
 * directions for the animation.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MeControl : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static MeControl instance;

    public GameObject efx_WindDamage;

    /// <summary>
    /// Parent point for the enchanted-weapon effect spawned in Start.
    /// </summary>
    public Transform enchantTransfrom; //련계 위치.
    /// <summary>
    /// Indexed by attack level minus one, so element 0 belongs to level 1.
    /// </summary>
    public GameObject [] efx_EnchantWeapon;
    public enum MeState
    {
        Normal,
        DamageNormal,
        Flying,
        Die,
        DontMove,
        Scene
    };

    private MeState _state;
    /// <summary>
    /// OnChangeState runs before _state is assigned, so inside it State still returns the previous
    /// state.
    /// </summary>
    public MeState State
    {
        get { return _state; }
        set
        {
            OnChangeState(value);
            _state = value;
        }
    }

    public float meleeDamage = 5.0f;
    public ZoneControl meleeAttackZoneControl;
    /// <summary>
    /// Added to the balance-table damage in Start; it becomes 1 when the Item04 pref is 1 or 2.
    /// </summary>
    private float meleeAttackBonusDamage = 0.0f;
    private float meleeAttackRange = 2.0f; 
    /// <summary>
    /// CheckMeleeAttack compares the target against the character position plus each entry, and the
    /// winning index goes to the animator.
    /// </summary>
    private Vector3[] meleeAttackDirection = new Vector3[6]; // 총 6방향에 대해 계산

    protected Vector2 limitPosition;

    private Transform _transform;
    private Rigidbody _rigidbody;
    private Animator _anim;
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody>();
        _anim = GetComponent<Animator>();

        //부모 object인 saddle position
        _transform.SetParent(GameObject.Find("SaddlePosition").transform);

        // Each raw vector is normalized before scaling, so every entry has length 2. For example
        // (0,0,-3) becomes (0,0,-2), and (-1,-3.25,0), whose length is about 3.40, becomes about
        // (-0.59,-1.91,0).
        meleeAttackDirection[0] = new Vector3(0, 0, 1).normalized * meleeAttackRange; // forward
        meleeAttackDirection[1] = new Vector3(-1, 0, 0).normalized * meleeAttackRange; // upper left
        meleeAttackDirection[2] = new Vector3(1, 0, 0).normalized * meleeAttackRange; // upper right
        meleeAttackDirection[3] = new Vector3(0, 0, -3).normalized * meleeAttackRange; // backward
        meleeAttackDirection[4] = new Vector3(-1, -3.25f, 0).normalized * meleeAttackRange;    // lower left
        meleeAttackDirection[5] = new Vector3(1, -3.25f, 0).normalized * meleeAttackRange; //lower right
    }


    /// <summary>
    /// Item04 is consumed here: the bonus and icon apply once, then the pref is reset to 0.
    /// </summary>
    void Start()
    {
        // Item, Right Effect
        if(ObscuredPrefs.GetInt("Item04") == 1 || ObscuredPrefs.GetInt("Item04") == 2)            
        {
            meleeAttackBonusDamage = 1.0f;            
            UIManager_GamePlay.instance.SetItemIcon(3, true);
            ObscuredPrefs.SetInt("Item04", 0);
        }        
        
        // Defaults to level 1 when unset. The same level indexes the balance table directly and
        // the effect array at level minus one.
        int attackLevel = ObscuredPrefs.GetInt("Me01ATTLevel", 1);
        meleeDamage = CommonValue.BalanceTable.me01MeleeAttackDamage[attackLevel] + meleeAttackBonusDamage;

        // Zero local position and rotation keep the effect aligned with the enchant point as it
        // moves.
        GameObject enchantWeapon = Instantiate(efx_EnchantWeapon[attackLevel - 1]) as GameObject;
        enchantWeapon.transform.SetParent(enchantTransfrom);
        enchantWeapon.transform.localPosition = Vector3.zero;
        enchantWeapon.transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        // Only Flying does per-frame work; the other states are driven by OnChangeState and the
        // trigger callbacks.
        switch (State)
        {
            case MeState.Normal:
                break;
            case MeState.DamageNormal:
                break;
            case MeState.Flying:
                // Only x is clamped to the LEFTLINE and RIGHTLINE x values; y and z stay as
                // physics left them.
                Vector3 position = _transform.position;
                if (position.x < CommonValue.CommonPosition.LEFTLINE.x)
                    position.x = CommonValue.CommonPosition.LEFTLINE.x;

                if (position.x > CommonValue.CommonPosition.RIGHTLINE.x)
                    position.x = CommonValue.CommonPosition.RIGHTLINE.x;

                _transform.position = position;

                // The GameOver check keeps the voice and GameOver call from repeating on every
                // frame while the character keeps falling.
                if(transform.position.y <= -10.0f && GamePlayManager.instance.state != CommonValue.GameState.GameOver)
                {
                    SoundManager.instance.PlayVoice(CommonValue.VoiceEffect.Me01_Flying_Die);
                    GamePlayManager.instance.GameOver();
                }

                break;
            case MeState.Die:
                break;
        }
    }        

    /// <summary>
    /// DamageNormal and Die have no side effects here.
    /// </summary>
    void OnChangeState(MeState newState)
    {
        switch (newState)
        {
            case MeState.Normal:
                // Restores the animation speed that DontMove sets to 0, and stops camera panning.
                _anim.speed = 1.0f;
                GameObject.Find("Main Camera").GetComponent<CameraMove>().PanningOff();
                break;
            case MeState.DamageNormal:
                break;
            case MeState.Flying:                
                // Detaching from the saddle and making the body dynamic lets gravity and the force
                // added in Damage move the character freely.
                _transform.SetParent(null);
                _rigidbody.useGravity = true;
                _rigidbody.isKinematic = false;

                _anim.SetTrigger("Flying");

                GameObject.Find("Main Camera").GetComponent<CameraMove>().PanningUpDown(-20.0f);
                break;
            case MeState.Die:
                break;
            case MeState.DontMove:
                _anim.speed = 0.0f;
                break;
        }
    }

    /// <summary>
    /// Catches count only while Flying and moving downward, so contacts on the way up are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(State == MeState.Flying)
        {
            if(_rigidbody.velocity.y < 0.0f)
            {
                // Each catch increments the stored TotalCatchCount and passes the new total to the
                // CatchMe3 check. A Dragon contact lands from above, while a Ride contact lands
                // from the side.
                if (other.gameObject.CompareTag("Dragon"))
                {
                    //ACH - CatchMe3
                    int count = ObscuredPrefs.GetInt("TotalCatchCount", 0);
                    ++count;
                    ObscuredPrefs.SetInt("TotalCatchCount", count);
                    AchievementManager.instance.CheckAch(CommonValue.AchIndex.CatchMe3, count);
                    RideOn(false);
                }

                if (other.gameObject.CompareTag("Ride"))
                {
                    int count = ObscuredPrefs.GetInt("TotalCatchCount", 0);
                    ++count;
                    ObscuredPrefs.SetInt("TotalCatchCount", count);
                    AchievementManager.instance.CheckAch(CommonValue.AchIndex.CatchMe3, count);
                    RideOn(true);
                }
            }
        }
    }

    /// <summary>
    /// Routes a zero-amount Wind2 hit through Damage, which launches the character.
    /// </summary>
    public void Test1()
    {
        Damage(0.0f, CommonValue.Attribute.Wind2);
    }

    /// <summary>
    /// Only Wind2 is handled and the amount is not used. A hit while already Flying does nothing,
    /// so each flight starts with one launch.
    /// </summary>
    public void Damage(float vDamageAmount, CommonValue.Attribute attr)
    {
        switch(attr)
        {
            case CommonValue.Attribute.Wind2:
                if (State != MeState.Flying)
                {
                    State = MeState.Flying;

                    // The effect is parented to the character so it travels with it.
                    GameObject boom = Instantiate(efx_WindDamage) as GameObject;
                    boom.transform.position = _transform.position;
                    boom.transform.SetParent(_transform);

                    // Launches with an upward force of 500 and a random sideways force between
                    // -120 and 120 on x.
                    _rigidbody.AddForce(Random.Range(-120.0f, 120.0f), 500.0f, 0.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Velocity is zeroed and the body made kinematic before snapping to the saddle, so physics no
    /// longer moves it.
    /// </summary>
    public void RideOn(bool isSide)
    {
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.useGravity = false;
        rb.isKinematic = true;

        // 착지
        _transform.SetParent(GameObject.Find("SaddlePosition").transform);
        _transform.localPosition = Vector3.zero;
        _transform.localEulerAngles = Vector3.zero;

        if (!isSide)
            _anim.SetTrigger("RideOn");
        else
        {
            // The side landing animation is chosen by comparing world x with the first object
            // tagged "Dragon".
            if (_transform.position.x < GameObject.FindGameObjectWithTag("Dragon").transform.position.x)
                _anim.SetTrigger("RideOnFromRight");
            else
                _anim.SetTrigger("RideOnFromLeft");
        }

        // Assigning Normal last runs OnChangeState, which restores animation speed and stops
        // camera panning.
        State = MeState.Normal;
    }

    public void SetAnimRot(Vector2 vAnimRot)
    {
        _anim.SetFloat("AnimRotX", vAnimRot.x);
        _anim.SetFloat("AnimRotY", vAnimRot.y);
    }

    public void CheckMeleeAttack()
    {
        

        // Zone안에 있는 enemy 또는 파괴가능오브젝트를 향해 공격
        // 박스 안에 없다면 공격하지 않음
        // 가까운 방향 중 몬스터를 향해 공격
        GameObject targetObject = meleeAttackZoneControl.FindNearObject(_transform.position);
        // No object in the zone means no attack animation and no damage.
        if (targetObject == null)
            return;

        int attackDirection = -1;
        float nearestDirection = float.MaxValue;
        Vector3 position = Vector3.zero;
        // The aim point is an EnemyBase center (on the object or a parent), otherwise the object's
        // own position.
        if (targetObject.GetComponent<EnemyBase>() != null)
            position = targetObject.GetComponent<EnemyBase>().GetCenterTransform().position;
        else if (targetObject.GetComponentInParent<EnemyBase>() != null)
            position = targetObject.GetComponentInParent<EnemyBase>().GetCenterTransform().position;
        else
            position = targetObject.transform.position;

        // Picks the direction whose offset point is closest by squared distance. For a target at
        // (0,0,3) relative to the character, forward gives 1, the sides give 13 and backward gives
        // 25, so index 0 wins.
        for (int i = 0; i < 6; i++)
        {
            float dist = (position - (_transform.position + meleeAttackDirection[i])).sqrMagnitude;
            if (dist < nearestDirection)
            {
                attackDirection = i;
                nearestDirection = dist;
            }
        }
        DoMeleeAttack(attackDirection);

        // A BossPartsCollider takes the damage first. Otherwise a parent EnemyBase takes it unless
        // it is a BossBase, so bosses are hurt only through their parts.
        BossPartsCollider part = targetObject.GetComponent<BossPartsCollider>();
        EnemyBase targetEnemy = targetObject.GetComponentInParent<EnemyBase>();
        if (part != null)
            part.Damage(meleeDamage);
        else if (targetEnemy != null && !(targetEnemy is BossBase))
            targetEnemy.Damage(meleeDamage, true);
    }

    public void SwingEnd()
    {
        // The integer Random.Range excludes its maximum, giving 0 to 2, one per slash sound.
        int attackNumber = Random.Range(0, 3);
        switch (attackNumber)
        {
            case 0:
                SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_WeaponSlash01);                    
                break;
            case 1:
                SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_WeaponSlash02);                    
                break;
            case 2:
                SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_WeaponSlash03);                    
                break;
        }
    }

    public void DoMeleeAttack(int directionIndex)
    {
        // The direction is set before the trigger so the transition sees the chosen value.
        _anim.SetInteger("MeleeAttackDirection", directionIndex);
        _anim.SetTrigger("MeleeAttack");
    }

    public void ResetFromContinue()
    {
        // A character still flying lands from the side. The final assignment also clears other
        // states such as DontMove.
        if (State == MeState.Flying)
            RideOn(true);

        State = MeState.Normal;
    }

    public void GetGem(int vCoinAmount)
    {
        // Forwards the amount to GamePlayManager's gem total.
        GamePlayManager.instance.addGem(vCoinAmount);
    }
}
