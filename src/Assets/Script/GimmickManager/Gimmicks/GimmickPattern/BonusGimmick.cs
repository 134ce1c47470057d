/*
 * Bonus gimmick part; creating it only attaches it to the given parent and ignores reverse.
 */
using UnityEngine;

/*
 * ボーナスGimmickのプリハブクラス
 */
public class BonusGimmick : GimmickTypeAbstract
{
    public override void CreateGimmick( GameObject parent, GimmickReverse reverse )
    {
        // 親を付けてね
        SetParent( parent );
    }
}
