using UnityEngine;

/// <summary> ゲーム中の効果音 </summary>
public class SoundPlayer : Singleton<SoundPlayer>
{
	public void PlayDamageSE()
	{
		App.Sound.PlaySE("DAMAGE");
	}

	public void PlayLoseSE()
	{
		App.Sound.PlaySE("LOSE");
	}

	public void PlayClearSE()
	{
		App.Sound.PlaySE("CLEAR");
	}

	public void PlayMoveSE()
	{
		App.Sound.PlaySE("MOVE");
	}
}
