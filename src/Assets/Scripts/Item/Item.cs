/*
 * A pickup that reacts once to an object tagged Player. It moves under ItemManager's item parent,
 * plays a sound and a smoke burst, and after 0.2 s starts its trail. It then eases its local
 * position and scale toward a fixed target every frame. Once within 0.02 units of the target, it
 * adds one to GameController's item count and destroys itself.
 */
using UnityEngine;
public class Item : MonoBehaviour
{
    public bool IsGetItem = false;
    private bool m_MoveStart = false;

    private GameObject m_ItemSmokeEffect;
    private GameObject m_ItemSmokeTrailEffect;
    /// <summary>
    /// This is a local position and scale, read relative to ItemManager.MoveItemParent after
    /// reparenting.
    /// </summary>
    private Vector3 m_TargetPosition = new Vector3(0.87f, 4.62f, 0f);
    private Vector3 m_TargetScale = new Vector3(0.28f, 0.28f, 0.28f);
    private float m_MoveSpeed = 7f;

    private void Awake()
    {
        // FindChild needs children named Smoke and SmokeTrail; their effects stay hidden until
        // pickup.
        this.m_ItemSmokeEffect = this.transform.FindChild("Smoke").gameObject;
        this.m_ItemSmokeEffect.SetActive(false);
        this.m_ItemSmokeTrailEffect = this.transform.FindChild("SmokeTrail").gameObject;
        this.m_ItemSmokeTrailEffect.SetActive(false);
    }

    #region override UnityEngine.MonoBehaviour method.
    /// <summary>
    /// トリガーに入った時の処理.
    /// </summary>
    /// <param name="collider">入ってきた対象のコライダー.</param>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (this.IsGetItem == false)
        {
            if (collider.tag == "Player")
            {
                // Set before anything else, so a second collider entering during the same pickup
                // is ignored.
                this.IsGetItem = true;
                this.transform.parent = ItemManager.I.MoveItemParent.transform;
                App.Sound.PlaySE("GETITEM");
                this.m_ItemSmokeEffect.SetActive(true);
                this.m_ItemSmokeEffect.GetComponent<ParticleSystem>().Play();

                NinjaUtil.I.SetTimeOut(0.2f, () =>
                {
                    this.m_MoveStart = true;
                    this.m_ItemSmokeTrailEffect.SetActive(true);
                    this.m_ItemSmokeTrailEffect.GetComponent<ParticleSystem>().Play();
                });
            }
        }
    }
    #endregion
    #region private method
    private void Update()
    {

        if (this.IsGetItem == true)
        {
            if (this.m_MoveStart == true)
            {

                // Each frame covers a fraction RealDeltaTime * 7 of the remaining gap. Example: at
                // 60 fps about 0.117, so the approach slows as it nears the target.
                Vector3 nextPosition = Vector3.Lerp(this.transform.localPosition, m_TargetPosition, GameController.I.RealDeltaTime * m_MoveSpeed);
                Vector3 nextScale = Vector3.Lerp(this.transform.localScale, m_TargetScale, GameController.I.RealDeltaTime * m_MoveSpeed);
                // The check uses the next position before applying it, so the final step is never
                // drawn and the item is removed instead.
                if ((m_TargetPosition - nextPosition).magnitude <= 0.02f)
                {
                    GameController.I.ItemCount++;
                    this.m_ItemSmokeTrailEffect.SetActive(false);
                    Destroy(this.gameObject);
                }
                else
                {
                    this.transform.localPosition = nextPosition;
                    this.transform.localScale = nextScale;

                }
            }
        }
    }
    #endregion
}
