using UnityEngine;
using Xunit;

// The settings' switches and the sound manager.
public class SoundTests
{
	const string P = "Common/UI Root (2D) Portrait/";

	[Fact]
	public void SwitchesChangeWhatPlaysAndAreKeptOverARestart()
	{
		World.Start();
		World.Do("click " + P + "Menu/Panels/Panel Help/Button Setting");
		// Both switches are on at a fresh start.
		Assert.Contains("screen Setting: labels[] sprites[switch_on switch_on]", World.Do("status"));

		// BGM off stops the music and the switch shows off; the sound manager then refuses the BGM
		string off = World.Do("click " + P + "Setting/Button BGM", "wait 1", "status");
		Assert.Contains("sprites[switch_off switch_on]", off);
		// No "sound " line means nothing is playing.
		Assert.DoesNotContain("sound ", off);
		// With BGM off, PlayBGM gives ERROR_HANDLE.
		Assert.Equal(SoundManager.ERROR_HANDLE, App.Sound.PlayBGM("MENU"));

		// SE off: effects play nothing
		World.Do("click " + P + "Setting/Button SE", "click " + P + "Setting/Button Back");
		// With SE off, PlaySE gives handle 0.
		Assert.Equal(0, App.Sound.PlaySE("OK"));

		// a restart keeps both off: no menu music, and a run makes no sound
		World.Start(keepSave: true);
		Assert.DoesNotContain("sound ", World.Do("status"));
		RunTests.ToGame();
		Assert.DoesNotContain("sound ", World.Do("touch 100 600", "wait 1", "status"));

		// BGM on plays the menu music again, fading in
		World.Start(keepSave: true);
		World.Do("click " + P + "Menu/Panels/Panel Help/Button Setting");
		// Both switches were saved off.
		Assert.Contains("sprites[switch_off switch_off]", World.Do("status"));
		// Halfway through the fade-in.
		Assert.Contains("sound MENU vol=0.5", World.Do("click " + P + "Setting/Button BGM", "wait 0.5", "status"));
		Assert.DoesNotContain("screen Setting", World.Do("click " + P + "Setting/Button Back", "status"));
	}

	[Fact]
	public void MusicFadesAndCrossFadesAndEffectsPlayUntilTheRunEnds()
	{
		World.Start();
		// A fresh start fades in from 0.08. One second later it is at 1.00 with no flag, which the
		// "\n" checks.
		Assert.Contains("sound MENU vol=0.08 FADE_IN", World.Do("status"));
		Assert.Contains("sound MENU vol=1.00\n", World.Do("wait 1", "status"));

		// Start: the menu music fades out into the game music, which fades in
		string start = World.Do("click " + P + "Menu/Panels/Panel Title/Button Start", "wait 0.5", "status", "wait 1", "status");
		Assert.Contains("FADE2_OUT menu", start);
		Assert.Contains("sound GAME vol=0.5", start);
		// a lane change plays its effect once; the result stops all and loops its music
		string run = World.Do("wait 2", "tap 320 100", "wait 1", "tap 320 600", "wait 1", "touch 100 600", "wait 0.1", "status");
		Assert.Contains("sound MOVE vol=1.00", run);
		// After 30 s the run has ended; the result music loops at full volume.
		Assert.Contains("sound RESULT vol=1.00", World.Do("release", "wait 30", "status"));
	}

	[Fact]
	public void EffectHandlesStopPauseAndSetVolume()
	{
		World.Start();
		SoundManager sound = App.Sound;
		int handle = sound.PlaySE("OK");
		Assert.True(sound.SetVolume(handle, 0.4f));
		Assert.True(sound.PauseSE(handle, true));
		// Paused, the effect does not end during the 2 s wait.
		Assert.Contains("sound OK vol=0.40 PAUSE", World.Do("wait 2", "status"));
		sound.PauseSE(handle, false);
		Assert.Contains("sound OK vol=0.40\n", World.Do("wait 0.1", "status"));
		// Once the effect ends, its handle no longer works: StopSE and SetVolume both give false.
		Assert.DoesNotContain("sound OK", World.Do("wait 1", "status"));
		Assert.False(sound.StopSE(handle));
		Assert.False(sound.SetVolume(handle, 1f));

		// a looping effect plays on until stopped, fading out over the given time
		int loop = sound.PlaySE("MOVE", -1f, 0f, true);
		Assert.Contains("sound MOVE", World.Do("wait 3", "status"));
		Assert.True(sound.StopSE(loop, 1f));
		// Half of the 1 s fade-out.
		Assert.Contains("sound MOVE vol=0.50 FADE_OUT", World.Do("wait 0.5", "status"));
		Assert.DoesNotContain("sound MOVE", World.Do("wait 0.6", "status"));

		// a BGM plays once at a time; it fades out when stopped; StopAll ends everything at once
		Assert.Equal(SoundManager.ERROR_HANDLE, sound.PlayBGM("MENU"));
		Assert.False(sound.FadeBGM("MENU"));
		Assert.True(sound.StopBGM("MENU", 2f));
		// One second into the 2 s fade-out.
		Assert.Contains("sound MENU vol=0.50 FADE_OUT", World.Do("wait 1", "status"));
		Assert.True(sound.FadeBGM("GAME", 0.5f));
		sound.PlaySE("RESULT", -1f, 0f, true);
		sound.StopAll();
		Assert.DoesNotContain("sound ", World.Do("wait 0.1", "status"));

		// a cross-fade on an unused sound object plays the new music, fading in
		AudioClip game = Resources.Load("Sound/BGM/game", typeof(AudioClip)) as AudioClip;
		// The last sound object is taken as unused.
		Assert.True(sound.m_Object[sound.m_Object.Length - 1].Fade2BGM("GAME", game, 0.5f, 1f, SoundManager.SOUND_KIND.BGM_00));
		Assert.Contains("sound GAME vol=0.50 FADE_IN", World.Do("wait 0.25", "status"));
		// an effect released and loaded again plays
		Assert.True(sound.ReleaseSE("OK"));
		Assert.True(sound.LoadSE("OK", "ok"));
		Assert.NotEqual(0, sound.PlaySE("OK"));

		// PauseAll stops the music of each slot and plays it again
		World.Start();
		sound = App.Sound;
		sound.PlayBGM("GAME", 0f, SoundManager.SOUND_KIND.BGM_01);
		sound.PauseAll(true);
		Assert.DoesNotContain("sound ", World.Do("wait 0.1", "status"));
		sound.PauseAll(false);
		string resumed = World.Do("wait 0.1", "status");
		Assert.Contains("sound MENU vol=1.00", resumed);
		Assert.Contains("sound GAME vol=1.00", resumed);
	}
}
