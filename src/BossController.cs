using UnityEngine;

/// <summary>
/// The boss object in the battle scene. It lands each hit as its attack starts, through
/// BattleController, which applies the damage.
/// </summary>
public class BossController : MonoBehaviour
{
    public BattleController battleController;
    private Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void BossAttackStart()
    {
        animator.SetTrigger("Attack");
        battleController.BossAttack();
    }
    public void BossWin()
    {
        animator.SetTrigger("Win");
    }
    public void BossDeath()
    {
        animator.SetTrigger("Death");
    }
}
