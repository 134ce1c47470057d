/*
 * Runs the stage-clear gimmick. CreateGimmick attaches it to a road and picks the rope sprite
 * according to whether the bonus notification is showing. The first trigger entry after Init lays
 * out the cut line and text for the player's current lane, starts the player and Ink effects,
 * plays the clear animation and sound, and raises the player speed index unless it is already at
 * maximum. m_IsPlayAnimation makes that a one-shot until Init re-arms it, and Reset straightens
 * the two cut halves.
 */
using System.Collections.Generic;
using UnityEngine;
public class GimmickType_Clear : GimmickTypeAbstract
{
    [SerializeField]
    private GameObject m_CutLineGameObject = null;
    [SerializeField]
    private GameObject m_CutText = null;
    [SerializeField]
    private SpriteRenderer m_CutTextSpriteRenderer = null;
    [SerializeField]
    private Sprite m_BonusStageTextSprite = null;

    [SerializeField]
    private SpriteRenderer m_LineSpriteRenderer = null;
    [SerializeField]
    private SpriteRenderer m_CutRopeRightSpriteRenderer = null;
    [SerializeField]
    private SpriteRenderer m_CutRopeLeftSpriteRenderer = null;

    [SerializeField]
    private List<Sprite> m_RopeSprites = null;
    [SerializeField]
    private List<Sprite> m_CutTextSprites = new List<Sprite>();
    /// <summary>
    /// The two rope halves under the CutLine child, found in Awake; Reset sets their rotation back
    /// to zero.
    /// </summary>
    private GameObject m_CutLeftObject = null;
    private GameObject m_CutRightObject = null;

    // Animator.
    private Animator m_PlayerAnimator = null; //!< プレイヤーのAnimator.
    /// <summary>
    /// One-shot gate for the trigger: it is cleared after the first entry and set again only by
    /// Init.
    /// </summary>
    private bool m_IsPlayAnimation = true;

    private readonly float m_SlowTimeScale = 0.2f;

    private void Awake()
    {
        // Transform.Find returns null when no child matches, so a prefab without CutLine, CutLeft
        // or CutRight throws here.
        this.m_PlayerAnimator = Player.I.transform.GetComponent<Animator>();
        GameObject cutLineObject = this.transform.Find("CutLine").gameObject;
        this.m_CutLeftObject = cutLineObject.transform.Find("CutLeft").gameObject;
        this.m_CutRightObject = cutLineObject.transform.Find("CutRight").gameObject;
    }

    public void Init()
    {
        this.m_IsPlayAnimation = true;
    }

