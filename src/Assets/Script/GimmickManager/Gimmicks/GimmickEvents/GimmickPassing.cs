/*
 * Counts the player passing a gimmick once. The first time a collider named PlayerCollider enters,
 * it raises the score, plays the comment for the parent's name and picks the score animation
 * trigger.
 */
using UnityEngine;

public class GimmickPassing : MonoBehaviour
{
    public bool IsGimmickPassing;
    private Animator m_Animator;

    // Use this for initialization
    void Start()
    {
        AnimatorInit();
    }

    private void OnTriggerEnter2D( Collider2D collision )
    {
        if ( collision.name == "PlayerCollider" && !IsGimmickPassing )
        {
            IsGimmickPassing = true;

            // HACK 何アニメーションさせるかしないかの判定をスコアプラスさせる前にしないとスコアの数が増えた状態で判定が降りて
            // ゴリ押しで判定を--しても一瞬スコアが1増えてしまう現象が起こるためこの処理を挿入
            GameController.I.CanScoreAnimationPlay = ( GameController.I.Score == 0 ) ? false : ( ( GameController.I.Score + 1 ) % 10 == 0 );

            // 判定前ではnullになっているためリソースの参照取得ができない
            if ( m_Animator != null )
            {
                // The flag is set from the score before the increment. With Score 9, (9+1)%10 is
                // 0, so SCORE fires on the pass that makes it 10, while Score 0 never does.
                if ( GameController.I.CanScoreAnimationPlay )
                {
                    m_Animator.ResetTrigger( "NONE" );
                    m_Animator.SetTrigger( "SCORE" );

                    // HACK: Roadにスコアアニメーションの判定setterを置けないためここで・・・
                    GameController.I.CanScoreAnimationPlay = false;
                }
                else
                {
                    m_Animator.SetTrigger( "NONE" );
                }

            }
            else
            {
                // No trigger is set on this pass; the animator is only looked up again.
                AnimatorInit();
            }
            GameController.I.Score++;
            PlayerComment.I.PlayComment( transform.parent.name );
        }
    }

    private void AnimatorInit()
    {
        if ( InGameScore.I != null && m_Animator == null )
            m_Animator = InGameScore.I.transform.GetComponent<Animator>();
    }
}
