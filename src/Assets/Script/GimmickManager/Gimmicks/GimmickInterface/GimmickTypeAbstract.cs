/*
 * Base for gimmick parts. Subclasses override CreateGimmick, which does nothing by default, and
 * can attach themselves to a parent and repeat an action with Loop. GetItemPositions hands out the
 * list itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Gimickパーツを生成するために用意したインターフェース
 */
public abstract class GimmickTypeAbstract : MonoBehaviour {
    public bool LoopStop = false;
    protected List<Vector3> m_ItemPositions = new List<Vector3>();

    public virtual void CreateGimmick( GameObject parent, GimmickReverse reverse ) { }

    public List<Vector3> GetItemPositions ()
    {
        return this.m_ItemPositions;
    }

    protected void SetParent( GameObject parent )
    {
        transform.parent = parent.transform;
    }

    /// <summary>
    /// 特定範囲で一定間隔ごとにアクションを実行する
    /// </summary>
    /// <param name="interval">Interval.</param>
    /// <param name="action">Action.</param>
    protected void Loop( float interval, System.Action action )
    {
        StartCoroutine( RunAtInterval( interval, action ) );
    }

    IEnumerator RunAtInterval( float interval, System.Action action )
    {
        while( !LoopStop )
        {
            // Each round waits first and then acts, and LoopStop is checked only before waiting,
            // so setting it mid-wait still lets one more action run.
            yield return new WaitForSeconds( interval );
            action();
        }
    }
}
