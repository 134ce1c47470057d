/*
 * A gimmick variant that only calls SetParent and ignores the reverse argument.
 */
using UnityEngine;
public class GimmickType_None : GimmickTypeAbstract
{
    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        this.SetParent(parent);
    }
}
