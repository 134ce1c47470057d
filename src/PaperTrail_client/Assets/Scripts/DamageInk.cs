/*
 * Drives an ink splash sprite. Init caches the SpriteRenderer and Animator that the other methods
 * use. InitDamageInk hides the sprite and tints it with the current ninja's ResultColorBack.
 * Damage fires the DAMAGE trigger and spins the sprite to a random z angle, so repeated hits look
 * different.
 */
using UnityEngine;

public class DamageInk : Singleton<DamageInk> {

  // Private Fields ----------------------------------------------
  private SpriteRenderer m_SpriteRenderer;
  private Animator m_Animator;

  // Class Methods -----------------------------------------------
  protected override void Init() {
    base.Init();
    m_SpriteRenderer = GetComponent<SpriteRenderer>();
    m_Animator = GetComponent<Animator>();
  }

  public void InitDamageInk() {
    m_SpriteRenderer.enabled = false;
    NinjaInfo info = NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType];
    m_SpriteRenderer.color = info.ResultColorBack;
  }

  public void Damage() {
    m_Animator.SetTrigger("DAMAGE");
    transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0f, 360f)));
  }

  // Use this for initialization
  private void Start() {
  }

  // Update is called once per frame
  private void Update() {
  }
}
