/*
 * Checks timed visual effects: rising water with the fading water screen, the dead screen on
 * impact, the self-removing decals, lights, particles and flares, and the distance marker. Each
 * test builds its objects, runs Host time, then reads transforms, material properties or the drawn
 * screen list.
 */
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	[Fact]
	public void WaterRisesToItsHeightAndTheWaterScreenFadesAndGoes()
	{
		WaterController water = null;
		WaterScreen screen = null;
		Host.Build(() =>
		{
			water = Scenes.Make("Water", "Untagged", Vector3.zero).AddComponent<WaterController>();
			water.moveSpeed = 1;
			water.maxHeight = 1.5f;
			screen = Scenes.Make("WaterScreen", "Untagged", Vector3.zero).AddComponent<WaterScreen>();
			screen.Screen = screen.gameObject.AddComponent<Renderer>();
			screen.Screen.sharedMaterial = Host.Material("water");
			screen.duration = 2;
		});
		// After 1 s of the 2 s duration, the water is still at y 0 because canMove is off. The
		// screen's bump amount and bump offset are part way, within 62 to 66 and 0.09 to 0.11.
		Host.Seconds(1);
		Assert.Equal(0, water.transform.position.y);
		Assert.InRange(screen.Screen.material.GetFloat("_BumpAmt"), 62, 66);
		Assert.InRange(screen.Screen.material.GetTextureOffset("_BumpMap").y, 0.09f, 0.11f);
		// Once canMove is set, speed 1 over 3 s reaches maxHeight 1.5 and stops there. The screen
		// is gone once its duration has run out.
		water.canMove = true;
		Host.Seconds(3);
		Assert.Equal(1.5f, water.transform.position.y, 1);
		Assert.True(screen == null);
	}

	[Fact]
	public void DeadScreenShowsOnAFastHit()
	{
		DeadScreen dead = null;
		Scene(() =>
		{
			// The 0.2 m box falls from y 3 onto the floor, and the impact enables Screen and plays
			// Sound within 3 s.
			Scenes.Box<BoxCollider>("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
			dead = Fill(Scenes.Box<DeadScreen>("Dead", new Vector3(0, 3, 0), Vector3.one * 0.2f, false));
			dead.gameObject.AddComponent<Rigidbody>();
			dead.gameObject.AddComponent<AudioSource>();
			dead.Screen = dead.gameObject.AddComponent<Renderer>();
		});
		Assert.False(dead.Screen.enabled);
		Host.Seconds(3);
		Assert.True(dead.Screen.enabled);
		Assert.True(Heard("Sound"));
	}

	[Fact]
	public void DecalsLightsParticlesAndFlaresFadeAndGoInTime()
	{
		DestroyDecal decal = null;
		DestroyDecalLight lit = null;
		DestroyDecalParticleAdditive particle = null;
		FlareObject flare = null;
		Scene(() =>
		{
			decal = Scenes.Make("Decal", "Untagged", Vector3.zero).AddComponent<DestroyDecal>();
			decal.TimeDestroy = 1;
			lit = Scenes.Make("Lit", "Untagged", Vector3.zero).AddComponent<DestroyDecalLight>();
			lit.gameObject.AddComponent<Light>().intensity = 2;
			lit.TimeDestroy = 2;
			particle = Scenes.Make("Particle", "Untagged", Vector3.zero).AddComponent<DestroyDecalParticleAdditive>();
			particle.gameObject.AddComponent<Renderer>().sharedMaterial = Host.Material("spark");
			particle.duration = 2;
			flare = Scenes.Make("Flare", "Untagged", Vector3.zero).AddComponent<FlareObject>();
			flare.chargeObject = Scenes.Make("Charge", "Untagged", Vector3.zero);
			flare.chargeLight = flare.chargeObject.AddComponent<Light>();
			flare.timeDestroy = 2;
		});
		// At 1 s the decal with TimeDestroy 1 is gone and the light has fallen from 2 to about 1.
		// The particle tint alpha is about half with green at 150/255, and the charge light is
		// near 0.5.
		Host.Seconds(1);
		Assert.True(decal == null);
		Assert.InRange(lit.light.intensity, 0.95f, 1.05f);
		Assert.InRange(particle.renderer.material.GetColor("_TintColor").a, 0.48f, 0.53f);
		Assert.Equal(150 / 255f, particle.renderer.material.GetColor("_TintColor").g, 3);
		Assert.InRange(flare.chargeLight.intensity, 0.47f, 0.53f);
		// By 2.1 s the objects with a 2 s lifetime are gone, except the flare object itself, which
		// stays after its charge object is removed.
		Host.Seconds(1.1f);
		Assert.True(lit == null && particle == null && flare.chargeObject == null);
		Assert.True(flare != null);
	}

	[Fact]
	public void MarkerFadesWithDistanceShowsItAndHidesBehindTheView()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		UIMarker marker = Put<UIMarker>("Marker", new Vector3(0, 1.8f, 85), Vector3.one);
		marker.showDistance = true;
		Host.Frame();
		Drawn mark = Host.Screen.Find(d => d.text == "mark");
		// At 85 m the marker alpha is 0.5, it is centred at x 960, and the label reads 85 meters.
		Assert.Equal(0.5f, mark.alpha, 2);
		Assert.Equal(960, mark.rect.x + mark.rect.width / 2, 0);
		Assert.Contains("Label: 85 meters", ScreenText());
		// With reverseFade on, the marker at 40 m gets an alpha below zero. At z -40 it is behind
		// the camera and is not drawn.
		marker.reverseFade = true;
		marker.transform.position = new Vector3(0, 1.8f, 40);
		Host.Frame();
		Assert.True(Host.Screen.Find(d => d.text == "mark").alpha < 0);
		marker.transform.position = new Vector3(0, 1.8f, -40);
		Host.Frame();
		Assert.Null(Host.Screen.Find(d => d.text == "mark"));
		// No assertion follows, so this part passes as long as building a GetAchievement object
		// throws nothing.
		Scene(() => Scenes.Make("Getter", "Untagged", Vector3.zero).AddComponent<GetAchievement>());
	}
}
