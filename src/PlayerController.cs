using UnityEngine;

/// <summary>
/// The player object in the battle scene. It lands each hit as its attack starts, through
/// BattleController, which applies the damage.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public BattleController battleController;
    private Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void PlayerAttackStart()
    {
        animator.SetTrigger("Attack");
        battleController.PlayerAttack();
    }
    public void PlayerWin()
    {
        animator.SetTrigger("Win");
    }
    public void PlayerDeath()
    {
        animator.SetTrigger("Death");
    }
}
