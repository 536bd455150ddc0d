/*
 * Switches the player's animator controller and its items float parameter according to how many
 * items the player carries (0, 1 or 2); any other count leaves both unchanged. IdleAnimationActive
 * also repositions the carried plates through PlayerMove. PlayerMove calls MovementAnimActive
 * before walking a path and IdleAnimationActive when the walk ends.
 */
using UnityEngine;

public class PlayerAnimationScript : MonoBehaviour
{
    Animator anim;

    public bool AnimationMoveStart;
    public RuntimeAnimatorController IdleAnimator;
    public RuntimeAnimatorController NoHandAnimator;
    public RuntimeAnimatorController OneHandAnimator;
    public RuntimeAnimatorController TwoHandAnimator;
    /// <summary>
    /// Not looked up in Start, so it must be assigned before Start runs, because Start reads it
    /// immediately.
    /// </summary>
    public GameplayManageScript _gameManage;
    public PlayerMove _playerMove;
    void Start()
    {
        _playerMove = FindObjectOfType<PlayerMove>();
        anim = GetComponent<Animator>();
        // Maps the item count to the items parameter: 0 gives 0.1, 1 gives 0.2 and 2 gives 0.3.
        if (_gameManage.ItemsStackSizeCount() == 0)
        {
            anim.SetFloat("items", 0.1f);
        }
        else if (_gameManage.ItemsStackSizeCount() == 1)
        {
            anim.SetFloat("items", 0.2f);

        }
        else if (_gameManage.ItemsStackSizeCount() == 2)
        {
            anim.SetFloat("items", 0.3f);

        }

    }
    public void IdleAnimationActive()
    {

        // The controller is swapped in before the parameter is set, so the items value applies to
        // the idle controller.
        anim.runtimeAnimatorController = IdleAnimator;
        if (_gameManage.ItemsStackSizeCount() == 0)
        {
            anim.SetFloat("items", 0.1f);
        }
        else if (_gameManage.ItemsStackSizeCount() == 1)
        {
            anim.SetFloat("items", 0.2f);

        }
        else if (_gameManage.ItemsStackSizeCount() == 2)
        {
            anim.SetFloat("items", 0.3f);

        }
        _playerMove.ChangeItemsPositionIdle(_gameManage.ItemsStackSizeCount());

    }
    /// <summary>
    /// Picks the walking controller by item count; counts other than 0, 1 or 2 keep the current
    /// controller.
    /// </summary>
    public void MovementAnimActive()
    {
        if (_gameManage.ItemsStackSizeCount() == 0)
        {

            NoItemAnimationActive();
        }
        else if (_gameManage.ItemsStackSizeCount() == 1)
        {

            OneItemAnimationActive();
        }
        else if (_gameManage.ItemsStackSizeCount() == 2)
        {

            TwoItemAnimationActive();
        }

    }
    public void NoItemAnimationActive()
    {

        anim.runtimeAnimatorController = NoHandAnimator;

    }
    public void OneItemAnimationActive()
    {

        anim.runtimeAnimatorController = OneHandAnimator;

    }
    public void TwoItemAnimationActive()
    {

        anim.runtimeAnimatorController = TwoHandAnimator;

    }


    void Update()
    {

    }

    /// <summary>
    /// These only toggle AnimationMoveStart; nothing in this class reads it.
    /// </summary>
    public void AnimStart()
    {
        AnimationMoveStart = true;

    }

    public void AnimStop()
    {

        AnimationMoveStart = false;
    }
}
