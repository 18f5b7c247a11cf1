/*
 * Checks the music trigger, the music controller, the ambient sound controller and the NPC voice,
 * using the host's list of heard clips and the volume and clip of an audio source tagged
 * MusicSource. MusicSource builds that source with a 100-second clip at half volume. Ambient
 * builds an ambience controller with two prefabs, wind and drone, each holding one 30-second clip,
 * with at most two sounds alive at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	static AudioSource MusicSource()
	{
		AudioSource source = null;
		Host.Build(() => source = Scenes.Make("MusicSource", "MusicSource", Vector3.zero).AddComponent<AudioSource>());
		source.clip = Host.Clip("old", 100);
		source.volume = 0.5f;
		return source;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MusicTriggerFadesOutThenPlaysItsClipOnEntryOrOnUse(bool needUse)
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		AudioSource source = MusicSource();
		TriggerMusicPlay trigger = Put<TriggerMusicPlay>("Music", new Vector3(0, 1, 10), Vector3.one * 2);
		trigger.needUse = needUse;
		Go(player, new Vector3(0, 1, 10));
		if (needUse)
		{
			Host.Seconds(11);
			Assert.False(Heard("Music"));
			Host.Press("Use");
		}
		Host.Seconds(9);
		// Nine seconds after the start, the old music is fading from 0.5 to between 0.01 and 0.2;
		// by 10.1 s the source has switched to the trigger's clip and is playing.
		Assert.InRange(source.volume, 0.01f, 0.2f);
		Host.Seconds(1.1f);
		Assert.Equal("Music", source.clip.name);
		Assert.True(source.isPlaying);
		// Leaving and entering again must not start the clip a second time, so exactly one play is
		// recorded.
		Go(player, Vector3.up);
		Go(player, new Vector3(0, 1, 10));
		Host.Seconds(12);
		Assert.Single(Host.Heard, h => h.clip == "Music");
	}

	[Fact]
	public void MusicControllerMutesTheSceneMusicThenPlaysRandomTracksWithoutOverlap()
	{
		Scene(() => { });
		AudioSource source = MusicSource();
		source.volume = 1;
		source.Play();
		MusicController music = null;
		Host.Build(() => music = Scenes.Make("MusicController", "Untagged", Vector3.zero).AddComponent<MusicController>());
		music.musicOriginal = new[] { Host.Clip("a", 20), Host.Clip("b", 20) };
		Host.Seconds(4.9f);
		// The scene music at full volume drops to near 0 by 4.9 s and stops by 5.1 s.
		Assert.InRange(source.volume, 0, 0.05f);
		Host.Seconds(0.2f);
		Assert.False(source.isPlaying);
		List<float> starts = new List<float>();
		// Samples once per second from 5 s to 300 s and records the time of each second in which a
		// new clip started.
		for (int second = 5; second < 300; second++)
		{
			int before = Host.Heard.Count;
			Host.Seconds(1);
			if (Host.Heard.Count > before) starts.Add(Time.time);
		}
		// The first track starts between 35 and 36 s. Gaps of at least 20 s, the clip length, mean
		// the tracks never overlap.
		Assert.InRange(starts[0], 35, 36);
		Assert.True(starts.Count > 3);
		for (int i = 1; i < starts.Count; i++) Assert.True(starts[i] - starts[i - 1] >= 20);
		// The first heard entry is skipped, since it is the scene music played above; every later
		// one must be a or b.
		Assert.All(Host.Heard.GetRange(1, Host.Heard.Count - 1), h => Assert.Contains(h.clip, "ab"));
	}

	static AmbientSoundController Ambient(int progress)
	{
		// Progress is set before the controller is built, so the controller sees it from its first
		// frame.
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = progress;
		AmbientSoundController controller = null;
		Host.Build(() =>
		{
			controller = Scenes.Make("Ambience", "Untagged", Vector3.zero).AddComponent<AmbientSoundController>();
			controller.fromPosition = controller.transform;
			controller.maxCount = 2;
			foreach (string name in new[] { "wind", "drone" })
			{
				GameObject prefab = Host.Prefab(name);
				AmbientSound sound = prefab.AddComponent<AmbientSound>();
				sound.audioSource = prefab.AddComponent<AudioSource>();
				sound.Sound = new[] { Host.Clip(name, 30) };
				sound.ambientSoundController = controller;
				if (name == "wind") controller.ambientSound1 = prefab; else controller.ambientSound2 = prefab;
			}
		});
		return controller;
	}

	[Fact]
	public void AmbienceSpawnsUpToItsCountFadesEachSoundAndFreesItsSlot()
	{
		PlayerScene(new Vector3(0, 1, 0));
		AmbientSoundController controller = Ambient(10);
		Host.Seconds(5);
		// At progress 10 the drone comes first, at about half volume after 5 s.
		AudioSource first = GameObject.Find("drone(Clone)").GetComponent<AudioSource>();
		Assert.InRange(first.volume, 0.45f, 0.55f);
		Host.Seconds(20);
		// By 25 s two sounds are alive, which is the cap. By 30.1 s the first sound, with its
		// 30-second clip, is destroyed and the count drops to 1.
		Assert.Equal(2, controller.curCount);
		Assert.InRange(first.volume, 0.45f, 0.55f);
		Host.Seconds(5.1f);
		Assert.True(first == null);
		Assert.Equal(1, controller.curCount);

		Restart();
		PlayerScene(new Vector3(0, 1, 0));
		// At progress 11 the wind sound is spawned on the first frame.
		Ambient(11);
		Host.Frame();
		Assert.NotNull(GameObject.Find("wind(Clone)"));
	}

	[Fact]
	public void NpcSpeaksOnlyWhileThePlayerIsInside()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		TriggerNPCVoice npc = Put<TriggerNPCVoice>("Npc", new Vector3(0, 1, 10), Vector3.one * 2);
		// With the player away for 30 s the NPC stays silent; after 16 s inside its trigger the
		// voice is heard.
		Host.Seconds(30);
		Assert.False(Heard("voice"));
		Go(player, new Vector3(0, 1, 10));
		Host.Seconds(16);
		Assert.True(Heard("voice"));
	}
}