    public void Reset()
    {
        this.m_CutLeftObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        this.m_CutRightObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    /// <summary>
    /// クリアギミック生成.
    /// </summary>
    /// <param name="parent">アタッチする親Object.</param>
    /// <param name="reverse">反転かどうか.</param>
    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        this.transform.parent = parent.transform;
        this.name = "Gimmick_CLEAR";
        // The bonus look uses rope sprite 3; otherwise sprite 0 is used and the text scale goes
        // back to 1, because the bonus branch of OnTriggerEnter2D enlarges it to 1.7.
        if (GameController.I.UICamera.ShowBonusNotification == true)
        {
            // m_RopeSprites is indexed up to 9 across this class, so it needs at least ten
            // entries.
            this.m_LineSpriteRenderer.sprite = this.m_RopeSprites[3];
        }
        else
        {
            this.m_LineSpriteRenderer.sprite = this.m_RopeSprites[0];
            this.m_CutTextSpriteRenderer.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.m_IsPlayAnimation == true)
        {
            this.ClearGimmickStart();
            // These defaults are kept for any lane other than 1 and 3: the cut line stays at x 0,
            // and normal text sits at x -0.5 tilted 20 degrees.
            float textPositionX = 0f;
            float textOffsetX = -0.5f;
            float textRotation = 20f;

            if (GameController.I.UICamera.ShowBonusNotification == true)
            {
                this.m_CutTextSpriteRenderer.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                this.m_CutTextSpriteRenderer.sprite = m_BonusStageTextSprite;
                this.m_CutRopeLeftSpriteRenderer.sprite = m_RopeSprites[4];
                this.m_CutRopeRightSpriteRenderer.sprite = m_RopeSprites[5];

                // In bonus mode the lane only moves the cut line one lane width and swaps the rope
                // pair (6/7 for lane 1, 8/9 for lane 3); the text is always centred, upright, at y
                // 3.6.
                if (GameController.I.CurrentLane == 1)
                {
                    textPositionX = -RoadCommon.I.LaneWidth;
                    this.m_CutRopeLeftSpriteRenderer.sprite = m_RopeSprites[6];
                    this.m_CutRopeRightSpriteRenderer.sprite = m_RopeSprites[7];
                }
                else if (GameController.I.CurrentLane == 3)
                {
                    textPositionX = RoadCommon.I.LaneWidth;
                    this.m_CutRopeLeftSpriteRenderer.sprite = m_RopeSprites[8];
                    this.m_CutRopeRightSpriteRenderer.sprite = m_RopeSprites[9];
                }
                textRotation = 0f;
                this.m_CutText.transform.localPosition = new Vector3(0f, 3.6f, 0f);

            }
            else
            {
                this.m_CutTextSpriteRenderer.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                // Random.Range with ints excludes the upper bound, so any entry can be chosen; an
                // empty list gives index 0 and throws.
                this.m_CutTextSpriteRenderer.sprite = this.m_CutTextSprites[Random.Range(0, this.m_CutTextSprites.Count)];
                this.m_CutRopeLeftSpriteRenderer.sprite = m_RopeSprites[1];
                this.m_CutRopeRightSpriteRenderer.sprite = m_RopeSprites[2];

                // Worked example with LaneWidth 1.7: lane 1 puts the text at -1.7 + 1.5 = -0.2
                // tilted -20; lane 3 puts it at 1.7 - 1.5 = 0.2 keeping 20; other lanes give -0.5.
                if (GameController.I.CurrentLane == 1)
                {
                    textPositionX = -RoadCommon.I.LaneWidth;
                    textOffsetX = 1.5f;
                    textRotation = -20f;
                }
                else if (GameController.I.CurrentLane == 3)
                {
                    textPositionX = RoadCommon.I.LaneWidth;
                    textOffsetX = -1.5f;
                }

                this.m_CutText.transform.localPosition = new Vector3(textPositionX + textOffsetX, 3.6f, 0f);

            }

            // The cut line follows the player's lane in both modes, using textPositionX as set by
            // the branch above.
            this.m_CutLineGameObject.transform.localPosition = new Vector3(textPositionX, 0f, 0f);
            this.m_CutText.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, textRotation));

            // 演出のアタッチ.
            Player.I.AnimateCut();
            this.GetComponent<Animator>().SetTrigger("CLEAR");
            SoundPlayer.I.PlayClearSE();
            // Cleared only after every effect has started, so later trigger entries are ignored
            // until Init.
            m_IsPlayAnimation = false;
            if (GameController.I.IsMaxSpeed == false)
            {
                // Raises the speed by one step per clear until GameController reports the maximum.
                GameController.I.PlayerSpeedIndex++;
            }
        }
    }

    /// <summary>
    /// クリアギミック開始時の処理.
    /// </summary>
    private void ClearGimmickStart()
    {

        // Stopping first makes the speed-up effect restart from the beginning even if it is
        // already playing.
        Player.I.StopSpeedUpEffect();
        Player.I.PlaySpeedUpEffect();
        // インクを押し戻す(戻りきるとスピードアップ演出が止まる).
        Ink.I.SetRecoverStartDiffPositionY();
        Ink.I.IsRecoverEffect = true;
        // Stamps the start time for Ink's recovery movement in the same step that switches
        // recovery on.
        Ink.I.VirticalMoveStartTime = Time.time;
        Player.I.DisableWarning();
    }

    /// <summary>
    /// クリアギミック更新するときの処理.
    /// </summary>
    /// <param name="value">更新する値.</param>
    private void ClearGimmickUpdate(float value)
    {
        // Time.timeScale is global, so this slows or speeds every scaled-time system, not just
        // this gimmick.
        Time.timeScale = value;
    }

    /// <summary>
    /// クリアギミック終了時の処理.
    /// </summary>
    private void ClearGimmickComplete()
    {
    }

    /// <summary>
    /// プレイヤーのAnimatorの更新モードを変更する.
    /// </summary>
    private void ResetPlayerAnimatorUpdateMode()
    {
        // Unscaled time keeps the player's animation at normal speed whatever Time.timeScale is.
        this.m_PlayerAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
}
